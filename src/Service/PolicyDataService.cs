/*
 * Thin facade over PolicyRepository: each method passes its arguments through and returns the
 * repository's value, so callers see the same behaviour, including null from reads and false from
 * writes when SQLite fails.
 */
using System.Collections.Generic;
using LICAgentOrganizer.Core.Model;
using LICAgentOrganizer.Core.Repository;

namespace LICAgentOrganizer.Core.Service
{
    public class PolicyDataService
    {
        /// <summary>
        /// One per instance, so each PolicyDataService keeps to the file path it was built with.
        /// </summary>
        private PolicyRepository PolicyRepo;

        /// <summary>
        /// Nothing touches the database yet; the repository only keeps FilePath, and CreateDatabase
        /// must run before the other calls succeed.
        /// </summary>
        public PolicyDataService(string FilePath)
        {
            PolicyRepo = new PolicyRepository(FilePath);
        }

        public bool CreateDatabase()
        {
            return PolicyRepo.CreateDatabase();
        }

        public bool InsertIntoPolicyTable(PolicyProperties policy)
        {
            return PolicyRepo.InsertIntoPolicyTable(policy);
        }

        /// <summary>
        /// The row is found by policy.PolicyNo, so that field must hold the existing number.
        /// </summary>
        public bool UpdatePolicyTable(PolicyProperties policy)
        {
            return PolicyRepo.UpdatePolicyTable(policy);
        }

        public bool DeletePolicy(string PolicyNo)
        {
            return PolicyRepo.DeletePolicy(PolicyNo);
        }

        public List<PolicyProperties> GetAllPolicies()
        {
            return PolicyRepo.GetAllPolicies();
        }

        public List<PolicyProperties> GetPolicyByNo(string PolicyNo)
        {
            return PolicyRepo.GetPolicyByNo(PolicyNo);
        }

        public List<PolicyProperties> GetPolicyByHolder(string PolicyHolder)
        {
            return PolicyRepo.GetPolicyByHolder(PolicyHolder);
        }

        public List<PolicyProperties> GetPolicyByMobile(string MobileNo)
        {
            return PolicyRepo.GetPolicyByMobile(MobileNo);
        }

        /// <summary>
        /// Substring match, unlike the other lookups here, which match prefixes.
        /// </summary>
        public List<PolicyProperties> GetPolicyByPremiumMonth(string premiumMonth)
        {
            return PolicyRepo.GetPolicyByPremiumMonth(premiumMonth);
        }
    }
}
