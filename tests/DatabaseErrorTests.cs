/*
 * Checks that both services report a database that cannot be opened through their return values,
 * without throwing. Every write call must give false, and every read call must give null.
 */
using System;
using System.IO;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Service;
using Xunit;

namespace LICAgentOrganizer.Core.Tests
{
    public class DatabaseErrorTests
    {
        /// <summary>
        /// The file sits under a fresh GUID directory and a "missing" subdirectory that the test
        /// never creates, so opening it cannot succeed.
        /// </summary>
        private readonly string DBPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"), "missing", "organizer.db");

        [Fact]
        public void UnopenableFileGivesFalseAndNull()
        {
            var policies = new PolicyDataService(DBPath);
            var policy = new PolicyProperties { PolicyNo = "1" };
            Assert.False(policies.CreateDatabase());
            Assert.False(policies.InsertIntoPolicyTable(policy));
            Assert.False(policies.UpdatePolicyTable(policy));
            Assert.False(policies.DeletePolicy("1"));
            // Null here, rather than an empty list, is what lets a caller tell a failed read from
            // a table with no rows.
            Assert.Null(policies.GetAllPolicies());
            Assert.Null(policies.GetPolicyByNo("1"));
            Assert.Null(policies.GetPolicyByHolder("R"));
            Assert.Null(policies.GetPolicyByMobile("9"));
            Assert.Null(policies.GetPolicyByPremiumMonth("May"));

            var dues = new DueListDataService(DBPath);
            var due = new DueList { MobileNo = "9" };
            Assert.False(dues.CreateDatabase());
            Assert.False(dues.InsertIntoDueTable(due));
            Assert.False(dues.UpdateDueTable(due));
            Assert.False(dues.DeleteDue("9"));
            Assert.Null(dues.GetAllDues());
            Assert.Null(dues.GetDuesByPerson("S"));
            Assert.Null(dues.GetDuesByMobileNo("9"));
        }
    }
}
