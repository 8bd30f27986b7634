/*
 * Permission queries answered for the caller's own identity, which is never passed in. Each check
 * returns a bool task, and most members take a cancellation token and InvokeOptions, both with
 * defaults.
 */
namespace AI.Enterprise.Security.ClientContracts;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;

public interface IPermissionCheckerClientByCurrentUser
{
    Task<bool> CheckUserHasPermissionsAsync(IEnumerable<PermissionType> permissions, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<bool> CheckUserHasPermissionInAnyRoleAsync(PermissionType permission, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<bool> CheckUserHasProjectPermissionsAsync(Guid projectId, IEnumerable<PermissionType> permissions, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// Unlike the other members, this one takes only a project id, with no cancellation token or
    /// options.
    /// </summary>
    Task ResetUserPermissionCacheAsync(Guid projectId);

    Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(CancellationToken cancellationToken = default, InvokeOptions options = default);
}
