/*
 * Maps the snake_case JSON fields of a daily item onto C# properties through System.Text.Json
 * attributes. The item carries a date, title, song part, author, image, the related hymn id and
 * timestamps.
 */
using System.Text.Json.Serialization;

namespace MINOVO.Models
{
    public class DailyG_CVModel
    {
        [JsonPropertyName("id")]
        public int Id { get; set; }

        [JsonPropertyName("date")]
        public DateTime Date { get; set; }

        [JsonPropertyName("title")]
        public string Title { get; set; }

        [JsonPropertyName("song_part")]
        public string SongPart { get; set; }

        [JsonPropertyName("author")]
        public string Author { get; set; }

        [JsonPropertyName("image")]
        public string Image { get; set; }

        [JsonPropertyName("hymn_id")]
        public int HymnId { get; set; }

        [JsonPropertyName("created_at")]
        public DateTime CreatedAt { get; set; }

        [JsonPropertyName("updated_at")]
        public DateTime UpdatedAt { get; set; }

        [JsonPropertyName("is_active")]
        public int IsActive { get; set; }
    }
}
