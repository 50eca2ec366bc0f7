/*
 * Holds the author index in memory and manages its file, whose URL and local path come from the
 * shared Parameter. Import and Export pass the Authors field to Exec by ref, so the parser may
 * fill it or swap in a new array; Exec must be set before either is called.
 */
namespace SybeVo.PocketSkyView
{
    public class Library
    {
        public Parameter Param = Parameter.GetInstance();
        public IDBExecAuthorIndex Exec = null;
        public AuthorArray Authors = new AuthorArray();

        /// <summary>
        /// Total number of authors across all buckets, not the bucket count.
        /// </summary>
        public int Count
        {
            get
            {
                return this.Authors.Count;
            }
        }

        public void Clear()
        {
            Authors.Clear();
        }

        public bool Exists()
        {
            return System.IO.File.Exists(Param.AuthorIndexFullPath());
        }

        public bool Delete()
        {
            if (!this.Exists())
            {
                return true;
            }

            try
            {
                System.IO.File.Delete(Param.AuthorIndexFullPath());
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Get(bool overwrite)
        {
            return HTTPAgent.GetInstance().Get(Param.AuthorIndexURL(), Param.AuthorIndexFullPath(), overwrite);
        }

        public bool Import()
        {
            return Exec.Import(Param.AuthorIndexFullPath(), ref Authors);
        }

        public bool Export()
        {
            return Exec.Export(Param.AuthorIndexFullPath(), ref Authors);
        }
    }
}
