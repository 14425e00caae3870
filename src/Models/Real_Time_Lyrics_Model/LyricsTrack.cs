namespace MINOVO.Models.Real_Time_Lyrics_Model
{
    /// <summary>
    /// Timed lyrics of one audio track; SinggingWithAudioViewModel takes it, nothing fills it yet.
    /// </summary>
    public class LyricsTrack
    {
    }
}
