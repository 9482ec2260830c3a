/*
 * Runs each list and search call of the two services once against one database file and prints the
 * rows each returns. Both services are built on the same path and create their tables. Two
 * policies and two dues are then inserted, and their insert results are not checked. Under the
 * prefix and case rules the tests assert, each search string picks one of the inserted rows.
 */
using System;
using System.Collections.Generic;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Service;

namespace LICAgentOrganizer.Core.Example
{
    /// <summary>
    /// Opens the policy book and due list on the database file given as the first argument, adds
    /// a few rows and prints what the list and search calls return.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            // args[0] must be present: run without arguments, indexing throws
            // IndexOutOfRangeException before anything is opened.
            var policies = new PolicyDataService(args[0]);
            var dues = new DueListDataService(args[0]);
            // The tests expect true here also when the tables already exist, so a second run on
            // the same file keeps the earlier rows.
            Console.WriteLine("CreateDatabase: " + policies.CreateDatabase() + ", " + dues.CreateDatabase());

            policies.InsertIntoPolicyTable(new PolicyProperties { PolicyNo = "123456", PolicyHolder = "Ravi Kumar", Nominee = "Sita Kumar", PolicySumAssured = 500000m,
                TableAndTerm = 814, ModeOfPayment = "Yearly", DOB = new DateTime(1980, 5, 1), MobileNo = "9876543210", PremiumAmount = 12500m,
                DateOfCommencement = new DateTime(2015, 3, 15), PremiumMonth = "March" });
            // Nominee is left unset here, and PremiumMonth holds two months in one string, which
            // the "Dec" search below relies on.
            policies.InsertIntoPolicyTable(new PolicyProperties { PolicyNo = "124000", PolicyHolder = "Anita Rao", PolicySumAssured = 200000m, TableAndTerm = 936,
                ModeOfPayment = "Half-yearly", DOB = new DateTime(1975, 8, 20), MobileNo = "9123456780", PremiumAmount = 4800m,
                DateOfCommencement = new DateTime(2018, 6, 1), PremiumMonth = "June, December" });
            dues.InsertIntoDueTable(new DueList { AmountLended = 2000m, AmountLendedTo = "Suresh", Purpose = "Premium paid", MobileNo = "9988776655" });
            dues.InsertIntoDueTable(new DueList { AmountLended = 750.50m, AmountLendedTo = "Meena", Purpose = "Travel", MobileNo = "9000011111" });

            Print("GetAllPolicies", policies.GetAllPolicies());
            // Under the prefix rule the tests assert, "12" picks 123456 but not 124000, and "91"
            // below picks only the mobile 9123456780.
            Print("GetPolicyByNo(\"12\")", policies.GetPolicyByNo("12"));
            Print("GetPolicyByHolder(\"ravi\")", policies.GetPolicyByHolder("ravi"));
            Print("GetPolicyByMobile(\"91\")", policies.GetPolicyByMobile("91"));
            Print("GetPolicyByPremiumMonth(\"Dec\")", policies.GetPolicyByPremiumMonth("Dec"));
            Print("GetAllDues", dues.GetAllDues());
            Print("GetDuesByPerson(\"Me\")", dues.GetDuesByPerson("Me"));
            Print("GetDuesByMobileNo(\"99\")", dues.GetDuesByMobileNo("99"));
        }

        /// <summary>
        /// list must not be null, because foreach over null throws NullReferenceException, and the
        /// error tests expect these getters to return null when the file cannot be opened.
        /// </summary>
        private static void Print(string call, List<PolicyProperties> list)
        {
            Console.WriteLine(call + ":");
            foreach (var p in list)
                Console.WriteLine("  " + p.PolicyNo + " " + p.PolicyHolder + " " + p.MobileNo + " " + p.PremiumMonth + " " + p.PremiumAmount);
        }

        private static void Print(string call, List<DueList> list)
        {
            Console.WriteLine(call + ":");
            foreach (var d in list)
                Console.WriteLine("  " + d.AmountLendedTo + " " + d.MobileNo + " " + d.AmountLended + " " + d.Purpose);
        }
    }
}
