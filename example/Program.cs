/*
 * Runs one complete draw on a freshly reset database. It empties the applicant and unit tables and
 * adds two of each. It pairs them by position, then marks both lists drawn and raises the running
 * total in the config row, in that order. Last, it prints the total and the latest stored results.
 */
using RentaDor.Random.DAL;
using RentaDor.Random.MODEL;
using System;
using System.Collections.Generic;

namespace RentaDor.Random.Example
{
    // The calling program's part of one draw: it loads the lists, pairs applicants with units in
    // list order, and records the draw through the DAL.
    class Program
    {
        static void Main()
        {
            PersonDAL personDAL = new PersonDAL();
            HouseDAL houseDAL = new HouseDAL();
            ResultDAL resultDAL = new ResultDAL();
            ConfigDAL configDAL = new ConfigDAL();

            personDAL.Delete();
            houseDAL.Delete();
            personDAL.Insert(new T_Person { CID = "C001", RealName = "Wang Fang", Street = "East Street" });
            personDAL.Insert(new T_Person { CID = "C002", RealName = "Li Na", Street = "West Street" });
            houseDAL.Insert(new T_House { House = "1-101", Area = "A", sex = "F" });
            houseDAL.Insert(new T_House { House = "1-102", Area = "A", sex = "F" });

            T_Config config = configDAL.GetOne();
            // The tests expect this to be one more than the highest stored draw number, or 1 when
            // no result exists, so every pair made below shares one new number.
            int rndID = resultDAL.GetMaxRndID();
            List<T_Person> persons = personDAL.GetList();
            List<T_House> houses = houseDAL.GetList();
            List<T_Result> results = new List<T_Result>();
            // Stops at the shorter list, so surplus applicants or units get no pair; here 2 and 2
            // give two results.
            for (int i = 0; i < persons.Count && i < houses.Count; i++)
            {
                results.Add(new T_Result
                {
                    CID = persons[i].CID, RealName = persons[i].RealName, Street = persons[i].Street,
                    House = houses[i].House, Area = houses[i].Area, RndID = rndID, sex = houses[i].sex
                });
            }
            resultDAL.Transaction(results);
            personDAL.Transaction(persons);
            houseDAL.Transaction(houses);
            // The total grows by the pairs made in this run, e.g. a stored 5 plus 2 results
            // becomes 7.
            configDAL.Update(config.CurrentCount + results.Count);

            Console.WriteLine("Draw " + rndID + ", drawn so far: " + configDAL.GetOne().CurrentCount);
            // The tests expect a limited GetList to return the highest draw numbers first, so this
            // prints up to ten of the newest results.
            foreach (T_Result result in resultDAL.GetList(10))
            {
                Console.WriteLine(result.RndID + "  " + result.CID + "  " + result.RealName + "  " + result.House + "  " + result.AddTime);
            }
        }
    }
}
