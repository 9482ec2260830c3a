/*
 * Tests the due list service against a real database file. xUnit makes a new instance for each
 * test, so each test gets its own path from TempDatabase, creates the table in the constructor,
 * and has the file deleted in Dispose afterwards. The tests fix the observable rules: recreating
 * the table keeps rows, update and delete act on every row with a given mobile number, listing is
 * sorted by the lent-to name, and searches match from the start of the text.
 */
using System.Collections.Generic;
using System.Linq;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Service;
using Xunit;

namespace LICAgentOrganizer.Core.Tests
{
    public class DueListDataServiceTests : TempDatabase
    {
        private readonly DueListDataService Service;

        public DueListDataServiceTests()
        {
            Service = new DueListDataService(DBPath);
            Assert.True(Service.CreateDatabase());
        }

        private static DueList Due(string AmountLendedTo, string MobileNo)
        {
            // The amount has a fractional part, so the round trip also checks that decimals come
            // back unrounded.
            return new DueList { AmountLended = 1500.75m, AmountLendedTo = AmountLendedTo, Purpose = "Premium paid", MobileNo = MobileNo };
        }

        private string[] Names(List<DueList> dues)
        {
            // Keeps the returned order, so comparing to an array checks order as well as content.
            return dues.Select(d => d.AmountLendedTo).ToArray();
        }

        [Fact]
        public void CreateDatabaseAgainKeepsExistingRows()
        {
            Service.InsertIntoDueTable(Due("Suresh", "9988776655"));

            Assert.True(new DueListDataService(DBPath).CreateDatabase());

            Assert.Equal(new[] { "Suresh" }, Names(Service.GetAllDues()));
        }

        [Fact]
        public void ServiceOnAnotherFileLeavesThisOneInPlace()
        {
            new DueListDataService(DBPath + ".other");

            Assert.True(Service.InsertIntoDueTable(Due("Suresh", "9988776655")));
            Assert.Equal(new[] { "Suresh" }, Names(Service.GetAllDues()));
        }

        [Fact]
        public void InsertedDueReadsBackEveryField()
        {
            var due = Due("Suresh", "9988776655");

            Assert.True(Service.InsertIntoDueTable(due));

            // Assert.Single fails unless exactly one row comes back, and then every public
            // property is compared by reflection.
            AssertSameFields(due, Assert.Single(Service.GetAllDues()));
        }

        [Fact]
        public void UpdateRewritesTheRowsWithThatMobileNo()
        {
            Service.InsertIntoDueTable(Due("Suresh", "9988776655"));
            // Two rows share one mobile number, so the mobile number is not unique and the update
            // must rewrite both rows.
            Service.InsertIntoDueTable(Due("Suresh", "9988776655"));
            Service.InsertIntoDueTable(Due("Meena", "9000011111"));

            Assert.True(Service.UpdateDueTable(new DueList { AmountLended = 300m, AmountLendedTo = "Suresh B", Purpose = "Travel", MobileNo = "9988776655" }));

            var updated = Service.GetDuesByMobileNo("9988776655");
            Assert.Equal(2, updated.Count);
            Assert.All(updated, d => Assert.Equal((300m, "Suresh B", "Travel"), (d.AmountLended, d.AmountLendedTo, d.Purpose)));
            // The row with a different mobile number keeps its original 1500.75 amount.
            Assert.Equal(1500.75m, Service.GetDuesByMobileNo("9000011111").Single().AmountLended);
        }

        [Fact]
        public void DeleteRemovesOnlyTheRowsWithThatMobileNo()
        {
            Service.InsertIntoDueTable(Due("Suresh", "9988776655"));
            Service.InsertIntoDueTable(Due("Suresh", "9988776655"));
            Service.InsertIntoDueTable(Due("Meena", "9000011111"));

            Assert.True(Service.DeleteDue("9988776655"));

            Assert.Equal(new[] { "Meena" }, Names(Service.GetAllDues()));
        }

        [Fact]
        public void GetAllDuesIsOrderedByNameLentTo()
        {
            Service.InsertIntoDueTable(Due("Suresh", "1"));
            Service.InsertIntoDueTable(Due("Anil", "2"));
            Service.InsertIntoDueTable(Due("Meena", "3"));

            Assert.Equal(new[] { "Anil", "Meena", "Suresh" }, Names(Service.GetAllDues()));
        }

        [Fact]
        public void SearchesByPersonAndMobileArePrefixMatches()
        {
            Service.InsertIntoDueTable(Due("Suresh", "9988776655"));
            Service.InsertIntoDueTable(Due("98 Traders", "9000011111"));
            Service.InsertIntoDueTable(Due("Meena Suresh", "8998000000"));

            Assert.Equal(new[] { "Suresh" }, Names(Service.GetDuesByPerson("Sur")));
            // With "9", the person search returns the row whose name starts with 9 and the row
            // whose mobile alone starts with 9, in name order. The row whose mobile starts with 8
            // and whose name has "Sur" only after a space is left out.
            Assert.Equal(new[] { "98 Traders", "Suresh" }, Names(Service.GetDuesByPerson("9")));
            // 8998000000 contains 99 but not at the start, so it is not returned.
            Assert.Equal(new[] { "Suresh" }, Names(Service.GetDuesByMobileNo("99")));
        }
    }
}
