namespace DAJ_Library
{
    /// <summary>
    /// Information stored as JSON in the label of the items the library creates
    /// </summary>
    public class EmbededInformation
    {
        public string ArticleType { get; set; }

        public string ArticleId { get; set; }

        public string Source { get; set; }

        public string PageId { get; set; }

        public string PageName { get; set; }

        public string BlocType { get; set; }

        public string AttachToImage { get; set; }
    }
}
