/*
 * Singleton that reads and writes the author index in the XML format through FileParser, handing
 * over the caller's AuthorArray by ref so it can be filled or replaced.
 */
namespace SybeVo.PocketSkyView
{
    public class Parser_SybeVoAuthorIndex : IDBExecAuthorIndex
    {
        private static Parser_SybeVoAuthorIndex instance = new Parser_SybeVoAuthorIndex();

        private Parser_SybeVoAuthorIndex()
        {
        }

        public static Parser_SybeVoAuthorIndex GetInstance()
        {
            return instance;
        }

        public bool Import(string fullpath, ref AuthorArray array)
        {
            return FileParser.Parse_SybeVoXMLAuthorIndex(fullpath, ref array);
        }

        public bool Export(string fullpath, ref AuthorArray array)
        {
            return FileParser.Write_SybeVoXMLAuthorIndex(fullpath, ref array);
        }
    }
}
