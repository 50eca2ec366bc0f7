/*
 * Singleton that reads an author's HTML works page into an Author through FileParser and offers
 * Exists, Delete and Get on any given path; Get hands the download to the shared HTTPAgent, and
 * Export throws NotSupportedException.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class Parser_AozoraWorksFile : IDBExecWorksFile
    {
        private static Parser_AozoraWorksFile instance = new Parser_AozoraWorksFile();

        private Parser_AozoraWorksFile()
        {
        }

        public static Parser_AozoraWorksFile GetInstance()
        {
            return instance;
        }

        public bool Exists(string fullpath)
        {
            return System.IO.File.Exists(fullpath);
        }

        /// <summary>
        /// A missing file counts as deleted; an exception from the delete yields false.
        /// </summary>
        public bool Delete(string fullpath)
        {
            if (!Exists(fullpath))
            {
                return true;
            }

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

        /// <summary>
        /// author goes on by ref, so FileParser may change its members, but a new Author assigned
        /// there only replaces this method's copy.
        /// </summary>
        public bool Import(string fullpath, Author author)
        {
            return FileParser.Parse_AozoraWorksFile(fullpath, ref author);
        }

        public bool Export(string fullpath, Author author)
        {
            throw new NotSupportedException();
        }
    }
}
