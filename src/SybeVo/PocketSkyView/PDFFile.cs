/*
 * PDF variant of TextFile: only Type, WorkFileType.PDF, and the PDFFilePath card element differ,
 * and constructing it with a parent registers it in that work's Files list.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class PDFFile : TextFile
    {
        public PDFFile()
        {
        }

        public PDFFile(Work parent, string filepath)
            : base(parent, filepath)
        {
            this.Parent = parent;
            this.FilePath = filepath;
        }

        public override WorkFileType Type
        {
            get
            {
                return WorkFileType.PDF;
            }
        }

        public override string ToWorkCardString()
        {
            return "<PDFFilePath>" + this.filePath + "</PDFFilePath>";
        }
    }
}
