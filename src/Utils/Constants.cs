using Microsoft.Maui.Storage;
using System;
using System.IO;
using System.Threading.Tasks;

namespace MINOVO.Utils
{
    public class Constants
    {

        // Constants to locate Database
        public const string DatabaseFileName = "database.sqlite";
        public const SQLite.SQLiteOpenFlags Flags = SQLite.SQLiteOpenFlags.ReadWrite | SQLite.SQLiteOpenFlags.Create | SQLite.SQLiteOpenFlags.SharedCache;
        public static string DatabasePath => Path.Combine(FileSystem.AppDataDirectory, DatabaseFileName);

        // Addresses of the daily-content service and of the connectivity probe, each overridable
        // from the environment.
        public static string DailyServiceBaseAddress => Environment.GetEnvironmentVariable("MINOVO_DAILY_SERVICE_URL") ?? "https://daily-songs.example";
        public static string ConnectivityProbeUrl => Environment.GetEnvironmentVariable("MINOVO_CONNECTIVITY_PROBE_URL") ?? "https://clients3.google.com/generate_204";

        public static async Task CopyDatabaseIfNotExistsAsync()
        {
            // Copies only on first run; an existing database file is never overwritten by the
            // packaged one.
            if (!File.Exists(DatabasePath))
            {
                try
                {
                    using var stream = await FileSystem.OpenAppPackageFileAsync(DatabaseFileName);
                    // File.Create truncates any file at this path before the copy starts.
                    using var newStream = File.Create(DatabasePath);

                    await stream.CopyToAsync(newStream);
                }
                catch (Exception ex)
                {
                    // A partial file would pass the existence check above on later runs, so it is
                    // removed and the caller does not go on without the database.
                    Console.WriteLine("Erreur lors de la copie de la base de données : " + ex.Message);
                    File.Delete(DatabasePath);
                    throw;
                }
            }
        }
    }
}
