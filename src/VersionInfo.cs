/*
 * Holds an integer version and last-update text, read from "version" and "last_update" JSON keys.
 */
using System.Text.Json.Serialization;

public class VersionInfo
{
    [JsonPropertyName("version")]
    public int Version { get; set; }

    [JsonPropertyName("last_update")]
    public string LastUpdated { get; set; }
}
