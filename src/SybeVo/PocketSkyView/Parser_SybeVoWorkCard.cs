/*
 * Singleton that reads a Work from, and writes it to, an XML card file through FileParser; the
 * work goes on by ref, so FileParser can change the Work's members.
 */
namespace SybeVo.PocketSkyView
{
    public class Parser_SybeVoWorkCard : IDBExecWorkCard
    {
        private static Parser_SybeVoWorkCard instance = new Parser_SybeVoWorkCard();

        private Parser_SybeVoWorkCard()
        {
        }

        public static Parser_SybeVoWorkCard GetInstance()
        {
            return instance;
        }

        public bool Import(string fullpath, Work work)
        {
            return FileParser.Parse_SybeVoXMLWorkCard(fullpath, ref work);
        }

        public bool Export(string fullpath, Work work)
        {
            return FileParser.Write_SybeVoXMLWorkCard(fullpath, ref work);
        }
    }
}
