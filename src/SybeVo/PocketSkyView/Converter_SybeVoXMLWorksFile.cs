/*
 * Singleton placing an author's XML works file at site + "index_pages/person{ID}.xml" and locally
 * at "person{ID}.xml" in the given folder, with the ID unpadded, e.g. person35.xml for ID 35.
 */
namespace SybeVo.PocketSkyView
{
    public class Converter_SybeVoXMLWorksFile : IWorksFileConverter
    {
        private static Converter_SybeVoXMLWorksFile instance = new Converter_SybeVoXMLWorksFile();

        private Converter_SybeVoXMLWorksFile()
        {
        }

        public static Converter_SybeVoXMLWorksFile GetInstance()
        {
            return instance;
        }

        public string GetURL(string site, Author author)
        {
            return site + string.Format("index_pages/person{0}.xml", author.ID.ToString());
        }

        public string GetFullPath(string dir, Author author)
        {
            return System.IO.Path.Combine(dir, string.Format("person{0}.xml", author.ID.ToString()));
        }
    }
}
