/*
 * Forwards each call unchanged to a DueListRepository and returns its result, adding no checks of
 * its own, so the repository's rules carry through: false or null on SQLite errors, updates and
 * deletes keyed on MobileNo, prefix searches.
 */
using System.Collections.Generic;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Repository;

namespace LICAgentOrganizer.Core.Service
{
    public class DueListDataService
    {
        /// <summary>
        /// One per instance, so each DueListDataService keeps to the database path it was built with.
        /// </summary>
        private DueListRepository DueListRepo;

        /// <summary>
        /// Only stores the path via the repository; no file is opened until a method is called, and
        /// CreateDatabase should come first.
        /// </summary>
        public DueListDataService(string Filepath)
        {
            DueListRepo = new DueListRepository(Filepath);
        }

        public bool CreateDatabase()
        {
            return DueListRepo.CreateDatabase();
        }

        public bool InsertIntoDueTable(DueList dueList)
        {
            return DueListRepo.InsertIntoDueTable(dueList);
        }

        public bool UpdateDueTable(DueList dueList)
        {
            return DueListRepo.UpdateDueTable(dueList);
        }

        public bool DeleteDue(string MobileNo)
        {
            return DueListRepo.DeleteDue(MobileNo);
        }

        public List<DueList> GetAllDues()
        {
            return DueListRepo.GetAllDues();
        }

        /// <summary>
        /// Matches the text against names and mobile numbers alike.
        /// </summary>
        public List<DueList> GetDuesByPerson(string PersonName)
        {
            return DueListRepo.GetDuesByPerson(PersonName);
        }

        public List<DueList> GetDuesByMobileNo(string MobileNo)
        {
            return DueListRepo.GetDuesByMobileNo(MobileNo);
        }    
    }
}
