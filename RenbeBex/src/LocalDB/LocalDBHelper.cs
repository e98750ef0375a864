using System;
using System.IO;
using SQLite;
using Xamarin.Essentials;

namespace RenbeBex.LocalDB
{
    /// <summary>The app's database on the device (sqlite), with the tables of LocalDBTables.</summary>
    public class LocalDBHelper
    {
        public const string FileName = "RenbeBex.db3";

        public SQLiteConnection Database { get; }

        public LocalDBHelper()
        {
            // The file is opened, or created, in the app's data directory. Each instance holds its
            // own connection.
            Database = new SQLiteConnection(Path.Combine(FileSystem.AppDataDirectory, FileName));
            foreach (LocalDBTables table in Enum.GetValues(typeof(LocalDBTables)))
                Database.Execute($"CREATE TABLE IF NOT EXISTS \"{table}\" (ID INTEGER PRIMARY KEY AUTOINCREMENT, Key TEXT, Value TEXT)");
        }
    }
}
