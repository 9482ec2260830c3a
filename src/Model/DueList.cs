/*
 * Plain record of one loan, stored by sqlite-net as a row of the DueList table.
 */
using SQLite;

namespace LICAgentOrganizer.Core.Model
{
    public class DueList
    {
        public decimal AmountLended { get; set; }
       
        public string AmountLendedTo { get; set; }

        public string Purpose { get; set; }

        public string MobileNo { get; set; }
        
    }
}
