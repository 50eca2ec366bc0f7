/*
 * Singleton for XML work cards that combines card naming and the content-URL rule in one class:
 * card URL, local card file, author ID parsed from a card path, and content download URL.
 */
using System;
using System.Collections.Generic;

namespace SybeVo.PocketSkyView
{
    public class Converter_SybeVoXMLWorkCard : IWorkCardConverter
    {
        private static Converter_SybeVoXMLWorkCard instance = new Converter_SybeVoXMLWorkCard();

        private Converter_SybeVoXMLWorkCard()
        {
        }

        public static Converter_SybeVoXMLWorkCard GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// AuthorID 35 and ID 1567 give site + "cards/000035/card1567.xml"; the local copy is
        /// card1567.xml in the given folder, with no author subfolder.
        /// </summary>
        public string GetURL(string site, Work work)
        {
            return site + string.Format("cards/{0}/card{1}.xml", work.AuthorID.ToString("d6"), work.ID.ToString());
        }

        public string GetFullPath(string dir, Work work)
        {
            return System.IO.Path.Combine(dir, string.Format("card{0}.xml", work.ID.ToString()));
        }

        /// <summary>
        /// Returns the six digits after cards/ as a number, e.g. 879 from "cards/000879/", or 0
        /// when no such part is found.
        /// </summary>
        public int GetAuthorID(string input)
        {
            System.Text.RegularExpressions.Regex authorIDRegEx = new System.Text.RegularExpressions.Regex(@"cards/(\d{6})/");
            System.Text.RegularExpressions.Match m = authorIDRegEx.Match(input);
            if (m.Success)
            {
                try
                {
                    return Convert.ToInt32(m.Result("$1"));
                }
                catch
                {
                    return 0;
                }
            }
            return 0;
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
