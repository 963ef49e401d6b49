/*
 * Central data access for the .mdb database file, opened through the Jet OLE DB provider. Each
 * Execute method opens its own connection from the shared connection string, binds the supplied
 * parameters, runs one command or a batch, and disposes the connection on return. ExecuteReader
 * and OpenCon are the exceptions: they hand an open reader or connection to the caller. The DAL
 * classes use ExecuteNonQuery and ExecuteDataTable for single statements and the two-array
 * ExecuteTransaction for batches, and GetMaxID builds on ExecuteScalar.
 */
using System;
using System.Data.OleDb;
using System.IO;
using System.Data;
using System.Collections.Generic;


namespace RentaDor.Random.DAL
{
    public class OleHelper
    {
        /// <summary>
        /// Path.GetFullPath resolves the relative path against the process's current directory when
        /// the class is first initialized, so the database must sit under Core\Data relative to
        /// that directory.
        /// </summary>
        static readonly string conStr = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source="
            + Path.GetFullPath("Core\\Data\\database.mdb");
        /// <summary>
        /// Turns a C# null into DBNull.Value, the value ADO.NET uses for a database NULL.
        /// FromDBValue does the reverse.
        /// </summary>
        public static object ToDBValue(object obj)
        {
            if (obj == null)
            {
                return DBNull.Value;
            }
            else
            {
                return obj;
            }
        }
        public static object FromDBValue(object obj)
        {
            if(obj==DBNull.Value){
                return null;
            }
            else
            {
                return obj;
            }
        }
        /// <summary>
        /// Returns one more than the column's maximum. On an empty table MAX yields DBNull and the
        /// result is 1; if the maximum is 41 the result is 42. The cast requires the column to come
        /// back as an int.
        /// </summary>
        public static int GetMaxID(string TableName, string FieldName)
        {
            object obj = OleHelper.ExecuteScalar("Select MAX(" + FieldName + ") From " + TableName);
            if (obj == DBNull.Value)
            {
                return 1;
            }
            else
            {
                return (int)obj + 1;
            }
        }

        //insert,update,delete
        public static int ExecuteNonQuery(string sql,
            params OleDbParameter[] parameters)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                using (OleDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    // When no parameters are passed, params supplies an empty array and nothing is
                    // added.
                    cmd.Parameters.AddRange(parameters);
                    // Returns the number of affected rows, which the DAL methods compare with 1.
                    return cmd.ExecuteNonQuery();
                }
            }
        }
        //select count
        public static object ExecuteScalar(string sql,
            params OleDbParameter[] parameters)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                using (OleDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(parameters);
                    // Returns the first column of the first row, or null when the query yields no
                    // rows.
                    return cmd.ExecuteScalar();
                }
            }
        }
        public static DataTable ExecuteDataTable(string sql,
            params OleDbParameter[] parameters)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                using (OleDbCommand cmd = con.CreateCommand())
                {
                    cmd.CommandText = sql;
                    cmd.Parameters.AddRange(parameters);
                    // Fill copies all rows into memory while the connection is open, so the
                    // returned table stays usable after the connection is disposed.
                    OleDbDataAdapter adapter = new OleDbDataAdapter(cmd);
                    DataSet set = new DataSet();
                    adapter.Fill(set);
                    return set.Tables[0];
                }
            }
        }

        //查询
        public static OleDbDataReader ExecuteReader(string sql,
            params OleDbParameter[] parameters)
        {
            // The connection is deliberately not disposed here: the returned reader needs it open,
            // and closing the reader closes the connection. On failure the connection is
            // closed, and only the message is rethrown.
            OleDbConnection con = new OleDbConnection(conStr);
            con.Open();
            OleDbCommand cmd = con.CreateCommand();
            try
            {
                cmd.CommandText = sql;
                // Unlike the other helpers, this one tolerates a null parameters array.
                if (parameters != null)
                {
                    cmd.Parameters.AddRange(parameters);
                }
                return cmd.ExecuteReader(CommandBehavior.CloseConnection);
            }
            catch (Exception e)
            {
                con.Close();
                throw new Exception(e.Message);
            }
        }
        //事务,适用于增:insert,删:Delete,改:Update
        public static void ExecuteTransaction(string[] sql)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                try
                {
                    con.Open();
                    // All statements run on this one connection inside the transaction. Commit is
                    // reached only after every statement succeeds, and an exception skips the
                    // commit and propagates unchanged.
                    OleDbTransaction tran = con.BeginTransaction();
                    using (OleDbCommand cmd = new OleDbCommand())
                    {
                        cmd.Connection = con;
                        cmd.Transaction = tran;
                        for (int i = 0; i < sql.Length; i++)
                        {
                            cmd.CommandText = sql[i];
                            cmd.ExecuteNonQuery();
                        }
                        tran.Commit();
                    }
                }
                catch (Exception)
                {
                    throw;
                }
            }
        }
        /// <summary>
        /// Pairs parameters[i] with sql[i] by index, so the outer array must be at least as long as
        /// sql. A null outer array or a null entry means that statement runs without parameters.
        /// Commit happens only after the loop completes.
        /// </summary>
        public static void ExecuteTransaction(string[] sql, OleDbParameter[][] parameters)
        {
            using (OleDbConnection con = new OleDbConnection(conStr))
            {
                con.Open();
                OleDbTransaction tran = con.BeginTransaction();
                for (int i = 0; i < sql.Length; i++)
                {
                    // A fresh command for each statement keeps one statement's parameters from
                    // carrying into the next.
                    using (OleDbCommand cmd = new OleDbCommand(sql[i], con, tran))
                    {
                        if (parameters != null && parameters[i] != null)
                        {
                            cmd.Parameters.AddRange(parameters[i]);
                        }
                        cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
            }
        }
        /// <summary>
        /// Returns an open connection that the caller owns and must close or dispose. A newly
        /// created connection starts closed, so the check opens it.
        /// </summary>
        public static OleDbConnection OpenCon()
        {
            OleDbConnection con = new OleDbConnection(conStr);
            if (con.State != ConnectionState.Open)
            {
                con.Open();
            }
            return con;
        }
        
    }
}
