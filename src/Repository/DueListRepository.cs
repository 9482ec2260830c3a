/*
 * Keeps loan records in one SQLite table inside the file whose path the constructor receives. Each
 * method opens its own connection, runs one operation and disposes the connection before
 * returning, so nothing stays open between calls. CreateDatabase must run first, since the rest
 * assume the DueList table exists. A SQLiteException is logged and becomes false for writes or
 * null for reads, and MobileNo is the handle for update and delete.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Linq.Expressions;
using LICAgentOrganizer.Core.Model;

namespace LICAgentOrganizer.Core.Repository
{
    public class DueListRepository
    {
        /// <summary>
        /// Set only by the constructor; every connection below opens this same file.
        /// </summary>
        private string DBPath = "";

        public DueListRepository(string Filepath)
        {
            this.DBPath = Filepath;            
        }

        /// <summary>
        /// Creates the DueList table if it is absent; returns false only when SQLite raises an
        /// error.
        /// </summary>
        public bool CreateDatabase()
        {
            try
            {              
                 using (var conn = new SQLiteConnection(DBPath, true))
                {
                    conn.CreateTable<DueList>();
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }

        public bool InsertIntoDueTable(DueList dueList)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {
                    // Adds a new row each time, even when a row with the same MobileNo already
                    // exists.
                    conn.Insert(dueList);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }


        public bool UpdateDueTable(DueList dueList)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                   
                    // Changes every row whose MobileNo matches exactly, and still returns true
                    // when none matches; MobileNo itself is not updated.
                    conn.Query<PolicyProperties>("UPDATE DueList SET AmountLended=?,AmountLendedTo=?,Purpose=? WHERE MobileNo=?", dueList.AmountLended, dueList.AmountLendedTo,
                        dueList.Purpose, dueList.MobileNo);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }

        public bool DeleteDue(string MobileNo)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // Removes all rows with this exact number, returning true even if nothing was
                    // deleted.
                    conn.Query<PolicyProperties>("DELETE From DueList WHERE MobileNo=?",MobileNo);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }

        public List<DueList> GetAllDues()
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // Sorted by borrower name; a null result means a SQLite error, whereas no rows
                    // gives an empty list.
                    return conn.Query<DueList>("Select * from DueList order by AmountLendedTo").ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }

        public List<DueList> GetDuesByPerson(string PersonName)
        {
            try
            {               
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // A trailing % turns the input into a prefix: "Ra" becomes "Ra%", and null
                    // becomes "%", which matches every non-null value.
                    string pattern = (PersonName ?? "") + "%";
                    // The same pattern tests name and number, so input "98" also returns borrowers
                    // whose mobile number starts with 98; SQLite's default LIKE ignores ASCII
                    // case.
                    return conn.Query<DueList>("Select * from DueList where AmountLendedTo like ? or MobileNo like ? order by AmountLendedTo", pattern, pattern).ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }

        public List<DueList> GetDuesByMobileNo(string MobileNo)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                   
                    // Prefix match only: "98" finds numbers starting with 98, not numbers that
                    // merely contain it.
                    return conn.Query<DueList>("Select * from DueList where MobileNo like ? order by AmountLendedTo", (MobileNo ?? "") + "%").ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }
    }
}
