/*
 * Holds one stored message with its id and publication time.
 */
namespace garmeLin
{
    public struct appMessage
    {
        public int id;
        public string msg;
        public long pubDate;
    }
}
