using System;
using System.IO;
using Xunit;

namespace LICAgentOrganizer.Core.Tests
{
    /// <summary>
    /// Gives each test its own database file and removes it afterwards.
    /// </summary>
    public abstract class TempDatabase : IDisposable
    {
        protected readonly string DBPath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".db");

        protected static void AssertSameFields<T>(T expected, T actual)
        {
            foreach (var property in typeof(T).GetProperties())
                Assert.Equal(property.GetValue(expected), property.GetValue(actual));
        }

        public void Dispose()
        {
            File.Delete(DBPath);
        }
    }
}
