/*
 * Pairs a URL with a time value that always starts at zero.
 */
namespace CalneNor
{
    class URLStackItem
    {
        public string url;
        public double time;

        public URLStackItem(string _url)
        {
            url = _url;
            time = 0;
        }
    }
}
