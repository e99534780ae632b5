/*
 * Wraps one SQLite database file. Open records the file path and, when that file does not exist
 * yet, runs the Daldanix.sql script found in the assembly's folder. Execute and Select each open
 * their own connection to DBFile, bind positional arguments, and dispose everything before
 * returning, so no connection is shared between calls. Select turns every result row into a new T.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using Microsoft.Data.Sqlite;

namespace Daldanix.Server
{
    /// <summary>
    /// 数据库访问 (SQLite)。参数按 @p0, @p1 ... 的顺序传入
    /// </summary>
    public static class DBAccess
    {
        /// <summary>
        /// Every Connect call reads this path, and Open replaces it, so Open has to run before the
        /// first query.
        /// </summary>
        public static string DBFile = "Daldanix.db";

        /// <summary>
        /// 打开数据库；新文件先执行建库脚本 Daldanix.sql
        /// </summary>
        public static void Open(string dbFile)
        {
            DBFile = dbFile;
            // The check has to come before any Execute, because the first Connect creates the file
            // and the script would then never run.
            if (!File.Exists(dbFile))
                Execute(File.ReadAllText(Path.Combine(Path.GetDirectoryName(typeof(DBAccess).Assembly.Location), "Daldanix.sql")));
        }

        public static int Execute(string sql, params object[] args)
        {
            using (var conn = Connect())
            using (var cmd = Command(conn, sql, args))
                return cmd.ExecuteNonQuery();
        }

        /// <summary>
        /// 查询，列按名称(不分大小写)填入 T 的同名属性
        /// </summary>
        public static List<T> Select<T>(string sql, params object[] args) where T : new()
        {
            var list = new List<T>();
            using (var conn = Connect())
            using (var cmd = Command(conn, sql, args))
            using (var reader = cmd.ExecuteReader())
            {
                while (reader.Read())
                {
                    T item = new T();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        // The property is looked up for each row and column. A column with no
                        // matching public property, or holding NULL, is skipped, and that property
                        // keeps the value new T gave it.
                        PropertyInfo p = typeof(T).GetProperty(reader.GetName(i), BindingFlags.Public | BindingFlags.Instance | BindingFlags.IgnoreCase);
                        if (p == null || reader.IsDBNull(i)) continue;
                        object value = reader.GetValue(i);
                        Type type = p.PropertyType;
                        // SQLite integers come back as Int64, so ChangeType converts, for example,
                        // 10001L to a uint property, and Enum.ToObject turns the same kind of
                        // value into an enum member.
                        p.SetValue(item, type.IsEnum ? System.Enum.ToObject(type, value) : Convert.ChangeType(value, type), null);
                    }
                    list.Add(item);
                }
            }
            return list;
        }

        private static SqliteConnection Connect()
        {
            var conn = new SqliteConnection("Data Source=" + Path.GetFullPath(DBFile));
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] args)
        {
            var cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < args.Length; i++)
                cmd.Parameters.AddWithValue("@p" + i, args[i] ?? DBNull.Value);
            return cmd;
        }
    }
}
