/*
 * Client surface for managing users, roles, global and project members, project permissions and
 * access tokens. Reads return read-only collections or models, and writes take entity types such
 * as GlobalMember or ProjectMember and return a long id or a bare Task. Each Apply method takes
 * arrays of added, updated and deleted items together, so one call carries a whole batch of
 * changes. Several reads take a resetCache flag that defaults to false.
 */
namespace AI.Enterprise.Security.ClientContracts;

using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;
using AI.Enterprise.Security.Projections;

public interface IPermissionManagerClient
{
    /// <summary>
    /// Synchronous, with no cancellation token or options, unlike most members.
    /// </summary>
    Guid GetCurrentSubject();

    /// <summary>
    /// Synchronous and returns an array; it takes a cancellation token but no InvokeOptions.
    /// </summary>
    PermissionType[] GetAllPermissions(CancellationToken cancellationToken = default);

    /// <summary>
    /// Filters by separate name and email values, whereas SearchUsersAsync takes a single free-text
    /// value.
    /// </summary>
    Task<IReadOnlyCollection<User>> GetUsersAsync(string name, string email, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<IReadOnlyCollection<UserSearchResult>> SearchUsersAsync(string searchValue, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<User> GetUserAsync(Guid id, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<User> GetCurrentUserAsync(CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<IReadOnlyCollection<RoleModel>> GetRolesAsync(string name = null, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// Roles are keyed by a long id, while users and projects use a Guid.
    /// </summary>
    Task<PermissionType[]> GetRolePermissionsAsync(long id, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<IReadOnlyCollection<GlobalMemberModel>> GetGlobalMembersAsync(CancellationToken cancellationToken = default, bool resetCache = false, InvokeOptions options = default);

    /// <summary>
    /// Returns the new member's long id, which is the key RemoveGlobalMemberAsync takes.
    /// </summary>
    Task<long> CreateGlobalMemberAsync(GlobalMember member, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task RemoveGlobalMemberAsync(long id, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task ApplyGlobalMembersAsync(GlobalMember[] addedMembers, GlobalMember[] updatedMembers, GlobalMember[] deletedMembers, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<IReadOnlyCollection<ProjectMemberModel>> GetProjectMembersAsync(Guid projectId, CancellationToken cancellationToken = default, bool resetCache = false, InvokeOptions options = default);

    /// <summary>
    /// Returns the long id that RemoveProjectMemberAsync takes to undo this addition.
    /// </summary>
    Task<long> AddProjectMemberAsync(ProjectMember projectMember, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task RemoveProjectMemberAsync(long id, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// The parameter order differs here: options comes before the cancellation token, so positional
    /// callers must follow this order.
    /// </summary>
    Task RemoveProjectMembersAsync(Guid projectId, InvokeOptions options = default, CancellationToken cancellationToken = default);

    Task<IReadOnlyCollection<ProjectPermissionsModel>> GetProjectPermissionsAsync(Guid projectId, CancellationToken cancellationToken = default, bool resetCache = false, InvokeOptions options = default);

    Task<IReadOnlyCollection<ProjectPermissionsModel>> GetDefaultPermissionsFromProjectRolesAsync(Guid projectId, CancellationToken cancellationToken = default, bool resetCache = false, InvokeOptions options = default);

    Task<IReadOnlyCollection<PermissionType>> GetProjectsEditablePermissionsAsync(CancellationToken cancellationToken = default, bool resetCache = false, InvokeOptions options = default);

    Task ApplyProjectMembersAsync(ProjectMember[] addedMembers, ProjectMember[] updatedMembers, ProjectMember[] deletedMembers, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// Takes the same model type that GetProjectPermissionsAsync returns, so a read, edit and apply
    /// round trip needs no conversion.
    /// </summary>
    Task ApplyProjectPermissionsAsync(IReadOnlyCollection<ProjectPermissionsModel> projectRoles, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// Both the new project and its creating user are identified by Guid.
    /// </summary>
    Task ApplyForNewProjectAsync(Guid projectId, Guid userCreator, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<AccessTokenModel> GetAccessTokenAsync(string name, CancellationToken cancellationToken = default, InvokeOptions options = default);

    /// <summary>
    /// Two overloads resolve an initiator, either from an access token string or from an id plus an
    /// InitiatorType.
    /// </summary>
    Task<InitiatorModel> GetInitiatorAsync(string accessToken, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<InitiatorModel> GetInitiatorAsync(Guid id, InitiatorType type, CancellationToken cancellationToken = default, InvokeOptions options = default);

    Task<IReadOnlyCollection<PermissionType>> GetUserPermissionsAsync(CancellationToken cancellationToken = default, InvokeOptions options = default);
}
