/*
 * Membership projection that Newtonsoft builds through its constructor. Id stays settable after
 * construction, while RoleId is fixed.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Projections
{
    public class GlobalMemberInfo
    {
        [JsonConstructor]
        public GlobalMemberInfo(long id, long roleId)
        {
            this.Id = id;
            this.RoleId = roleId;
        }

        public long Id
        {
            get; set;
        }

        public long RoleId { get; }
    }
}
