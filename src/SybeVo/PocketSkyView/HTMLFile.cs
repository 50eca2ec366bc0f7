/*
 * Content file whose Type is WorkFileType.HTML and whose card line is an HTMLFilePath element
 * holding the unescaped path; all path, download and extraction logic comes from TextFile.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class HTMLFile : TextFile
    {
        public HTMLFile()
        {
        }

        public HTMLFile(Work parent, string filepath):base(parent,filepath)
        {
            this.Parent = parent;
            this.FilePath = filepath;
        }

        public override WorkFileType Type
        {
            get
            {
                return WorkFileType.HTML;
            }
        }

        public override string ToWorkCardString()
        {
            return "<HTMLFilePath>" + this.filePath + "</HTMLFilePath>";
        }
    }
}
