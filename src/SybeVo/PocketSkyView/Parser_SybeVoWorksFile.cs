/*
 * Singleton that reads and writes an author's XML works file through FileParser, and checks,
 * deletes or downloads files at any given path, downloading through the shared HTTPAgent.
 */
namespace SybeVo.PocketSkyView
{
    public class Parser_SybeVoWorksFile : IDBExecWorksFile
    {
        private static Parser_SybeVoWorksFile instance = new Parser_SybeVoWorksFile();

        private Parser_SybeVoWorksFile()
        {
        }

        public static Parser_SybeVoWorksFile GetInstance()
        {
            return instance;
        }

        public bool Exists(string fullpath)
        {
            return System.IO.File.Exists(fullpath);
        }

        /// <summary>
        /// No Exists check here: File.Delete on an absent file in an existing folder does nothing
        /// and true is returned, while any exception gives false.
        /// </summary>
        public bool Delete(string fullpath)
        {
            try
            {
                System.IO.File.Delete(fullpath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Get(string url, string fullpath, bool force)
        {
            HTTPAgent agent = HTTPAgent.GetInstance();
            return agent.Get(url, fullpath, force);
        }

        public bool Import(string fullpath, Author author)
        {
            return FileParser.Parse_SybeVoXMLWorksFile(fullpath, ref author);
        }

        public bool Export(string fullpath, Author author)
        {
            return FileParser.Write_SybeVoXMLWorksFile(fullpath, ref author);
        }
    }
}
