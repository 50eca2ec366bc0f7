/*
 * Singleton mapping a work to its HTML card: the card URL on the site, the local card file, and
 * the author ID read back out of a card path.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class Converter_AozoraHTMLWorkCard : IWorkCardConverter
    {
        private static Converter_AozoraHTMLWorkCard instance = new Converter_AozoraHTMLWorkCard();

        private Converter_AozoraHTMLWorkCard()
        {
        }

        public static Converter_AozoraHTMLWorkCard GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// The author ID is zero-padded to six digits: AuthorID 35 and ID 1567 give site +
        /// "cards/000035/card1567.html".
        /// </summary>
        public string GetURL(string site, Work work)
        {
            return site + string.Format("cards/{0}/card{1}.html", work.AuthorID.ToString("d6"), work.ID.ToString());
        }

        public string GetFullPath(string dir, Work work)
        {
            return System.IO.Path.Combine(dir, string.Format("card{0}.html", work.ID.ToString()));
        }

        /// <summary>
        /// Example: "../cards/000879/card127.html" yields 879; a path lacking cards/ followed by
        /// six digits and a slash yields 0.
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
    }
}
