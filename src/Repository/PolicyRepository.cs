/*
 * Stores policy records in a SQLite table in the file given to the constructor, opening a fresh
 * connection per call and disposing it before returning. CreateDatabase must run first so the
 * PolicyProperties table exists. PolicyNo is the handle for update and delete, while searches
 * match policy number, holder or mobile by prefix and premium month by substring, all ordered by
 * holder name. A SQLiteException is logged and becomes false for writes or null for reads.
 */
using System.Collections.Generic;
using System.Linq;
using SQLite;
using System.Linq.Expressions;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Service;

namespace LICAgentOrganizer.Core.Repository
{
    public class PolicyRepository
    {
        private string DBPath = "";

        public PolicyRepository(string Filepath)
        {
            this.DBPath = Filepath;            
        }

        public bool CreateDatabase()
        {
            try
            {               
                // The true flag tells sqlite-net to store DateTime columns such as DOB as ticks;
                // every connection here passes the same flag, so dates are written and read in one
                // format.
                using (var conn = new SQLiteConnection(DBPath, true))
                {
                    // Creates the PolicyProperties table if it is absent, with one column per
                    // public property.
                    conn.CreateTable<PolicyProperties>();
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }

        public bool InsertIntoPolicyTable(PolicyProperties policy)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {
                    // No primary key is declared, so inserting an existing PolicyNo adds a second
                    // row rather than failing.
                    conn.Insert(policy);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }


        public bool UpdatePolicyTable(PolicyProperties policy)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                   
                    // Overwrites every other column of each row whose PolicyNo matches exactly;
                    // the policy number itself cannot be changed here, and true is returned even
                    // when no row matches.
                    conn.Query<PolicyProperties>("UPDATE PolicyProperties SET PolicyHolder=?,Nominee=?,PolicySumAssured=?,Address=?,TableAndTerm=?,ModeOfPayment=?,DOB=?,MobileNo=?,GuardianName=?,PremiumAmount=?,DateOfCommencement=?,PremiumMonth=? WHERE PolicyNo=?", policy.PolicyHolder, policy.Nominee,
                        policy.PolicySumAssured, policy.Address, policy.TableAndTerm, policy.ModeOfPayment, policy.DOB, policy.MobileNo,policy.GuardianName,policy.PremiumAmount,policy.DateOfCommencement,policy.PremiumMonth, policy.PolicyNo);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }

        public bool DeletePolicy(string PolicyNo)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // Deletes all rows with this exact PolicyNo, unlike the searches below, which
                    // match prefixes.
                    conn.Query<PolicyProperties>("DELETE From PolicyProperties WHERE PolicyNo=?",PolicyNo);
                    return true;
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return false;
            }
        }

        public List<PolicyProperties> GetAllPolicies()
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // Null signals a SQLite error; an empty table yields an empty list.
                    return conn.Query<PolicyProperties>("Select * from PolicyProperties order by PolicyHolder").ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }

        public List<PolicyProperties> GetPolicyByNo(string PolicyNo)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                   
                    // Prefix search: "12" becomes "12%" and finds every policy number starting
                    // with 12, so several rows may come back; null matches all non-null numbers.
                    return conn.Query<PolicyProperties>("Select * from PolicyProperties where PolicyNo like ? order by PolicyHolder", (PolicyNo ?? "") + "%").ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }

        public List<PolicyProperties> GetPolicyByHolder(string PolicyHolder)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // Prefix match on holder name, case-insensitive for ASCII letters under
                    // SQLite's default LIKE.
                    return conn.Query<PolicyProperties>("Select * from PolicyProperties where PolicyHolder like ? order by PolicyHolder", (PolicyHolder ?? "") + "%").ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }

        public List<PolicyProperties> GetPolicyByMobile(string MobileNo)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                   
                    // Same prefix rule applied to the mobile number.
                    return conn.Query<PolicyProperties>("Select * from PolicyProperties where MobileNo like ? order by PolicyHolder", (MobileNo ?? "") + "%").ToList();
                }
            }
            catch (SQLiteException ex)
            {
                Android.Util.Log.Info("SQLLiteEx", ex.Message);
                return null;
            }
        }

        public List<PolicyProperties> GetPolicyByPremiumMonth(string premiumMonth)
        {
            try
            {                
                using (var conn = new SQLiteConnection(DBPath, true))
                {                    
                    // Wrapped in % on both sides, so the month text may appear anywhere: "Jan"
                    // becomes "%Jan%", and null gives "%%", which matches every non-null
                    // PremiumMonth.
                    return conn.Query<PolicyProperties>("Select * from PolicyProperties where PremiumMonth like ? order by PolicyHolder", "%" + (premiumMonth ?? "") + "%").ToList();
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
