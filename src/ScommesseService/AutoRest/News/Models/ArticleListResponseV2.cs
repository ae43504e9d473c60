namespace ScommesseService.AutoRest.News.Models
{
    public partial class ArticleListResponseV2
    {
        public string PreTitle { get; set; }

        public string Title { get; set; }

        public string SubTitle { get; set; }

        public string LongBody { get; set; }

        public string ImageUrl { get; set; }

        public int AttachmentWidth { get; set; }

        public int AttachmentHeight { get; set; }

        /// <summary>
        /// A YouTube watch address (…/watch?v=ID), or empty when the article has no video.
        /// </summary>
        public string VideoUrl { get; set; }

        public string ThumbnailImageUrl { get; set; }

        public int ThumbnailImageWidth { get; set; }

        public int ThumbnailImageHeight { get; set; }
    }
}
