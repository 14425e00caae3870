using System.Text.Json;

namespace MINOVO.Helpers
{
    /// <summary>
    /// Keeps objects as JSON text in Preferences.
    /// </summary>
    public static class StorageHelper
    {
        public static void SaveObject<T>(string key, T value)
        {
            Preferences.Set(key, JsonSerializer.Serialize(value));
        }

        /// <summary>
        /// Returns null (the default) when nothing is stored under the key.
        /// </summary>
        public static T LoadObject<T>(string key)
        {
            var json = Preferences.Get(key, (string)null);
            return json == null ? default : JsonSerializer.Deserialize<T>(json);
        }
    }
}
