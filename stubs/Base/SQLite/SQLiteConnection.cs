// Stand-in for System.Data.SQLite's SQLiteConnection.CreateFile, used by Base.DataBase.SQLite to create
// a new database file. Like the original it creates (or truncates) a zero-length file, which SQLite
// opens as an empty database. The SQLite ADO.NET provider itself is registered in web.config.
namespace System.Data.SQLite
{
    public static class SQLiteConnection
    {
        public static void CreateFile(string databaseFileName)
        {
            IO.File.WriteAllBytes(databaseFileName, new byte[0]);
        }
    }
}
