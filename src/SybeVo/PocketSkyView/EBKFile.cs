/*
 * Text file variant for EBK content: Type reports WorkFileType.EBK and the card entry wraps the
 * raw path in an EBKFilePath element, while the base constructor adds the file to its work's
 * Files.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class EBKFile : TextFile
    {
        public EBKFile()
        {
        }

        public EBKFile(Work parent, string filepath)
            : base(parent, filepath)
        {
            this.Parent = parent;
            this.FilePath = filepath;
        }

        public override WorkFileType Type
        {
            get
            {
                return WorkFileType.EBK;
            }
        }

        public override string ToWorkCardString()
        {
            return "<EBKFilePath>" + this.filePath + "</EBKFilePath>";
        }
    }
}
