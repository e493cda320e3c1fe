/*
 * The database helper: runs the program's SQL against its template database. The database is an
 * SQLite file through Mono.Data.Sqlite, standing in for the Access file: the DatabaseFile setting,
 * relative to Default.ApplicationDataPath unless rooted, or the connection string set from
 * outside. Its tables (Schema.sql, embedded beside this file) are created on first use. Values go
 * in as parameters @p0, @p1, ... in the order given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Reflection;
using Mono.Data.Sqlite;
using _lorlaLor;

namespace _fenmeVikDB.DBUtility
{
    public class DbHelperOleDb
    {
        /// <summary>
        /// Set from outside (DbTool.OutSetConnectionString); null means the DatabaseFile setting.
        /// </summary>
        public static string connectionString;
        private static string schemaDone;

        /// <summary>
        /// One statement of a transaction with its parameters.
        /// </summary>
        public class SqlTranObj
        {
            public string Sql;
            public object[] Values;

            public SqlTranObj(string sql, params object[] values)
            {
                this.Sql = sql;
                this.Values = values;
            }
        }

        private static SqliteConnection Open()
        {
            string conn = connectionString;
            if (conn == null)
            {
                string file = ePhotoMaker.Properties.Settings.Default.DatabaseFile;
                if (!Path.IsPathRooted(file))
                {
                    file = Default.ApplicationDataPath + @"\" + file;
                }
                file = file.Replace('\\', Path.DirectorySeparatorChar);
                Directory.CreateDirectory(Path.GetDirectoryName(file));
                conn = "Data Source=" + file;
            }
            SqliteConnection connection = new SqliteConnection(conn);
            connection.Open();
            if (schemaDone != conn)
            {
                using (StreamReader reader = new StreamReader(Assembly.GetExecutingAssembly().GetManifestResourceStream("_fenmeVikDB.DBUtility.Schema.sql")))
                {
                    Command(connection, reader.ReadToEnd()).ExecuteNonQuery();
                }
                schemaDone = conn;
            }
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, params object[] values)
        {
            SqliteCommand cmd = connection.CreateCommand();
            cmd.CommandText = sql;
            for (int i = 0; i < values.Length; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
            return cmd;
        }

        public static DataSet Query(string sql, params object[] values)
        {
            DataSet ds = new DataSet();
            using (SqliteConnection connection = Open())
            {
                new SqliteDataAdapter(Command(connection, sql, values)).Fill(ds);
            }
            return ds;
        }

        /// <summary>
        /// The rows of a table whose fields equal the values, field by field.
        /// </summary>
        public static DataSet QueryByFields(string table, string[] fields, string[] values)
        {
            string where = " 1=1 ";
            for (int i = 0; i < fields.Length; i++)
            {
                where += " and " + fields[i] + "=@p" + i;
            }
            return Query("select * from " + table + " where" + where, values);
        }

        /// <summary>
        /// Runs the statements in one transaction; any failure rolls them all back. Returns the
        /// row id of the last inserted row.
        /// </summary>
        public static long ExecuteSqlTran(List<SqlTranObj> SQLDataList)
        {
            using (SqliteConnection connection = Open())
            using (SqliteTransaction tran = connection.BeginTransaction())
            {
                foreach (SqlTranObj obj in SQLDataList)
                {
                    Command(connection, obj.Sql, obj.Values).ExecuteNonQuery();
                }
                tran.Commit();
                return (long)Command(connection, "select last_insert_rowid()").ExecuteScalar();
            }
        }

        /// <summary>
        /// The insert of a record into a table: each column of the table takes the record's
        /// property of that name, when it has one; an integer key left at 0 is given by the table.
        /// </summary>
        public static SqlTranObj InsertSql(string table, object model)
        {
            List<string> names = new List<string>();
            List<object> values = new List<object>();
            foreach (DataRow col in Query("pragma table_info(" + table + ")").Tables[0].Rows)
            {
                PropertyInfo prop = model.GetType().GetProperty((string)col["name"]);
                object value = prop == null ? null : prop.GetValue(model, null);
                if (value == null || (Convert.ToInt32(col["pk"]) == 1 && value.Equals(0)))
                {
                    continue;
                }
                names.Add((string)col["name"]);
                values.Add(value);
            }
            string[] marks = new string[names.Count];
            for (int i = 0; i < marks.Length; i++)
            {
                marks[i] = "@p" + i;
            }
            return new SqlTranObj("insert into " + table + " (" + string.Join(",", names) + ") values (" + string.Join(",", marks) + ")", values.ToArray());
        }

        /// <summary>
        /// Inserts a record and returns its row id.
        /// </summary>
        public static long Insert(string table, object model)
        {
            return ExecuteSqlTran(new List<SqlTranObj> { InsertSql(table, model) });
        }
    }
}
