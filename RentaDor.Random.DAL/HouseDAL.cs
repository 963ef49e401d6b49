/*
 * Maps between T_House rows and T_House objects through OleHelper. Insert stores a house with Flag
 * false, while Update and Transaction set Flag true by House value for one or many houses. The
 * readers convert columns by position in the order House, Area, Flag, AddTime, sex, so the table's
 * column order must match the casts. Transaction commits only after every update in the batch has
 * run.
 */
using RentaDor.Random.MODEL;
using System;
using System.Collections.Generic;

namespace RentaDor.Random.DAL
{
    public class HouseDAL
    {
        public bool Update(string house)
        {
            int rows = OleHelper.ExecuteNonQuery(
                "Update T_House Set Flag=true Where House=@House",
                new System.Data.OleDb.OleDbParameter("@House", house));
            // Returns false both when no house matches and when several rows share the House
            // value, although in the second case those rows were still updated.
            if (rows == 1)
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        public bool Insert(T_House house)
        {
            // The parameter order must follow the placeholder order because OLE DB binds by
            // position. Flag starts false, and AddTime is not written here.
            int rows = OleHelper.ExecuteNonQuery(
                "Insert Into T_House(House,Area,Flag,sex) Values(@House,@Area,@Flag,@sex)",
                new System.Data.OleDb.OleDbParameter("@House", house.House),
                new System.Data.OleDb.OleDbParameter("@Area", house.Area),
                new System.Data.OleDb.OleDbParameter("@Flag",false),
                new System.Data.OleDb.OleDbParameter("@sex", house.sex));
            if(rows==1){
                return true;
            }else{
                return false;
            }
        }

        public void Transaction(List<T_House> list)
        {
            string[] sqlArray = new string[list.Count];
            System.Data.OleDb.OleDbParameter[][] paramArray = new System.Data.OleDb.OleDbParameter[list.Count][];
            for (int i = 0; i < list.Count; i++)
            {
                sqlArray[i] = "Update T_House Set Flag=true Where House=@House";
                // Each statement gets its own parameter array, and ExecuteTransaction pairs the
                // arrays with the statements by index. A null House is sent as an empty string
                // rather than a null value.
                paramArray[i] = new System.Data.OleDb.OleDbParameter[] {
                    new System.Data.OleDb.OleDbParameter("@House", list[i].House ?? "") };
            }
            // With an empty list both arrays are empty, so the transaction opens and commits
            // without running any statement.
            OleHelper.ExecuteTransaction(sqlArray, paramArray);
        }
        public T_House GetOne(string house)
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable(
                "Select * From T_House Where House=@House",
                new System.Data.OleDb.OleDbParameter("@House", house));
            // Throws when no row matches the House value. With duplicates, only the first returned
            // row is read.
            System.Data.DataRow row = table.Rows[0];
            T_House retVal = new T_House();
            retVal.House = (string)row[0];
            retVal.Area=(string)row[1];
            retVal.Flag=(bool)row[2];
            retVal.AddTime=(DateTime)row[3];
            retVal.sex=(string)row[4];
            return retVal;
        }

        public List<T_House> GetList()
        {
            System.Data.DataTable table = OleHelper.ExecuteDataTable("Select * From T_House");
            List<T_House> list = new List<T_House>();
            int count=1;
            foreach(System.Data.DataRow row in table.Rows){
                T_House retVal = new T_House();
                // Id is not read from the table. It is the row's 1-based position in this query
                // result, so the first row gets 1, the second gets 2, and so on.
                retVal.Id = count;
                retVal.House = (string)row[0];
                retVal.Area = (string)row[1];
                retVal.Flag = (bool)row[2];
                retVal.AddTime = (DateTime)row[3];
                retVal.sex = (string)row[4];
                list.Add(retVal);
                count++;
            }
            return list;
        }

        public int Delete()
        {
            // Removes every row in T_House and returns how many rows were deleted.
            return OleHelper.ExecuteNonQuery("Delete From T_House");
        }
        public int Delete(string house)
        {
            return OleHelper.ExecuteNonQuery("Delete From T_House Where House=@House",
                new System.Data.OleDb.OleDbParameter("@House", house));
        }
    }
}
