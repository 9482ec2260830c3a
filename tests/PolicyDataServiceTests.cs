/*
 * Tests the policy service against a real database file, with one fresh file per test from
 * TempDatabase and the table created in the constructor. The tests check that recreating the table
 * keeps rows and that update and delete touch only the matching policy number. They also check
 * that listing is sorted by holder. Searches by number, holder and mobile match from the start of
 * the text, with holder matching ignoring case, while premium month matches anywhere in the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Service;
using Xunit;

namespace LICAgentOrganizer.Core.Tests
{
    public class PolicyDataServiceTests : TempDatabase
    {
        private readonly PolicyDataService Service;

        public PolicyDataServiceTests()
        {
            Service = new PolicyDataService(DBPath);
            Assert.True(Service.CreateDatabase());
        }

        private static PolicyProperties Policy(string PolicyNo, string PolicyHolder, string MobileNo = "9000000000", string PremiumMonth = "January")
        {
            // Every property is set, including fractional decimals and two dates, so the round
            // trip checks each stored column.
            return new PolicyProperties { PolicyNo = PolicyNo, PolicyHolder = PolicyHolder, Nominee = "Nominee of " + PolicyHolder, PolicySumAssured = 500000.5m,
                Address = "12 MG Road, Pune", TableAndTerm = 814, ModeOfPayment = "Yearly", DOB = new DateTime(1980, 5, 1), MobileNo = MobileNo,
                GuardianName = "Guardian", PremiumAmount = 12500.25m, DateOfCommencement = new DateTime(2015, 3, 15), PremiumMonth = PremiumMonth };
        }

        private string[] Numbers(List<PolicyProperties> policies)
        {
            return policies.Select(p => p.PolicyNo).ToArray();
        }

        [Fact]
        public void CreateDatabaseAgainKeepsExistingRows()
        {
            Service.InsertIntoPolicyTable(Policy("1", "Ravi"));

            Assert.True(new PolicyDataService(DBPath).CreateDatabase());

            Assert.Equal(new[] { "1" }, Numbers(Service.GetAllPolicies()));
        }

        [Fact]
        public void ServiceOnAnotherFileLeavesThisOneInPlace()
        {
            new PolicyDataService(DBPath + ".other");

            Assert.True(Service.InsertIntoPolicyTable(Policy("1", "Ravi")));
            Assert.Equal(new[] { "1" }, Numbers(Service.GetAllPolicies()));
        }

        [Fact]
        public void InsertedPolicyReadsBackEveryField()
        {
            var policy = Policy("123456", "Ravi Kumar", "9876543210", "March");

            Assert.True(Service.InsertIntoPolicyTable(policy));

            AssertSameFields(policy, Assert.Single(Service.GetAllPolicies()));
        }

        [Fact]
        public void UpdateRewritesOnlyThePolicyWithThatNumber()
        {
            Service.InsertIntoPolicyTable(Policy("1", "Ravi"));
            Service.InsertIntoPolicyTable(Policy("2", "Sita"));
            // Every field differs from what Policy gives policy 1, so comparing all fields shows
            // whether the update wrote each column.
            var changed = new PolicyProperties { PolicyNo = "1", PolicyHolder = "Ravi Kumar", Nominee = "Sita", PolicySumAssured = 200000m, Address = "Nashik",
                TableAndTerm = 936, ModeOfPayment = "Monthly", DOB = new DateTime(1981, 1, 2), MobileNo = "9111111111", GuardianName = "None",
                PremiumAmount = 800m, DateOfCommencement = new DateTime(2020, 7, 1), PremiumMonth = "June" };

            Assert.True(Service.UpdatePolicyTable(changed));

            AssertSameFields(changed, Service.GetPolicyByNo("1").Single());
            // Policy 2 keeps its holder, so the update is limited to the number it was given.
            Assert.Equal("Sita", Service.GetPolicyByNo("2").Single().PolicyHolder);
        }

        [Fact]
        public void DeleteRemovesOnlyThatPolicy()
        {
            Service.InsertIntoPolicyTable(Policy("1", "Ravi"));
            Service.InsertIntoPolicyTable(Policy("2", "Sita"));

            Assert.True(Service.DeletePolicy("1"));

            Assert.Equal(new[] { "2" }, Numbers(Service.GetAllPolicies()));
        }

        [Fact]
        public void GetAllPoliciesIsOrderedByHolder()
        {
            Service.InsertIntoPolicyTable(Policy("1", "Sita"));
            Service.InsertIntoPolicyTable(Policy("2", "Anita"));
            Service.InsertIntoPolicyTable(Policy("3", "Ravi"));

            // Holders sort by their first letters A, R, S, which gives numbers 2, 3, 1 rather than
            // insertion order.
            Assert.Equal(new[] { "2", "3", "1" }, Numbers(Service.GetAllPolicies()));
        }

        [Fact]
        public void SearchesByNumberHolderAndMobileArePrefixMatches()
        {
            Service.InsertIntoPolicyTable(Policy("123", "Ravi Kumar", "9876543210"));
            // Policy 4123 contains each search text only after its first character: 123 in its
            // number, the searched name in its holder and 98 in its mobile. Leaving it out of the
            // results shows that the searches are prefix matches.
            Service.InsertIntoPolicyTable(Policy("4123", "Kumar Ravi", "9198765432"));

            Assert.Equal(new[] { "123" }, Numbers(Service.GetPolicyByNo("12")));
            // The lowercase search text matches a holder name stored with a capital letter, so
            // holder search ignores case.
            Assert.Equal(new[] { "123" }, Numbers(Service.GetPolicyByHolder("ravi")));
            Assert.Equal(new[] { "123" }, Numbers(Service.GetPolicyByMobile("98")));
        }

        [Fact]
        public void PremiumMonthMatchesAnywhereInTheText()
        {
            Service.InsertIntoPolicyTable(Policy("1", "Ravi", PremiumMonth: "June, December"));
            Service.InsertIntoPolicyTable(Policy("2", "Sita", PremiumMonth: "March"));

            // Unlike the other searches, "Dec" is found in the middle of the stored text.
            Assert.Equal(new[] { "1" }, Numbers(Service.GetPolicyByPremiumMonth("Dec")));
        }
    }
}
