/*
 * Pairs a user with the ids of that user's global roles.
 */
using AI.Enterprise.Contracts.Model;

namespace AI.Enterprise.Security.Contracts
{
    public class UserWithRoles
    {
        public User User { get; set; }

        public long[] GlobalRoleIds { get; set; }
    }
}
