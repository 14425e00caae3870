/*
 * Plain data for one suggested video, with no logic of its own.
 */
namespace MINOVO.Models
{
    /// <summary>
    /// One suggested video, from the daily-content service or the search page's list.
    /// </summary>
    public class VideoSuggestionModel
    {
        public int Id { get; set; }
        public string Title { get; set; }
        public string Description { get; set; }
        public string VideoUrl { get; set; }
        public string ThumbnailUrl { get; set; }
        public string Reference { get; set; }

        public VideoSuggestionModel() { }

        /// <summary>
        /// Sets every property except Id, which stays 0, so videos built this way all share Id 0
        /// unless it is set afterwards.
        /// </summary>
        public VideoSuggestionModel(string title, string description, string videoUrl, string thumbnailUrl, string reference)
        {
            Title = title;
            Description = description;
            VideoUrl = videoUrl;
            ThumbnailUrl = thumbnailUrl;
            Reference = reference;
        }
    }
}
