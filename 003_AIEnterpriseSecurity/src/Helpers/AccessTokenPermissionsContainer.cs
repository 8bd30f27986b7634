/*
 * Maps access-token scopes to the permissions they grant, using a fixed table and merging the
 * permission lists of every scope found in the requested value.
 */
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Security.Entities;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Security.Helpers
{
    public static class AccessTokenPermissionsContainer
    {
        /// <summary>
        /// Scope-to-permission table; a scope without an entry here grants nothing. The ScanAgent
        /// list holds the whole LightClientAndPlugins list plus two more permissions.
        /// </summary>
        private static readonly Dictionary<AccessTokenScopeType, PermissionType[]> Permissions
            = new Dictionary<AccessTokenScopeType, PermissionType[]>
            {
                [AccessTokenScopeType.LightClientAndPlugins] = new[]
                {
                    PermissionType.ViewProject,
                    PermissionType.UpdateProject,
                    PermissionType.ManageScan,
                    PermissionType.CreateProject
                },
                [AccessTokenScopeType.ScanAgent] = new[]
                {
                    PermissionType.ViewProject,
                    PermissionType.UpdateProject,
                    PermissionType.ManageScan,
                    PermissionType.CreateProject,
                    PermissionType.WorkWithScanScheduler,
                    PermissionType.ReadSettings
                }
            };

        public static PermissionType[] GetPermissions(AccessTokenScopeType scopes)
        {
            // The scope value is expanded by the ToArray extension; if it yields both keys, the
            // result is the six ScanAgent permissions, because Distinct drops the four repeated
            // ones.
            var scopesValues = scopes.ToArray<AccessTokenScopeType>();

            return Permissions
                .Where(x => scopesValues.Contains(x.Key))
                .SelectMany(x => x.Value)
                .Distinct()
                .ToArray();
        }
    }
}
