using MINOVO.Models;
using MINOVO.Utils;
using SQLite;

namespace MINOVO.datas
{
    /// <summary>
    /// The hymns of the app's database; the packaged file is copied before the first use.
    /// </summary>
    public class HymnDataBase
    {
        private SQLiteAsyncConnection database;

        private async Task Init()
        {
            if (database != null)
                return;

            await Constants.CopyDatabaseIfNotExistsAsync();
            database = new SQLiteAsyncConnection(Constants.DatabasePath, Constants.Flags);
            await database.CreateTableAsync<Hymns>();
        }

        public async Task<List<Hymns>> GetItemsAsync()
        {
            await Init();
            return await database.Table<Hymns>().ToListAsync();
        }

        public async Task<int> SaveHymnAsync(Hymns hymn)
        {
            await Init();
            return hymn.Id != 0 ? await database.UpdateAsync(hymn) : await database.InsertAsync(hymn);
        }

        /// <summary>
        /// Hymns with an Id already stored replace that row.
        /// </summary>
        public async Task SaveHymnsAsync(List<Hymns> hymns)
        {
            await Init();
            await database.RunInTransactionAsync(connection =>
            {
                foreach (var hymn in hymns)
                    connection.InsertOrReplace(hymn);
            });
        }
    }
}
