/*
 * Singleton building the download URL of a content file listed in an XML card.
 */
using System;
using System.Collections.Generic;

namespace SybeVo.PocketSkyView
{
    public class Converter_SybeVoXMLWorkFile : IWorkFileConverter
    {
        private static Converter_SybeVoXMLWorkFile instance = new Converter_SybeVoXMLWorkFile();

        private Converter_SybeVoXMLWorkFile()
        {
        }

        public static Converter_SybeVoXMLWorkFile GetInstance()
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
