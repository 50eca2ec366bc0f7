/*
 * Singleton that fills a Work from an HTML card file through FileParser; writing this format is
 * not supported, so Export always throws NotSupportedException.
 */
using System;

namespace SybeVo.PocketSkyView
{
    public class Parser_AozoraWorkCard : IDBExecWorkCard
    {
        private static Parser_AozoraWorkCard instance = new Parser_AozoraWorkCard();

        private Parser_AozoraWorkCard()
        {
        }

        public static Parser_AozoraWorkCard GetInstance()
        {
            return instance;
        }

        public bool Import(string fullpath, Work work)
        {
            return FileParser.Parse_AozoraWorkCard(fullpath, ref work);
        }

        public bool Export(string fullpath, Work work)
        {
            throw new NotSupportedException();
        }
    }
}
