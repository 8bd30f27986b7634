/*
 * Immutable global membership holding the full user. It is set only through the JSON-marked
 * constructor and can be converted to the GlobalMember entity.
 */
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Model
{
    public class GlobalMemberModel
    {
        public long Id { get; }

        public User User { get; }

        public long RoleId { get; }

        [JsonConstructor]
        public GlobalMemberModel(long id, User user, long roleId)
        {
            this.Id     = id;
            this.User   = user;
            this.RoleId = roleId;
        }

        /// <summary>
        /// Keeps only the user's Id, so User must be non-null; all other user data is dropped.
        /// </summary>
        public GlobalMember ToGlobalMember()
        {
            return new GlobalMember
            {
                Id     = Id,
                RoleId = RoleId,
                UserId = User.Id
            };
        }
    }
}
