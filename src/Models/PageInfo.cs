/*
 * Pairs a page value with a display title, and ToString returns the title that list boxes display.
 */
namespace Models
{
    class PageInfo
    {
        public string Page;
        public string Title;

        internal PageInfo(string page, string title)
        {
            Page = page;
            Title = title;
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
