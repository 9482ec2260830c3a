/*
 * Plain data holder for one insurance policy, mapped by sqlite-net to the PolicyProperties table
 * with one column per property.
 */
using System;
using SQLite;

namespace LICAgentOrganizer.Core.Model
{
    public class PolicyProperties
    {
        public string PolicyNo { get; set; }

        public string PolicyHolder { get; set; }

        public string Nominee { get; set; }

        public decimal PolicySumAssured { get; set; }

        public string Address { get; set; }

        public int TableAndTerm { get; set; }

        public string ModeOfPayment { get; set; }

        public DateTime DOB { get; set; }

        public string MobileNo { get; set; }

        public string GuardianName { get; set; }

        public decimal PremiumAmount { get; set; }

        public DateTime DateOfCommencement { get; set; }

        /// <summary>
        /// Kept as free text; GetPolicyByPremiumMonth matches it by substring, not by exact value.
        /// </summary>
        public string PremiumMonth { get; set; }
    }
}
