/*
 * Singleton placing an author's HTML works page at site + "index_pages/person{ID}.html" and
 * locally at "person{ID}.html" in the given folder; unlike card paths the ID is not zero-padded,
 * so ID 35 gives person35.html.
 */
namespace SybeVo.PocketSkyView
{
    public class Converter_AozoraHTMLWorksFile : IWorksFileConverter
    {
        private static Converter_AozoraHTMLWorksFile instance = new Converter_AozoraHTMLWorksFile();

        private Converter_AozoraHTMLWorksFile()
        {
        }

        public static Converter_AozoraHTMLWorksFile GetInstance()
        {
            return instance;
        }

        public string GetURL(string site, Author author)
        {
            return site + string.Format("index_pages/person{0}.html", author.ID.ToString());
        }

        public string GetFullPath(string dir, Author author)
        {
            return System.IO.Path.Combine(dir, string.Format("person{0}.html", author.ID.ToString()));
        }
    }
}
