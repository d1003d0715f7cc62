// Stand-in for Epicor's SQL Server ERP database, which can't be had here: an in-memory SQLite
// database (Mono.Data.Sqlite) with an attached database Erp, so that LINQ to SQL's [Erp].[Table]
// names resolve, loaded from a SQL script such as erp.sql beside this file.
using System.Data;
using System.IO;
using Mono.Data.Sqlite;

namespace Brironix.ERPAnalyser.Stubs
{
    public static class ErpDatabase
    {
        public static IDbConnection Open(string sqlScriptFile)
        {
            var connection = new SqliteConnection("Data Source=:memory:");
            connection.Open();
            using (var command = connection.CreateCommand())
            {
                command.CommandText = "ATTACH DATABASE ':memory:' AS Erp;" + File.ReadAllText(sqlScriptFile);
                command.ExecuteNonQuery();
            }
            return connection;
        }
    }
}
