/*
 * Persists T_Person rows keyed by CID through OleHelper. Insert adds a person with Flag false, and
 * Update and Transaction set Flag true for one or many CIDs. The readers map columns by position
 * in the order CID, RealName, Street, Flag, AddTime. Transaction commits only after every update
 * in the batch has run, and GetList numbers people by their position in the result instead of
 * reading an ID column.
 */
using RentaDor.Random.MODEL;
using System;
using System.Collections.Generic;

namespace RentaDor.Random.DAL
{
    public class PersonDAL
    {
        public bool Update(string cid)
        {
            // True only when exactly one row has this CID. Zero matches return false, and so do
            // duplicate CIDs, which are still updated.
            int rows = OleHelper.ExecuteNonQuery(
                "Update T_Person Set Flag=true Where CID=@CID",
                new System.Data.OleDb.OleDbParameter("@CID", cid));
            if (rows == 1)
            {
                return true;
            }
            else 
            {
                return false;
            }
        }

        public bool Insert(T_Person person)
        {
            // The parameters must follow the placeholder order because OLE DB binds by position.
            // Flag starts false, and AddTime is not written here.
            int rows = OleHelper.ExecuteNonQuery(
                "Insert Into T_Person(CID,RealName,Street,Flag) Values(@CID,@RealName,@Street,@Flag)",
                new System.Data.OleDb.OleDbParameter("@CID", person.CID),
                new System.Data.OleDb.OleDbParameter("@RealName", person.RealName),
                new System.Data.OleDb.OleDbParameter("@Street", person.Street),
                new System.Data.OleDb.OleDbParameter("@Flag",false));
            if (rows == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }


        public void Transaction(List<T_Person> list)
        {
            string[] sqlArray = new string[list.Count];
            System.Data.OleDb.OleDbParameter[][] paramArray = new System.Data.OleDb.OleDbParameter[list.Count][];
            for (int i = 0; i < list.Count; i++)
            {
                sqlArray[i] = "Update T_Person Set Flag=true Where CID=@CID";
                // A null CID is sent as an empty string rather than a null value. Each statement
                // keeps its own parameter array, because ExecuteTransaction pairs arrays and
                // statements by index.
                paramArray[i] = new System.Data.OleDb.OleDbParameter[] {
                    new System.Data.OleDb.OleDbParameter("@CID", list[i].CID ?? "") };
            }
            // An empty list produces an empty transaction that still commits.
            OleHelper.ExecuteTransaction(sqlArray, paramArray);
        }


        public T_Person GetOne(string cid)
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable(
                "Select* From T_Person Where CID=@CID",
                new System.Data.OleDb.OleDbParameter("@CID", cid));
            // Throws when no person has this CID. With duplicates, only the first returned row is
            // read.
            System.Data.DataRow row = table.Rows[0];
            T_Person retVal = new T_Person();
            // These casts throw on DBNull, so every one of these five columns must hold a value.
            retVal.CID = (string)row[0];
            retVal.RealName = (string)row[1];
            retVal.Street = (string)row[2];
            retVal.Flag = (bool)row[3];
            retVal.AddTime = (DateTime)row[4];
            return retVal;
        }


        public List<T_Person> GetList()
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable("Select * From T_Person");
            List<T_Person> list = new List<T_Person>();
            int count = 1;
            foreach (System.Data.DataRow row in table.Rows)
            {
                T_Person retVal = new T_Person();
                // Id is the 1-based position in this unordered result, not stored data, so a given
                // person's Id can differ between calls after rows are deleted.
                retVal.Id = count;
                retVal.CID = (string)row[0];
                retVal.RealName = (string)row[1];
                retVal.Street = (string)row[2];
                retVal.Flag = (bool)row[3];
                retVal.AddTime = (DateTime)row[4];
                list.Add(retVal);
                count++;
            }
            return list;
        }

        public int Delete()
        {
            // Removes all people and returns how many rows were deleted.
            return OleHelper.ExecuteNonQuery("Delete From T_Person");
        }

        public int Delete(string cid)
        {
            return OleHelper.ExecuteNonQuery("Delete From T_Person Where CID=@CID",
                new System.Data.OleDb.OleDbParameter("@CID", cid));
        }
    }
}
