/*
 * Singleton that turns a content file's path from an HTML card into the URL it downloads from.
 */
using System;
using System.Collections.Generic;

namespace SybeVo.PocketSkyView
{
    public class Converter_AozoraHTMLWorkFile : IWorkFileConverter
    {
        private static Converter_AozoraHTMLWorkFile instance = new Converter_AozoraHTMLWorkFile();

        private Converter_AozoraHTMLWorkFile()
        {
        }

        public static Converter_AozoraHTMLWorkFile GetInstance()
        {
            return instance;
        }

        public string GetContentURL(string site, IWorkFile workfile)
        {
            if (workfile.FilePath.StartsWith("http://"))
            {
                return workfile.FilePath;
            }
            else
            {
                return site + string.Format("cards/{0}{1}",
                    workfile.Parent.AuthorID.ToString("d6"),
                    (workfile.FilePath.StartsWith(".")) ? workfile.FilePath.Remove(0, 1) : workfile.FilePath);
            }
        }
    }
}
