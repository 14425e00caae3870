/*
 * Checks that the given path exists and reads its text, then takes the hymn list from
 * Hymns.GetHymns and, when it is not null, saves it through a new HymnDataBase. A missing file
 * does nothing; any exception is logged to the console and rethrown.
 */
using System;
using System.Threading.Tasks;
using MINOVO.Models;
using System.Text.Json;
using System.IO;
using MINOVO.datas;


namespace MINOVO.Utils
{
    public static class UtilsFunction
    {
        public static async Task LoadHymnsFromJsonAsync(string filePath)
        {
            try
            {
                if (File.Exists(filePath))
                {
                    var jsonData = await File.ReadAllTextAsync(filePath);
                    var hymns = Hymns.GetHymns();

                    if (hymns != null)
                    {
                        var database = new HymnDataBase();
                        await database.SaveHymnsAsync(hymns);
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine("Erreur lors du chargement des cantiques : " + ex.Message);
                throw;
            }
        }
    }
}
