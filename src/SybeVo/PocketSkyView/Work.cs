/*
 * Represents one work of an author: its card, its downloadable files and their state on disk. Card
 * URL and local path come from the shared Parameter's work-card converter, and setting FilePath
 * re-derives AuthorID from the path through the same converter, so the converter must be set
 * before FilePath is assigned. Files are added by TextFile constructors, and the ExistsContents
 * and FilesType methods fold their types together with |. Exec must be assigned before Import or
 * Export.
 */
using System.Collections.Generic;
using System.Text;

namespace SybeVo.PocketSkyView
{
    public class Work
    {
        public Parameter Param = Parameter.GetInstance();
        public IDBExecWorkCard Exec = null;
        public List<IWorkFile> Files = new List<IWorkFile>();
        private Author parent;
        public int ID = 0;
        private string filePath = string.Empty;
        public int AuthorID = 0;
        public bool ReadFinish = false;
        public string Name = string.Empty;
        public string Kanazukai = string.Empty;

        public Author Parent
        {
            get
            {
                return this.parent;
            }
            set
            {
                this.parent = value;
            }
        }

        public string FilePath
        {
            get
            {
                return this.filePath;
            }
            // Re-derives AuthorID through the card converter: "../cards/000879/card127.html" sets
            // 879, and a path without that pattern sets 0.
            set
            {
                this.filePath = value;
                AuthorID = Param.WorkCardConverter.GetAuthorID(this.filePath);
            }
        }

        public string URL
        {
            get
            {
                return Param.WorkCardConverter.GetURL(Param.WorkCardSite, this);
            }
        }

        public string FullPath
        {
            get
            {
                return Param.WorkCardConverter.GetFullPath(Param.WorkCardDir, this);
            }
        }

        public Work()
        {
        }

        /// <summary>
        /// Adds the new work to parent.Works, so parent must not be null; FilePath is assigned
        /// through its setter, which also sets AuthorID.
        /// </summary>
        public Work(Author parent, int id, string name, string kanazukai, string workcardpath)
        {
            this.Parent = parent;
            this.ID = id;
            this.Name = name;
            this.Kanazukai = kanazukai;
            this.FilePath = workcardpath;
            parent.Works.Add(this);
        }

        private string URLToFileName(string input)
        {
            return input.Substring(input.LastIndexOf('/') + 1);
        }

        /// <summary>
        /// One Work entry for a works file; ID and WorkCardPath are written unescaped.
        /// </summary>
        public string ToWorkFilesString()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append("\t<Work>\r\n");
            buf.Append("\t\t<ID>" + this.ID.ToString() + "</ID>\r\n");
            // The name and reading are escaped, so < or & in them reads back as it was written.
            buf.Append("\t\t<Name>" + System.Security.SecurityElement.Escape(this.Name) + "</Name>\r\n");
            buf.Append("\t\t<Kanazukai>" + System.Security.SecurityElement.Escape(this.Kanazukai) + "</Kanazukai>\r\n");
            buf.Append("\t\t<WorkCardPath>" + this.FilePath + "</WorkCardPath>\r\n");
            buf.Append("\t</Work>\r\n");
            return buf.ToString();
        }

        /// <summary>
        /// One line per file in Files order; with no files only the opening and closing tags are
        /// written.
        /// </summary>
        public string ToWorkCardString()
        {
            StringBuilder buf = new StringBuilder();
            buf.Append("\t<Work>\r\n");
            for (int i = 0; i < Files.Count; i++)
            {
                buf.Append("\t\t" + Files[i].ToWorkCardString() + "\r\n");
            }
            buf.Append("\t</Work>\r\n");
            return buf.ToString();
        }

        public bool Exists()
        {
            return System.IO.File.Exists(this.FullPath);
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

        public bool Get(bool overwrite)
        {
            return HTTPAgent.GetInstance().Get(this.URL, this.FullPath, overwrite);
        }

        /// <summary>
        /// ReadFinish is cleared first, so a failed re-read does not keep an earlier success.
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
        /// True if any file whose Type equals type exactly is present, downloaded or extracted; a
        /// combined flag value never equals a single file's type.
        /// </summary>
        public bool ExistsContents(WorkFileType type)
        {
            IWorkFile wk = null;
            for (int i = 0; i < Files.Count; i++)
            {
                wk = Files[i];
                if (wk.Type == type)
                {
                    if (wk.Exists() || wk.ExistsDir())
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// ORs together the types of files present on disk, e.g. a downloaded HTML file and an
        /// extracted Ruby folder give HTML | Ruby; None when nothing is present.
        /// </summary>
        public WorkFileType ExistsContents()
        {
            WorkFileType type = WorkFileType.None;
            for (int i = 0; i < Files.Count; i++)
            {
                if (Files[i].Exists() || Files[i].ExistsDir())
                {
                    type |= Files[i].Type;
                }
            }
            return type;
        }

        /// <summary>
        /// Same combination over all listed files, whether or not they are on disk.
        /// </summary>
        public WorkFileType FilesType()
        {
            WorkFileType type = WorkFileType.None;
            for (int i = 0; i < Files.Count; i++)
            {
                type |= Files[i].Type;
            }
            return type;
        }

        /// <summary>
        /// Returns the first file of exactly that type and throws ApplicationException when none
        /// matches, so callers can test FilesType first.
        /// </summary>
        public IWorkFile GetFile(WorkFileType type)
        {
            for (int i = 0; i < Files.Count; i++)
            {
                if (Files[i].Type == type)
                {
                    return Files[i];
                }
            }

            throw new System.ApplicationException("Not Found");
        }
    }
}
