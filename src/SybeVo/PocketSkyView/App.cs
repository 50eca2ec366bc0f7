/*
 * Plain holder of a Path string and a ContentsPathQuoted flag, both public fields.
 */
namespace SybeVo.PocketSkyView
{
    public class App
    {
        public bool ContentsPathQuoted = false;
        public string Path = string.Empty;
    }
}
