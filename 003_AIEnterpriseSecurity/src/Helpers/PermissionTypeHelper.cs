/*
 * Lists permission values by reflecting over the PermissionType enum: agents get every defined
 * member, and admins get every member except the agent-only ones.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Security.Entities;

namespace AI.Enterprise.Security.Helpers
{
    public static class PermissionTypeHelper
    {
        /// <summary>
        /// Holds one value; adding a value here removes it from the admin list only.
        /// </summary>
        private static readonly HashSet<PermissionType> _onlyAgentPermissions =
            new HashSet<PermissionType>
            {
                PermissionType.WorkWithScanScheduler,
            };

        /// <summary>
        /// Each call reflects again and returns a new array, in the order GetEnumValues gives.
        /// </summary>
        public static IReadOnlyCollection<PermissionType> GetAllValuesForAdmin()
        {
            return (from PermissionType value in typeof(PermissionType).GetEnumValues()
                where !_onlyAgentPermissions.Contains(value)
                select value).ToArray();
        }

        public static IReadOnlyCollection<PermissionType> GetAllValuesForAgent()
        {
            return (from PermissionType value in typeof(PermissionType).GetEnumValues()
                    select value).ToArray();
        }
    }
}
