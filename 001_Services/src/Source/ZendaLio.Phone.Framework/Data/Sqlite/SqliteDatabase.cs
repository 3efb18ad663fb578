using System;
using System.IO;
using Microsoft.Data.Sqlite;

namespace ZendaLio.Framework.Data.Sqlite
{
    // A database file in the app's data folder (the ZENDALIO_DATA_FOLDER setting, else the user's local application data), created with its schema.
    public class SqliteDatabase
    {
        private readonly string _connectionString;

        public SqliteDatabase(string fileName, string schema)
        {
            string folder = Environment.GetEnvironmentVariable("ZENDALIO_DATA_FOLDER")
                ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "ZendaLio");
            Directory.CreateDirectory(folder);
            _connectionString = new SqliteConnectionStringBuilder { DataSource = Path.Combine(folder, fileName) }.ToString();
            Execute(schema);
        }

        public SqliteConnection Open()
        {
            var connection = new SqliteConnection(_connectionString);
            connection.Open();
            return connection;
        }

        // Runs the statements with their parameters, named $0, $1 and so on.
        public void Execute(string sql, params object[] parameters)
        {
            using (SqliteConnection connection = Open())
            using (SqliteCommand command = connection.CreateCommand())
            {
                command.CommandText = sql;
                for (int i = 0; i < parameters.Length; i++)
                    command.Parameters.AddWithValue("$" + i, parameters[i] ?? DBNull.Value);
                command.ExecuteNonQuery();
            }
        }
    }
}
