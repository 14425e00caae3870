/*
 * Links an audio file's path and name to a hymn, by id and by reference.
 */
namespace MINOVO.Models
{
    public class Audio
    {
        public int Id { get; set; }
        public string FilePath { get; set; }
        public string FileName { get; set; }
        public int HymnId { get; set; }
        public Hymns Hymn { get; set; }
    }
}
