// Stand-in for the OleDb provider with the Jet 4.0 engine, which are Windows components and do not
// run here. It holds only the members that the DAL and a reader of its results call, and hands the
// work on to SQLite (Microsoft.Data.Sqlite), keeping what the DAL relies on from the host:
// Windows paths, positional parameters, the Jet SQL it uses and the value types that Jet returns.
// A database file that is not there yet is created from the schema script beside it (*.sql).
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace System.Data.OleDb
{
    public class OleDbConnection : IDisposable
    {
        internal readonly SqliteConnection Inner;
        private readonly string file;

        public OleDbConnection(string connectionString)
        {
            var builder = new DbConnectionStringBuilder { ConnectionString = connectionString };
            file = ((string)builder["Data Source"]).Replace('\\', '/');
            Inner = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file }.ToString());
        }

        public ConnectionState State
        {
            get { return Inner.State; }
        }

        public void Open()
        {
            string schema = File.Exists(file) ? null : File.ReadAllText(Path.ChangeExtension(file, ".sql"));
            Inner.Open();
            if (schema != null)
            {
                using (SqliteCommand cmd = Inner.CreateCommand())
                {
                    cmd.CommandText = schema;
                    cmd.ExecuteNonQuery();
                }
            }
        }

        public OleDbCommand CreateCommand()
        {
            return new OleDbCommand(null, this, null);
        }

        public OleDbTransaction BeginTransaction()
        {
            return new OleDbTransaction(Inner.BeginTransaction());
        }

        public void Close()
        {
            Inner.Close();
        }

        public void Dispose()
        {
            Inner.Dispose();
        }
    }

    public class OleDbTransaction
    {
        internal readonly SqliteTransaction Inner;

        internal OleDbTransaction(SqliteTransaction inner)
        {
            Inner = inner;
        }

        public void Commit()
        {
            Inner.Commit();
        }
    }

    public class OleDbParameter
    {
        /// <summary>
        /// The name is not used: as with OleDb, the i-th parameter fills the i-th placeholder.
        /// </summary>
        public OleDbParameter(string name, object value)
        {
            Value = value;
        }

        public object Value { get; set; }
    }

    public class OleDbParameterCollection : List<OleDbParameter>
    {
    }

    public class OleDbCommand : IDisposable
    {
        public OleDbCommand()
        {
        }

        public OleDbCommand(string cmdText, OleDbConnection connection, OleDbTransaction transaction)
        {
            CommandText = cmdText;
            Connection = connection;
            Transaction = transaction;
        }

        public string CommandText { get; set; }
        public OleDbConnection Connection { get; set; }
        public OleDbTransaction Transaction { get; set; }
        public OleDbParameterCollection Parameters { get; } = new OleDbParameterCollection();

        public int ExecuteNonQuery()
        {
            using (SqliteCommand cmd = ToSqlite())
            {
                return cmd.ExecuteNonQuery();
            }
        }

        public object ExecuteScalar()
        {
            OleDbDataReader reader = ExecuteReader();
            try
            {
                return reader.Read() ? reader[0] : null;
            }
            finally
            {
                reader.Close();
            }
        }

        public OleDbDataReader ExecuteReader(CommandBehavior behavior = CommandBehavior.Default)
        {
            return new OleDbDataReader(ToSqlite().ExecuteReader(behavior));
        }

        public void Dispose()
        {
        }

        // Turns the Jet SQL into SQLite's: "Select Top N ..." becomes "Select ... LIMIT N", and the
        // i-th @Name placeholder outside a quoted text becomes @p{i}, bound to the i-th parameter.
        private SqliteCommand ToSqlite()
        {
            string sql = Regex.Replace(CommandText, @"^\s*select\s+top\s+(\d+)\s+(.*)$", "Select $2 LIMIT $1",
                RegexOptions.IgnoreCase | RegexOptions.Singleline);
            int n = 0;
            SqliteCommand cmd = Connection.Inner.CreateCommand();
            cmd.Transaction = Transaction == null ? null : Transaction.Inner;
            cmd.CommandText = Regex.Replace(sql, @"'(?:[^']|'')*'|@\w+",
                m => m.Value[0] == '@' ? "@p" + n++ : m.Value);
            for (int i = 0; i < Parameters.Count; i++)
            {
                cmd.Parameters.AddWithValue("@p" + i, Parameters[i].Value);
            }
            return cmd;
        }
    }

    public class OleDbDataReader
    {
        private readonly SqliteDataReader inner;

        internal OleDbDataReader(SqliteDataReader inner)
        {
            this.inner = inner;
        }

        public int FieldCount
        {
            get { return inner.FieldCount; }
        }

        /// <summary>
        /// The value as Jet gives it: integers as Int32, Yes/No (BIT) columns as Boolean, Date/Time
        /// (DATETIME) columns as DateTime, NULL as DBNull.
        /// </summary>
        public object this[int i]
        {
            get
            {
                object value = inner.GetValue(i);
                string type = inner.GetDataTypeName(i).ToUpperInvariant();
                if (value is long && type == "BIT")
                {
                    return (long)value != 0;
                }
                if (value is long)
                {
                    return checked((int)(long)value);
                }
                if (value is string && type == "DATETIME")
                {
                    return DateTime.Parse((string)value, CultureInfo.InvariantCulture);
                }
                return value;
            }
        }

        public object this[string name]
        {
            get { return this[inner.GetOrdinal(name)]; }
        }

        internal string GetName(int i)
        {
            return inner.GetName(i);
        }

        public bool Read()
        {
            return inner.Read();
        }

        public void Close()
        {
            inner.Close();
        }
    }

    public class OleDbDataAdapter
    {
        private readonly OleDbCommand selectCommand;

        public OleDbDataAdapter(OleDbCommand selectCommand)
        {
            this.selectCommand = selectCommand;
        }

        public int Fill(DataSet dataSet)
        {
            OleDbDataReader reader = selectCommand.ExecuteReader();
            try
            {
                DataTable table = dataSet.Tables.Add("Table");
                for (int i = 0; i < reader.FieldCount; i++)
                {
                    table.Columns.Add(reader.GetName(i), typeof(object));
                }
                while (reader.Read())
                {
                    object[] values = new object[reader.FieldCount];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = reader[i];
                    }
                    table.Rows.Add(values);
                }
                return table.Rows.Count;
            }
            finally
            {
                reader.Close();
            }
        }
    }
}
