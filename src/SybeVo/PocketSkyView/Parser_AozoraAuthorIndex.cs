namespace SybeVo.PocketSkyView
{
    public class Parser_AozoraAuthorIndex : IDBExecAuthorIndex
    {
        private static Parser_AozoraAuthorIndex instance = new Parser_AozoraAuthorIndex();

        private Parser_AozoraAuthorIndex()
        {
        }

        public static Parser_AozoraAuthorIndex GetInstance()
        {
            return instance;
        }

        /// <summary>
        /// Reads the site's own index format but exports in the SybeVo XML format, so a re-import
        /// needs the SybeVo parser.
        /// </summary>
        public bool Import(string fullpath, ref AuthorArray array)
        {
            return FileParser.Parse_AozoraAuthorIndex(fullpath, ref array);
        }

        public bool Export(string fullpath, ref AuthorArray array)
        {
            return FileParser.Write_SybeVoXMLAuthorIndex(fullpath, ref array);
        }
    }
}
