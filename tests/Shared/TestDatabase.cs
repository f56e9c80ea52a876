using System;
using System.Data.SqlClient;
using System.IO;
using System.Text.RegularExpressions;

namespace CymeFen.Tests.Shared
{
    /// <summary>
    /// Creates a test database on the SQL Server stand-in (which build-and-test.sh starts on this
    /// machine) from the schema scripts that ship with the wizard.
    /// </summary>
    public static class TestDatabase
    {
        public static string ConnectionString(string database)
        {
            return "Data Source=localhost;Initial Catalog=" + database + ";User ID=CymeFenData;Password=test";
        }

        public static string SchemaFile(string name)
        {
            DirectoryInfo dir = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            while (!Directory.Exists(Path.Combine(dir.FullName, "005_CymeFenServerConfigurationUtilit")))
                dir = dir.Parent;
            return Path.Combine(dir.FullName, "005_CymeFenServerConfigurationUtilit", "Schemas", name);
        }

        /// <summary>Drops and creates the database, runs each named script in it, returns its connection string.</summary>
        public static string Create(string database, params string[] scripts)
        {
            using (SqlConnection cnn = new SqlConnection(ConnectionString("master")))
            {
                cnn.Open();
                Execute(cnn, "IF DB_ID('" + database + "') IS NOT NULL DROP DATABASE [" + database + "]");
                Execute(cnn, "CREATE DATABASE [" + database + "]");
            }
            string connectionString = ConnectionString(database);
            using (SqlConnection cnn = new SqlConnection(connectionString))
            {
                cnn.Open();
                foreach (string script in scripts)
                    foreach (string batch in Regex.Split(File.ReadAllText(SchemaFile(script)), @"^\s*GO\s*$", RegexOptions.Multiline | RegexOptions.IgnoreCase))
                        if (batch.Trim().Length > 0)
                            Execute(cnn, batch);
            }
            return connectionString;
        }

        public static void Execute(SqlConnection cnn, string sql)
        {
            using (SqlCommand cmd = new SqlCommand(sql, cnn))
                cmd.ExecuteNonQuery();
        }
    }
}
