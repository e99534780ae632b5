/*
 * Runs SQL against the SQLite file named by connectionString. Every call opens its own connection
 * through Connect and disposes it before returning, so query results are copied into a list first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace DaldaNix.SQLiteData
{
    /// <summary>
    /// SQLite 访问。参数按 @p0, @p1 ... 的顺序传入；新库先执行建库脚本 Record.sql
    /// </summary>
    public static class SQLiteDBHelper
    {
        /// <summary>
        /// 登录前为保存登录帐号的 Record.db，登录后为用户的消息记录库
        /// </summary>
        public static string connectionString = "data source=Record.db";

        public static int ExecuteNonQuery(string sql, params object[] args)
        {
            using (SqliteConnection conn = Connect())
            using (SqliteCommand cmd = Command(conn, sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 查询，每行为各列的值
        /// </summary>
        public static List<object[]> ExecuteQuery(string sql, params object[] args)
        {
            List<object[]> rows = new List<object[]>();
            using (SqliteConnection conn = Connect())
            using (SqliteCommand cmd = Command(conn, sql, args))
            using (SqliteDataReader reader = cmd.ExecuteReader())
                while (reader.Read())
                {
                    object[] row = new object[reader.FieldCount];
                    // GetValues fills the array in column order, with NULL columns as
                    // DBNull.Value.
                    reader.GetValues(row);
                    rows.Add(row);
                }
            return rows;
        }

        private static SqliteConnection Connect()
        {
            SqliteConnectionStringBuilder builder = new SqliteConnectionStringBuilder(connectionString);
            // A relative data source is resolved against the current directory.
            builder.DataSource = Path.GetFullPath(builder.DataSource);
            // Existence must be checked before Open, since opening creates the file.
            bool isNew = !File.Exists(builder.DataSource);
            SqliteConnection conn = new SqliteConnection(builder.ToString());
            conn.Open();
            // The schema script runs only for a file that did not exist. It is read from the
            // directory holding this assembly, not from the database's directory.
            if (isNew)
                using (SqliteCommand cmd = Command(conn, File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(SQLiteDBHelper).Assembly.Location), "Record.sql")), new object[0]))
                    cmd.ExecuteNonQuery();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // Null arguments are bound as DBNull.Value so they reach SQL as NULL.
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }
    }
}
