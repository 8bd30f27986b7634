/*
 * The same permission checks as the current-user variant, except that the identity comes from an
 * access token passed first in every call. The array-taking checks also take a ComparisonType,
 * defaulting to All, that picks how the listed permissions are matched.
 */
namespace AI.Enterprise.Security.ClientContracts;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;

public interface IPermissionCheckerClientByToken
{
    Task<bool> CheckUserHasPermissionsAsync(string accessToken, PermissionType[] permissions, ComparisonType comparisonType = ComparisonType.All, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<bool> CheckUserHasPermissionInAnyRoleAsync(string accessToken, PermissionType[] permissions, ComparisonType comparisonType = ComparisonType.All, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// This single-permission overload still carries a ComparisonType parameter, defaulting to All.
    /// </summary>
    Task<bool> CheckUserHasPermissionInAnyRoleAsync(string accessToken, PermissionType permission, ComparisonType comparisonType = ComparisonType.All, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<bool> CheckUserHasProjectPermissionsAsync(string accessToken, Guid projectId, PermissionType[] permissions, ComparisonType comparisonType = ComparisonType.All, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// resetCache comes after the cancellation token and defaults to false, so callers who only
    /// pass a token keep the cached result path.
    /// </summary>
    Task<IReadOnlyCollection<Guid>> GetProjectsWithViewPermissionAsync(string accessToken, CancellationToken cancellationToken = default, bool resetCache = false, InvokeOptions options = default);

    /// <summary>
    /// The token parameter here is named authToken rather than accessToken, which matters for
    /// callers using named arguments.
    /// </summary>
    Task<IReadOnlyCollection<ProjectPermissions>> GetUserProjectsPermissionsAsync(string authToken, CancellationToken cancellationToken = default, InvokeOptions options = default);
}
