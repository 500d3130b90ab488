namespace Models
{
    class PageInfo
    {
        public string Page;
        public string Title;

        internal PageInfo(string page, string name)
        {
            Page = page;
            Title = name;
        }

        public override string ToString()
        {
            return Title;
        }
    }
}
