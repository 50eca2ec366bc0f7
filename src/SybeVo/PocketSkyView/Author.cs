/*
 * Holds one author's ID, name and works, and handles that author's works file locally and over
 * HTTP. URL and FullPath are computed on each read by the works-file converter on the shared
 * Parameter, so switching that converter moves every author's file at once. Import and Export go
 * through Exec, which must be assigned first, and Import records success in ReadFinish. A folder
 * under ContentsDir, named from the author's name, holds downloaded contents.
 */
using System.Collections.Generic;
using System.Text;

namespace SybeVo.PocketSkyView
{
    public class Author
    {
        public Parameter Param = Parameter.GetInstance();
        public IDBExecWorksFile Exec = null;
        public int ID = 0;
        public List<Work> Works = new List<Work>();
        public bool ReadFinish = false;
        public string Name = string.Empty;

        public string URL
        {
            get
            {
                return Param.WorksFileConverter.GetURL(Param.WorksFileSite, this);
            }
        }

        public string FullPath
        {
            get
            {
                return Param.WorksFileConverter.GetFullPath(Param.WorksFileDir, this);
            }
        }

        public bool Exists()
        {
            return System.IO.File.Exists(this.FullPath);
        }

        /// <summary>
        /// The folder name is the author's name cut down by ToLocalName, so a name with path
        /// separators maps to its last segment only.
        /// </summary>
        public bool ExistsDir()
        {
            return System.IO.Directory.Exists(System.IO.Path.Combine(Param.ContentsDir, ToLocalName(this.Name)));
        }

        public bool Delete()
        {
            if (!this.Exists())
            {
                return true;
            }

            try
            {
                System.IO.File.Delete(this.FullPath);
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Directory.Delete without the recursive flag removes only an empty folder; a folder that
        /// still has files makes it throw, and false is returned.
        /// </summary>
        public bool DeleteDir()
        {
            if (!this.ExistsDir())
            {
                return true;
            }

            try
            {
                System.IO.Directory.Delete(System.IO.Path.Combine(Param.ContentsDir, ToLocalName(this.Name)));
                return true;
            }
            catch
            {
                return false;
            }
        }

        public bool Get(bool overwrite)
        {
            return HTTPAgent.GetInstance().Get(this.URL, this.FullPath, overwrite);
        }

        /// <summary>
        /// ReadFinish is cleared first so a failed re-import never leaves an earlier true in place.
        /// </summary>
        public bool Import()
        {
            ReadFinish = false;
            if (Exec.Import(FullPath, this))
            {
                ReadFinish = true;
            }
            return ReadFinish;
        }

        public bool Export()
        {
            return Exec.Export(FullPath, this);
        }

        /// <summary>
        /// Example: "a/b" gives "b"; ".", ".." or a name ending in a separator give an empty
        /// string, and Path.Combine with that empty segment yields ContentsDir itself.
        /// </summary>
        private static string ToLocalName(string name)
        {
            string local = System.IO.Path.GetFileName(name);
            if (local == null || local == "." || local == "..")
            {
                return string.Empty;
            }
            return local;
        }

        public string ToAuthorIndexString()
        {
            StringBuilder buf = new StringBuilder();
            // The name is escaped, so a name containing < or & reads back as it was written.
            buf.Append("\t\t<Author>\r\n");
            buf.Append("\t\t\t<ID>" + this.ID.ToString() + "</ID>\r\n");
            buf.Append("\t\t\t<Name>" + System.Security.SecurityElement.Escape(this.Name) + "</Name>\r\n");
            buf.Append("\t\t</Author>\r\n");
            return buf.ToString();
        }
    }
}
