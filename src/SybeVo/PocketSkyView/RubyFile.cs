/*
 * Ruby variant of TextFile that reports WorkFileType.Ruby and writes its raw path in a
 * RubyFilePath element; everything else, including registration in the parent's Files, is
 * inherited.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class RubyFile : TextFile
    {
        public RubyFile()
        {
        }

        public RubyFile(Work parent, string filepath):base(parent, filepath)
        {
            this.Parent = parent;
            this.FilePath = filepath;
        }

        public override WorkFileType Type
        {
            get
            {
                return WorkFileType.Ruby;
            }
        }

        public override string ToWorkCardString()
        {
            return "<RubyFilePath>" + this.filePath + "</RubyFilePath>";
        }
    }
}
