/*
 * Records and reads T_Result rows, each holding a CID, RealName, Street, House, Area, sex and an
 * RndID number. Insert writes one result, and Transaction writes a batch inside one transaction.
 * The readers map columns by position (CID, RealName, Street, House, Area, AddTime, RndID, sex),
 * which differs from the column order in the insert. GetList returns all results by RealName,
 * GetList(topN) returns the highest RndID values first, and GetMaxRndID gives the next RndID
 * through OleHelper.GetMaxID.
 */
using RentaDor.Random.MODEL;
using System;
using System.Collections.Generic;

namespace RentaDor.Random.DAL
{
    public class ResultDAL
    {

        public bool Insert(T_Result result)
        {
            // The seven parameters must follow the placeholder order, since OLE DB ignores their
            // names. AddTime is not written here.
            int rows = OleHelper.ExecuteNonQuery(
                "Insert Into T_Result(CID,RealName,Street,House,Area,RndID,sex) Values(@CID,@RealName,@Street,@House,@Area,@RndID,@sex)",
                new System.Data.OleDb.OleDbParameter("@CID", result.CID),
                new System.Data.OleDb.OleDbParameter("@RealName", result.RealName),
                new System.Data.OleDb.OleDbParameter("@Street", result.Street),
                new System.Data.OleDb.OleDbParameter("@House", result.House),
                new System.Data.OleDb.OleDbParameter("@Area", result.Area),
                new System.Data.OleDb.OleDbParameter("@RndID", result.RndID),
                new System.Data.OleDb.OleDbParameter("@sex", result.sex)
                );
            // True only when the insert added exactly one row.
            if (rows == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        public void Transaction(List<T_Result> list)
        {
            string[] sqlArray = new string[list.Count];
            System.Data.OleDb.OleDbParameter[][] paramArray = new System.Data.OleDb.OleDbParameter[list.Count][];
            for (int i = 0; i < list.Count; i++)
            {
                sqlArray[i] = "Insert Into T_Result(CID,RealName,Street,House,Area,RndID,sex) Values(@CID,@RealName,@Street,@House,@Area,@RndID,@sex)";
                // Null text fields are sent as empty strings, while RndID is an int and is passed
                // as it is. Each row's array sits at index i to match sqlArray[i].
                paramArray[i] = new System.Data.OleDb.OleDbParameter[] {
                    new System.Data.OleDb.OleDbParameter("@CID", list[i].CID ?? ""),
                    new System.Data.OleDb.OleDbParameter("@RealName", list[i].RealName ?? ""),
                    new System.Data.OleDb.OleDbParameter("@Street", list[i].Street ?? ""),
                    new System.Data.OleDb.OleDbParameter("@House", list[i].House ?? ""),
                    new System.Data.OleDb.OleDbParameter("@Area", list[i].Area ?? ""),
                    new System.Data.OleDb.OleDbParameter("@RndID", list[i].RndID),
                    new System.Data.OleDb.OleDbParameter("@sex", list[i].sex ?? "") };
            }
            // If any insert throws, Commit is never reached, so the batch is not committed.
            OleHelper.ExecuteTransaction(sqlArray, paramArray);
        }


        public T_Result GetOne(string cid)
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable(
                "Select * From T_Result Where CID=@CID",
                new System.Data.OleDb.OleDbParameter("@CID", cid));
            // Throws when no result has this CID. If the CID appears in several results, only the
            // first returned row is read.
            System.Data.DataRow row = table.Rows[0];
            T_Result retVal = new T_Result();
            retVal.CID = (string)row[0];
            retVal.RealName = (string)row[1];
            retVal.Street = (string)row[2];
            retVal.House = (string)row[3];
            retVal.Area = (string)row[4];
            // AddTime is at position 5, between Area and RndID, so these indexes follow the
            // table's column order rather than the insert statement's.
            retVal.AddTime = (DateTime)row[5];
            retVal.RndID = (int)row[6];
            retVal.sex = (string)row[7];
            return retVal;
        }


        public List<T_Result> GetList()
        {
            // The condition where 1=1 filters nothing. Rows come back sorted by RealName
            // ascending, and Id becomes the 1-based rank in that order, so the alphabetically
            // first name gets 1.
            System.Data.DataTable table = OleHelper.ExecuteDataTable("Select * From T_Result where 1=1 order by RealName asc");
            List<T_Result> list = new List<T_Result>();
            int count = 1;
            foreach (System.Data.DataRow row in table.Rows)
            {
                T_Result retVal = new T_Result();
                retVal.Id = count;
                retVal.CID = (string)row[0];
                retVal.RealName = (string)row[1];
                retVal.Street = (string)row[2];
                retVal.House = (string)row[3];
                retVal.Area = (string)row[4];
                retVal.AddTime = (DateTime)row[5];
                retVal.RndID = (int)row[6];
                retVal.sex = (string)row[7];
                list.Add(retVal);
                count++;
            }
            return list;
        }
        public List<T_Result> GetList(int topN)
        {
            // topN is formatted into the SQL text, so topN 10 gives Select Top 10 ... order by
            // RndID desc. Jet's Top can return more than 10 rows when RndID values tie at the
            // cutoff. Id 1 goes to the highest RndID.
            System.Data.DataTable table = OleHelper.ExecuteDataTable("Select Top "+topN.ToString()+" * From T_Result where 1=1 order by RndID desc");
            List<T_Result> list = new List<T_Result>();
            int count = 1;
            foreach (System.Data.DataRow row in table.Rows)
            {
                T_Result retVal = new T_Result();
                retVal.Id = count;
                retVal.CID = (string)row[0];
                retVal.RealName = (string)row[1];
                retVal.Street = (string)row[2];
                retVal.House = (string)row[3];
                retVal.Area = (string)row[4];
                retVal.AddTime = (DateTime)row[5];
                retVal.RndID = (int)row[6];
                retVal.sex = (string)row[7];
                list.Add(retVal);
                count++;
            }
            return list;
        }
        public int Delete()
        {
            // Clears every result row and returns how many were removed.
            return OleHelper.ExecuteNonQuery("Delete From T_Result");
        }
        public int GetMaxRndID()
        {
            // Returns 1 when T_Result is empty; otherwise the largest RndID plus 1, for example 8
            // when the largest is 7.
            return OleHelper.GetMaxID("T_Result", "RndID");
        }
    }
}
