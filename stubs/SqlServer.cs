// Stand-in for SQL Server: the platform's databases (QPAccountsDB, QPTreasureDB and the others) are one
// SQLite file, reached through Mono.Data.Sqlite. The few T-SQL forms that the given SQL uses are turned
// into SQLite's before a statement runs. Values are bound as @p0, @p1, ... in the order they are given.
using System.Configuration;
using System.Data;
using System.Text.RegularExpressions;
using Mono.Data.Sqlite;

namespace Game.Stubs
{
    public static class SqlServer
    {
        private const RegexOptions Options = RegexOptions.IgnoreCase;

        public static string ToSqlite(string sql)
        {
            sql = Regex.Replace(sql, @"\b(\w+\.)?dbo\.", "", Options);
            sql = Regex.Replace(sql, @"\(\s*nolock\s*\)", "", Options);
            sql = Regex.Replace(sql, @"CONVERT\(\s*varchar\(\d+\)\s*,\s*GETDATE\(\)\s*,\s*23\s*\)", "date('now','localtime')", Options);
            return Regex.Replace(sql, @"dateadd\(\s*day\s*,\s*([^,()]+?)\s*,\s*([^,()]+?)\s*\)", "date($2, ($1) || ' days')", Options);
        }

        public static DataTable Query(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            using (SqliteDataAdapter adapter = new SqliteDataAdapter(command))
            {
                DataTable table = new DataTable();
                adapter.Fill(table);
                return table;
            }
        }

        public static object Scalar(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                return command.ExecuteScalar();
            }
        }

        /// <summary>Runs a statement and answers the number of rows it changed.</summary>
        public static int Execute(string sql, params object[] values)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = Command(connection, sql, values))
            {
                return command.ExecuteNonQuery();
            }
        }

        private static SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(ConfigurationManager.ConnectionStrings["GameDB"].ConnectionString);
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, object[] values)
        {
            SqliteCommand command = new SqliteCommand(ToSqlite(sql), connection);
            for (int i = 0; i < values.Length; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i]);
            }
            return command;
        }
    }
}
