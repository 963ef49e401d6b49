/*
 * Exercises each DAL class and OleHelper against one shared database file whose rows persist from
 * test to test, so a test first clears every table it reads. The tests check that values land in
 * the right columns and read back with the expected types, and that rows are flagged and ordered
 * as expected. They also check that draw and ID numbers continue from the highest stored value and
 * that a failing batch leaves nothing behind. The remaining tests cover readers giving their file
 * handle back and errors carrying the provider's message.
 */
using RentaDor.Random.DAL;
using RentaDor.Random.MODEL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Xunit;

namespace RentaDor.Random.Tests
{
    // One class, so the tests run one at a time on the one database that OleHelper opens
    // (Core\Data\database.mdb under the test output folder). Each test clears the tables it uses.
    public class DalTests
    {
        /// <summary>
        /// xUnit builds a new instance for each test, so these DAL objects are never shared between
        /// tests.
        /// </summary>
        readonly ConfigDAL configDAL = new ConfigDAL();
        readonly HouseDAL houseDAL = new HouseDAL();
        readonly PersonDAL personDAL = new PersonDAL();
        readonly ResultDAL resultDAL = new ResultDAL();

        static T_Result Result(string cid, string name, int rndID)
        {
            // House is "H" plus the CID, which is why the P2 result is later expected to have
            // House "HP2".
            return new T_Result { CID = cid, RealName = name, Street = "S", House = "H" + cid, Area = "A", RndID = rndID, sex = "F" };
        }

        static int OpenDatabaseFiles()
        {
            // Counts this process's descriptors under /proc/self/fd that point at the database
            // file; FileInfo.LinkTarget is null for an entry that is not a link, hence the
            // empty-string fallback.
            return Array.FindAll(Directory.GetFiles("/proc/self/fd"), f => (new FileInfo(f).LinkTarget ?? "").EndsWith("database.mdb")).Length;
        }

        // With the parameters bound by position: each value lands in its own column.
        [Fact]
        public void Config_is_saved_and_read_back()
        {
            // The int overload of Update is expected to change only CurrentCount, leaving the
            // fields set here untouched.
            Assert.True(configDAL.Update(new T_Config { MaxNum = 50, RegKey = "R", Company = "C", ReportName = "N" }));
            Assert.True(configDAL.Update(7));
            T_Config config = configDAL.GetOne();
            // All six fields are compared at once, so a parameter bound in the wrong position
            // shows up as a value sitting in the wrong slot.
            Assert.Equal(new object[] { 1, 50, "R", "C", "N", 7 },
                new object[] { config.Id, config.MaxNum, config.RegKey, config.Company, config.ReportName, config.CurrentCount });
            List<T_Config> list = configDAL.GetList();
            Assert.Single(list);
            Assert.Equal(7, list[0].CurrentCount);
        }

        [Fact]
        public void Config_null_text_reads_as_empty_string()
        {
            // ToDBValue(null) is written straight into Company, so GetOne must then read that
            // empty column as "".
            OleHelper.ExecuteNonQuery("Update T_Config Set Company=@Company Where ID=1",
                new OleDbParameter("@Company", OleHelper.ToDBValue(null)));
            Assert.Equal("", configDAL.GetOne().Company);
        }

        [Fact]
        public void Houses_are_added_listed_and_removed()
        {
            houseDAL.Delete();
            Assert.True(houseDAL.Insert(new T_House { House = "1-101", Area = "A", sex = "F" }));
            Assert.True(houseDAL.Insert(new T_House { House = "1-102", Area = "B", sex = "M" }));
            T_House house = houseDAL.GetOne("1-102");
            // Flag and AddTime are not set on insert, so a new unit is expected to come back
            // undrawn and stamped within a minute of now; Duration() makes the check work in
            // either direction.
            Assert.Equal(new object[] { "1-102", "B", false, "M" }, new object[] { house.House, house.Area, house.Flag, house.sex });
            Assert.True((DateTime.Now - house.AddTime).Duration() < TimeSpan.FromMinutes(1));
            List<T_House> list = houseDAL.GetList();
            // Ids 1 and 2 are expected even though earlier tests added rows, so numbering must
            // restart once the table is emptied.
            Assert.Equal(new[] { 1, 2 }, list.ConvertAll(h => h.Id));
            // Delete(key) and Delete() are expected to return the number of rows removed.
            Assert.Equal(1, houseDAL.Delete("1-101"));
            Assert.Equal("1-102", Assert.Single(houseDAL.GetList()).House);
            Assert.Equal(1, houseDAL.Delete());
            Assert.Empty(houseDAL.GetList());
        }

        [Fact]
        public void Houses_are_marked_drawn()
        {
            houseDAL.Delete();
            foreach (string name in new[] { "1", "2", "3" })
            {
                houseDAL.Insert(new T_House { House = name, Area = "A", sex = "F" });
            }
            Assert.True(houseDAL.Update("1"));
            // Only House is set on these items, so marking must need no other field.
            houseDAL.Transaction(new List<T_House> { new T_House { House = "2" }, new T_House { House = "3" } });
            // One unit was flagged by Update and two by Transaction, so all three must now be
            // drawn.
            Assert.All(houseDAL.GetList(), h => Assert.True(h.Flag));
        }

        [Fact]
        public void Persons_are_added_listed_and_removed()
        {
            personDAL.Delete();
            Assert.True(personDAL.Insert(new T_Person { CID = "P1", RealName = "Wang", Street = "East" }));
            Assert.True(personDAL.Insert(new T_Person { CID = "P2", RealName = "Li", Street = "West" }));
            T_Person person = personDAL.GetOne("P2");
            Assert.Equal(new object[] { "P2", "Li", "West", false }, new object[] { person.CID, person.RealName, person.Street, person.Flag });
            Assert.True((DateTime.Now - person.AddTime).Duration() < TimeSpan.FromMinutes(1));
            Assert.Equal(new[] { 1, 2 }, personDAL.GetList().ConvertAll(p => p.Id));
            Assert.Equal(1, personDAL.Delete("P1"));
            Assert.Equal("P2", Assert.Single(personDAL.GetList()).CID);
            Assert.Equal(1, personDAL.Delete());
            Assert.Empty(personDAL.GetList());
        }

        [Fact]
        public void Persons_are_marked_drawn()
        {
            personDAL.Delete();
            foreach (string cid in new[] { "P1", "P2", "P3" })
            {
                personDAL.Insert(new T_Person { CID = cid, RealName = "N", Street = "S" });
            }
            Assert.True(personDAL.Update("P1"));
            personDAL.Transaction(new List<T_Person> { new T_Person { CID = "P2" }, new T_Person { CID = "P3" } });
            Assert.All(personDAL.GetList(), p => Assert.True(p.Flag));
        }

        [Fact]
        public void Marking_an_unknown_key_gives_false()
        {
            houseDAL.Delete();
            personDAL.Delete();
            // Update is expected to report false when no row matches the key.
            Assert.False(houseDAL.Update("none"));
            Assert.False(personDAL.Update("none"));
        }

        [Fact]
        public void Results_are_recorded_and_numbered()
        {
            resultDAL.Delete();
            // On an empty table the next draw number is 1; after draws 1, 2 and 2 it is 3.
            Assert.Equal(1, resultDAL.GetMaxRndID());
            Assert.True(resultDAL.Insert(Result("P1", "Wang", 1)));
            resultDAL.Transaction(new List<T_Result> { Result("P2", "Li", 2), Result("P3", "Zhao", 2) });
            Assert.Equal(3, resultDAL.GetList().Count);
            Assert.Equal(3, resultDAL.GetMaxRndID());
        }

        [Fact]
        public void Results_are_read_and_cleared()
        {
            resultDAL.Delete();
            // The draw numbers are inserted out of order (1, 3, 2) so the reads below can show
            // that ordering comes from RndID, not from insertion.
            resultDAL.Transaction(new List<T_Result> { Result("P1", "Zhao", 1), Result("P2", "Li", 3), Result("P3", "Wang", 2) });
            T_Result one = resultDAL.GetOne("P2");
            Assert.Equal(new object[] { "Li", "S", "HP2", "A", 3, "F" }, new object[] { one.RealName, one.Street, one.House, one.Area, one.RndID, one.sex });
            Assert.True((DateTime.Now - one.AddTime).Duration() < TimeSpan.FromMinutes(1));
            // Li (3), Wang (2), Zhao (1): highest draw number first.
            Assert.Equal(new[] { "Li", "Wang", "Zhao" }, resultDAL.GetList().ConvertAll(r => r.RealName));
            Assert.Equal(new[] { 3, 2 }, resultDAL.GetList(2).ConvertAll(r => r.RndID));
            Assert.Equal(3, resultDAL.Delete());
            Assert.Empty(resultDAL.GetList());
        }

        [Fact]
        public void GetOne_of_an_unknown_key_throws()
        {
            houseDAL.Delete();
            personDAL.Delete();
            resultDAL.Delete();
            // GetOne is expected to throw rather than return null when no row matches.
            Assert.ThrowsAny<Exception>(() => houseDAL.GetOne("none"));
            Assert.ThrowsAny<Exception>(() => personDAL.GetOne("none"));
            Assert.ThrowsAny<Exception>(() => resultDAL.GetOne("none"));
        }

        [Fact]
        public void Callers_own_sql_runs()
        {
            personDAL.Delete();
            // The stub binds parameters by position, rewriting @CID, @RealName and @Street to @p0,
            // @p1 and @p2, so the values must follow placeholder order.
            Assert.Equal(1, OleHelper.ExecuteNonQuery("Insert Into T_Person(CID,RealName,Street) Values(@CID,@RealName,@Street)",
                new OleDbParameter("@CID", "P1"), new OleDbParameter("@RealName", "Wang"), new OleDbParameter("@Street", "East")));
            OleHelper.ExecuteTransaction(new[] { "Insert Into T_Person(CID,RealName,Street) Values('P2','Li','West')" });
            // Each statement gets its own parameter array, null where it has none; a Delete that
            // matches no row still lets the batch commit.
            OleHelper.ExecuteTransaction(new[] { "Update T_Person Set Street=@Street Where CID=@CID", "Delete From T_Person Where CID='none'" },
                new[] { new[] { new OleDbParameter("@Street", "North"), new OleDbParameter("@CID", "P2") }, null });
            // SQLite returns the count as a long, which the reader turns into Int32, so it equals
            // the int 2.
            Assert.Equal(2, OleHelper.ExecuteScalar("Select Count(*) From T_Person"));
            DataTable table = OleHelper.ExecuteDataTable("Select CID, Street From T_Person Where CID=@CID", new OleDbParameter("@CID", "P2"));
            Assert.Equal("North", table.Rows[0]["Street"]);
            OleDbDataReader reader = OleHelper.ExecuteReader("Select CID, Flag, AddTime From T_Person order by CID");
            Assert.Equal(3, reader.FieldCount);
            Assert.True(reader.Read());
            // Flag is a BIT column, so the reader gives Boolean false rather than 0.
            Assert.Equal(new object[] { "P1", false }, new object[] { reader[0], reader["Flag"] });
            // AddTime is DATETIME text, which the reader parses to DateTime.
            Assert.IsType<DateTime>(reader[2]);
            reader.Close();
            // Closing a reader closes its connection: a second reader reuses it, opening no new file handle.
            int open = OpenDatabaseFiles();
            // Two readers opened and closed one after another; if either kept its handle the count
            // would rise.
            OleHelper.ExecuteReader("Select CID From T_Person").Close();
            OleHelper.ExecuteReader("Select CID From T_Person").Close();
            Assert.Equal(open, OpenDatabaseFiles());
            // T_Config holds only ID 1, so the expected 2 means GetMaxID gives the highest ID plus
            // one.
            Assert.Equal(2, OleHelper.GetMaxID("T_Config", "ID"));
            using (OleDbConnection con = OleHelper.OpenCon())
            {
                Assert.Equal(ConnectionState.Open, con.State);
            }
            // MAX over no rows yields a NULL that the reader returns as DBNull, which FromDBValue
            // is expected to map to null.
            Assert.Null(OleHelper.FromDBValue(OleHelper.ExecuteScalar("Select MAX(ID) From T_Config Where 1=0")));
            Assert.Equal("x", OleHelper.FromDBValue(OleHelper.ToDBValue("x")));
        }

        [Fact]
        public void A_failing_batch_applies_nothing()
        {
            personDAL.Delete();
            // The second statement names a missing table, so the insert before it must be rolled
            // back.
            Assert.ThrowsAny<Exception>(() => OleHelper.ExecuteTransaction(new[] {
                "Insert Into T_Person(CID,RealName,Street) Values('P1','Wang','East')", "Insert Into T_None Values(1)" }));
            // Here the batch is expected to fail at the Update that binds a null Flag, after its
            // Insert has run.
            Assert.ThrowsAny<Exception>(() => OleHelper.ExecuteTransaction(
                new[] { "Insert Into T_Person(CID,RealName,Street) Values(@CID,'Li','West')", "Update T_Person Set Flag=@Flag" },
                new[] { new[] { new OleDbParameter("@CID", "P2") }, new[] { new OleDbParameter("@Flag", null) } }));
            // Neither failed batch may leave its insert in the table.
            Assert.Empty(personDAL.GetList());
        }

        [Fact]
        public void ExecuteReader_on_failing_sql_throws_the_providers_message()
        {
            // Throws<Exception> demands exactly Exception, not a subtype, and the message must
            // still carry the provider's text naming the missing table.
            Exception e = Assert.Throws<Exception>(() => OleHelper.ExecuteReader("Select * From T_None"));
            Assert.Contains("T_None", e.Message);
        }
    }
}
