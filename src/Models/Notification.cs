namespace MINOVO.Models
{
    /// <summary>
    /// One entry of the notifications page; Date is already formatted text.
    /// </summary>
    public class Notification
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string Content { get; set; }
        public string Date { get; set; }
    }
}
