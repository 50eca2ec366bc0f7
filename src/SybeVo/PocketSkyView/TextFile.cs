/*
 * Describes one downloadable content file of a work and manages its local copy: content URL, local
 * path under ContentsDir, download, unzip and delete. Two switches on the shared Parameter,
 * reached through the parent Work, shape every path: DownLoadAuthorNameFolder adds a folder named
 * after the author, and DownLoadWorkNameFile renames the file after the work. Setting FilePath
 * also fixes fileName, from which all local names derive, and Parent must be set before any path
 * member is read.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class TextFile : IWorkFile
    {
        public TextFile()
        {
        }

        /// <summary>
        /// Registers the new file in parent.Files; subclass constructors pass through here, so each
        /// instance is added exactly once. parent must not be null.
        /// </summary>
        public TextFile(Work parent, string filepath)
        {
            this.Parent = parent;
            this.FilePath = filepath;
            parent.Files.Add(this);
        }

        private Work parent;
        public Work Parent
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

        public virtual WorkFileType Type
        {
            get
            {
                return WorkFileType.Text;
            }
        }

        /// <summary>
        /// Set only through FilePath, as the last segment of that path; every local name is derived
        /// from it.
        /// </summary>
        private string fileName = string.Empty;
        /// <summary>
        /// With the rename switch on, the name is built from the work: Name "Run", ID 1567 and
        /// fileName "1567_ruby.zip" give "Run-1567.zip"; with it off, "1567_ruby.zip". ToLocalName
        /// keeps only the last path segment either way.
        /// </summary>
        public string FileName
        {
            get
            {
                if (this.DownLoadWorkNameFile)
                {
                    return ToLocalName(Parent.Name + "-" + Parent.ID.ToString() + System.IO.Path.GetExtension(this.fileName));
                }
                else
                {
                    return ToLocalName(this.fileName);
                }
            }
        }

        protected string filePath = string.Empty;
        public string FilePath
        {
            get
            {
                return filePath;
            }
            // Keeps fileName in step: "./files/1567_ruby.zip" gives "1567_ruby.zip", and a value
            // without '/' is taken whole, since LastIndexOf returns -1.
            set
            {
                this.filePath = value;
                this.fileName = URLToFileName(value);
            }
        }

        /// <summary>
        /// With the author-folder switch on, ContentsDir "\Books", author "Soseki" and FileName
        /// "x.zip" give "\Books\Soseki\x.zip"; this needs Parent.Parent to be set.
        /// </summary>
        public string FullPath
        {
            get
            {
                if (DownLoadAuthorNameFolder)
                {
                    return System.IO.Path.Combine(Parent.Param.ContentsDir, System.IO.Path.Combine(ToLocalName(Parent.Parent.Name), FileName));
                }
                return System.IO.Path.Combine(Parent.Param.ContentsDir, FileName);
            }
        }

        public string URL
        {
            get
            {
                return Parent.Param.WorkFileConverter.GetContentURL(Parent.Param.ContentsSite, this);
            }
        }

        /// <summary>
        /// Reads and writes the shared Parameter, so setting it from one file changes the paths of
        /// every file.
        /// </summary>
        public bool DownLoadAuthorNameFolder
        {
            get
            {
                return Parent.Param.DownLoadAuthorNameFolder;
            }
            set
            {
                Parent.Param.DownLoadAuthorNameFolder = value;
            }
        }

        public bool DownLoadWorkNameFile
        {
            get
            {
                return Parent.Param.DownLoadWorkNameFile;
            }
            set
            {
                Parent.Param.DownLoadWorkNameFile = value;
            }
        }

        /// <summary>
        /// Case-insensitive test on FileName; with the rename switch on, the .zip extension still
        /// comes from the original name.
        /// </summary>
        public bool IsZipped()
        {
            return System.Text.RegularExpressions.Regex.IsMatch(this.FileName, @"\.zip$", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
        }

        public bool Exists()
        {
            return System.IO.File.Exists(this.FullPath);
        }

        /// <summary>
        /// An empty folder name returns false instead of checking ContentsDir itself.
        /// </summary>
        public bool ExistsDir()
        {
            string dirname = this.ExtractDirName;
            if (dirname.Equals(string.Empty))
            {
                return false;
            }
            return System.IO.Directory.Exists(this.ExtractFullPath);
        }

        public string ExtractFullPath
        {
            get
            {
                if (DownLoadAuthorNameFolder)
                {
                    return System.IO.Path.Combine(Parent.Param.ContentsDir, System.IO.Path.Combine(ToLocalName(Parent.Parent.Name), ExtractDirName));
                }
                return System.IO.Path.Combine(Parent.Param.ContentsDir, ExtractDirName);
            }
        }

        /// <summary>
        /// FileName without its extension, e.g. "Run-1567"; an exception from Path, such as on
        /// invalid characters, gives an empty string.
        /// </summary>
        public string ExtractDirName
        {
            get
            {
                try
                {
                    return System.IO.Path.GetFileNameWithoutExtension(FileName);
                }
                catch
                {
                    return string.Empty;
                }
            }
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
        /// A missing folder, which includes an empty folder name, counts as success; otherwise the
        /// extraction folder is removed with all its contents, and an exception yields false.
        /// </summary>
        public bool DeleteDir()
        {
            if (!this.ExistsDir())
            {
                return true;
            }

            string extractedname = this.ExtractDirName;
            if (extractedname.Equals(string.Empty))
            {
                return false;
            }

            try
            {
                System.IO.Directory.Delete(this.ExtractFullPath, true);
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
        /// Unzips FullPath into ExtractFullPath, and only a failed extraction returns false. With
        /// the rename switch on, the first top-level .txt file is moved to ExtractDirName plus
        /// .txt, e.g. Run-1567\Run-1567.txt, and a missing file or failed move still returns true.
        /// </summary>
        public bool Extract()
        {

            Archiver archiver = new Archiver(new UnZip());
            try
            {
                archiver.Extract(FullPath, ExtractFullPath);
            }
            catch
            {
                return false;
            }

            string filename;
            if (this.DownLoadWorkNameFile)
            {
                filename = GetExtractedFileName();
                if (filename.Equals(string.Empty))
                {
                    return true;
                }
                try
                {
                    System.IO.File.Move(filename, System.IO.Path.Combine(ExtractFullPath, ExtractDirName + ".txt"));
                }
                catch
                {
                    return true;
                }
            }

            return true;
        }

        public string GetExtractedFileName()
        {
            // Searches only the top folder; which match comes first depends on the order
            // Directory.GetFiles returns.
            string[] txtfiles = System.IO.Directory.GetFiles(this.ExtractFullPath, "*.txt");
            if (txtfiles.Length > 0)
            {
                return txtfiles[0];
            }

            return string.Empty;
        }

        /// <summary>
        /// Writes the raw filePath, not FileName, unescaped; subclasses change only the element
        /// name.
        /// </summary>
        public virtual string ToWorkCardString()
        {
            return "<TextFilePath>" + this.filePath + "</TextFilePath>";
        }

        private string URLToFileName(string input)
        {
            return input.Substring(input.LastIndexOf('/') + 1);
        }

        private static string ToLocalName(string name)
        {
            string local = System.IO.Path.GetFileName(name);
            if (local == null || local == "." || local == "..")
            {
                return string.Empty;
            }
            return local;
        }
    }
}
