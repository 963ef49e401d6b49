/*
 * Reads and writes the settings row of T_Config through OleHelper. Both updates target the row
 * whose ID is 1, and both readers map only the first row the query returns into a T_Config,
 * reading columns by position.
 */
using RentaDor.Random.MODEL;
using System;
using System.Collections.Generic;

namespace RentaDor.Random.DAL
{
    public class ConfigDAL
    {
        public bool Update(T_Config config)
        {
            // OLE DB binds parameters by position rather than by name, so these four parameters
            // must stay in the same order as the placeholders in the SQL.
            int rows = OleHelper.ExecuteNonQuery(
                "Update T_Config Set MaxNum=@MaxNum,RegKey=@RegKey,Company=@Company,ReportName=@ReportName Where ID=1",
                new System.Data.OleDb.OleDbParameter("@MaxNum",config.MaxNum),
                new System.Data.OleDb.OleDbParameter("@RegKey",config.RegKey),
                new System.Data.OleDb.OleDbParameter("@Company",config.Company),
                new System.Data.OleDb.OleDbParameter("@ReportName",config.ReportName));
            // True only when exactly one row changed. If no row has ID 1, the update affects zero
            // rows and this returns false.
            if (rows == 1)
            {
                return true;
            }
            else {
                return false;
            }

        }

        public bool Update(int count)
        {
            int rows = OleHelper.ExecuteNonQuery(
                "Update T_Config Set CurrentCount=@CurrentCount Where ID=1",
                new System.Data.OleDb.OleDbParameter("@CurrentCount", count));
            if (rows == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public T_Config GetOne()
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable("Select * From T_Config");
            // Throws if T_Config is empty. With several rows only the first returned row is used,
            // and the unordered query does not guarantee that row has ID 1.
            System.Data.DataRow row = table.Rows[0];
            T_Config retVal = new T_Config();
            retVal.Id = (int)row[0];
            retVal.MaxNum =(int)row[1];
            // DBNull text columns become empty strings, but the int columns at positions 0, 1 and
            // 5 are cast directly and throw on DBNull.
            retVal.RegKey =row[2] == DBNull.Value?"":(string)row[2];
            retVal.Company = row[3] == DBNull.Value ? "" : (string)row[3];
            retVal.ReportName =row[4] == DBNull.Value ? "" : (string)row[4];
            retVal.CurrentCount=(int)row[5];
            return retVal;
        }
        public List<T_Config> GetList()
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable("Select * From T_Config");
            System.Data.DataRow row = table.Rows[0];
            T_Config retVal = new T_Config();
            retVal.Id = (int)row[0];
            retVal.MaxNum = (int)row[1];
            retVal.RegKey = row[2] == DBNull.Value ? "" : (string)row[2];
            retVal.Company = row[3] == DBNull.Value ? "" : (string)row[3];
            retVal.ReportName = row[4] == DBNull.Value ? "" : (string)row[4];
            retVal.CurrentCount = (int)row[5];
            // The list holds exactly one element, built from the same first row GetOne reads.
            List<T_Config> list = new List<T_Config>();
            list.Add(retVal);
            return list;
        }
    }
}
