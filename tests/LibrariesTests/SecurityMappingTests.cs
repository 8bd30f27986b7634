/*
 * Checks the security library's mapping extensions: users, providers, roles and permissions,
 * access tokens and their initiators, and role and user mapping rules, each converted between
 * model and entity form, along with the fixed permission sets and the ordering and equality rules
 * of search results and permission rows. Each test builds its objects in memory and shares no
 * state with the others. Besides the round trips, the tests pin down what the mappers return for
 * null, empty and blank input.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Contracts.Model.Initiator;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Extensions;
using AI.Enterprise.Security.Helpers;
using AI.Enterprise.Security.Mappers;
using AI.Enterprise.Security.Model;
using AI.Enterprise.Security.Projections;
using AI.Enterprise.Security.Settings;
using Messages.DataContracts.Enums;
using Xunit;

namespace LibrariesTests
{
    public class SecurityMappingTests
    {
        [Fact]
        public void UserRoundTripsThroughEntity()
        {
            // The user has every boolean flag set and a provider with Id 3, so each field can be
            // told apart after the round trip.
            var user = new User("alice", "Alice", isRoot: true)
            {
                Id = Guid.NewGuid(), Email = "alice@localhost", IsExternal = true, IsActive = true,
                AuthProvider = new AuthProvider { Id = 3, SettingsId = Guid.NewGuid(), Name = "LDAP", Scheme = AuthProviderScheme.Ldap, Enabled = true }
            };
            var lastLogin = new DateTime(2026, 1, 2);

            var entity = user.MapToEntity(new UserEntity { LastLoginDate = lastLogin });
            var back = entity.MapFromEntity();

            Assert.Equal(lastLogin, entity.LastLoginDate);
            Assert.Equal(3, entity.AuthProvider.Id);
            // A single tuple comparison covers seven fields that must survive the trip from User
            // to UserEntity and back.
            Assert.Equal((user.Id, "alice", "Alice", "alice@localhost", true, true, true), (back.Id, back.Login, back.Name, back.Email, back.IsRoot, back.IsExternal, back.IsActive));
            Assert.Equal(user.AuthProvider.SettingsId, back.AuthProvider.SettingsId);
            // The overload without a target entity returns null for a null user instead of
            // throwing.
            Assert.Null(((User)null).MapToEntity());
            // An entity with no provider maps to a user whose AuthProvider is null, not an empty
            // provider.
            Assert.Null(new UserEntity().MapFromEntity().AuthProvider);
        }

        [Fact]
        public void ProviderModelMapsToEntityKeepingItsId()
        {
            var settingsId = Guid.NewGuid();
            var model = new AuthProviderBaseModel { Name = "SSO", Scheme = AuthProviderScheme.OpenId, Enabled = true };

            // The base model has no Id, so the entity passed in keeps Id 42, while the settings id
            // comes from the separate argument.
            var entity = model.MapToEntity(settingsId, new AuthProviderEntity { Id = 42 });

            // The literal is 42L because the entity Id is a long, and Assert.Equal on tuples needs
            // matching element types.
            Assert.Equal((42L, settingsId, "SSO", AuthProviderScheme.OpenId, true), (entity.Id, entity.SettingsId, entity.Name, entity.Scheme, entity.Enabled));
            Assert.Null(((AuthProviderBaseModel)null).MapToEntity(settingsId));
        }

        [Fact]
        public void PermissionFlagsBecomeArraysAndBack()
        {
            // Role permissions are stored as one flags value; ToModel splits it into one array
            // element per set flag, here ViewProject then UpdateProject.
            var role = new Role { Id = 1, Name = "Auditor", Permissions = PermissionType.ViewProject | PermissionType.UpdateProject };
            var permissions = new ProjectPermissions { Id = 5, ProjectId = Guid.NewGuid(), RoleId = 1, Permissions = PermissionType.ManageScan };

            var roleModel = role.ToModel();
            var permissionsModel = permissions.ToModel();

            Assert.Equal(new[] { PermissionType.ViewProject, PermissionType.UpdateProject }, roleModel.Permissions);
            // ToEntity ORs the array back together, giving the original combined flags.
            Assert.Equal(role.Permissions, roleModel.ToEntity().Permissions);
            // This equality check goes through ProjectPermissions.Equals, whose rules are tested
            // further down in OrderingAndEquality.
            Assert.Equal(permissions, permissionsModel.ToEntity());
            // Empty input maps to empty output: a model with no permissions gives None, and a role
            // with no flags gives an empty array, not null.
            Assert.Equal(PermissionType.None, new RoleModel().ToEntity().Permissions);
            Assert.Empty(new Role().ToModel().Permissions);
            Assert.Null(((Role)null).ToModel());
            Assert.Null(((ProjectPermissionsModel)null).ToEntity());
        }

        [Fact]
        public void AccessTokensMapAndInitiatorsFollow()
        {
            var creator = new User("bob", "Bob", false) { Id = Guid.NewGuid(), Email = "bob@localhost" };
            var create = new AccessTokenCreateModel { Name = "ci", Scopes = new[] { AccessTokenScopeType.ScanAgent, AccessTokenScopeType.LightClientAndPlugins } };

            var entity = create.ToEntity("key", creator);
            // ToEntity is not relied on for an Id; one is set here so the model and initiator
            // checks have a non-empty Id to compare.
            entity.Id = Guid.NewGuid();
            var model = entity.ToModel();
            var tokenInitiator = model.ToInitiatorModel();
            var userInitiator = creator.ToInitiatorModel();

            Assert.Equal(AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins, entity.Scopes);
            Assert.Equal((creator.Id, "key"), (entity.UserCreatorId, entity.Key));
            // A null creator gives Guid.Empty as the creator id instead of throwing.
            Assert.Equal(Guid.Empty, create.ToEntity("key", null).UserCreatorId);
            Assert.Equal(create.Scopes, model.Scopes);
            // For a token initiator, both Id and RelatedEntityId are the token's Id, and Email is
            // null.
            Assert.Equal((entity.Id, "ci", InitiatorType.AccessToken, entity.Id, null), (tokenInitiator.Id, tokenInitiator.Name, tokenInitiator.Type, tokenInitiator.RelatedEntityId, tokenInitiator.Email));
            Assert.Equal((creator.Id, "Bob", "bob@localhost", InitiatorType.User), (userInitiator.Id, userInitiator.Name, userInitiator.Email, userInitiator.Type));
            Assert.Null(((AccessToken)null).ToModel());
            Assert.Null(((AccessTokenModel)null).ToInitiatorModel());
            Assert.Null(((User)null).ToInitiatorModel());
        }

        [Fact]
        public void RoleAndUserMappings()
        {
            // The values array is joined into one string with ", ", so {"admins","ops"} is stored
            // as "admins, ops"; the provider id is given by name.
            var roleEntity = new RoleMapping { Field = "group", Values = new[] { "admins", "ops" }, GlobalRoleId = 7 }.MapToEntity(providerId: 2);
            var userMappings = new[]
            {
                new UserMapping { Field = UserMappingField.Login, Value = "uid, sAMAccountName" },
                new UserMapping { Field = UserMappingField.EmailAddress, Value = "mail" },
                new UserMapping { Field = UserMappingField.UserName, Value = " " },
            };

            // GlobalRoleId is nullable on the entity, which is why .Value is read.
            Assert.Equal(("admins, ops", 2L, 7L), (roleEntity.Values, roleEntity.AuthProviderId, roleEntity.GlobalRoleId.Value));
            Assert.Equal(new[] { "admins", "ops" }, roleEntity.MapFromEntity().Values);
            // A mapping with no values stores an empty string, not null.
            Assert.Equal("", new RoleMapping().MapToEntity().Values);
            // Only "group" comes back: the mapping with Field "x" and no values, and the one with
            // a blank field and empty values, are both left out.
            Assert.Equal(new[] { "group" }, new[] { roleEntity.MapFromEntity(), new RoleMapping { Field = "x" }, new RoleMapping { Field = " ", Values = new string[0] } }.GetMappingFields());
            // A null sequence gives null rather than an empty result.
            Assert.Null(((IEnumerable<RoleMapping>)null).GetMappingFields());
            // Comma lists are split and trimmed, so "uid, sAMAccountName" gives two names; the
            // blank UserName value " " adds nothing.
            Assert.Equal(new[] { "uid", "sAMAccountName", "mail" }, userMappings.GetMappingValues());
            // Passing a field keeps only the values of mappings for that field.
            Assert.Equal(new[] { "mail" }, userMappings.GetMappingValues(UserMappingField.EmailAddress));
            // The enum Field survives the round trip through the entity.
            Assert.Equal(UserMappingField.Login, userMappings[0].MapToEntity(providerId: 4).MapFromEntity().Field);
        }

        [Fact]
        public void PermissionSets()
        {
            // Both scopes together give 6 permissions and LightClientAndPlugins alone gives 4;
            // None gives an empty set.
            Assert.Equal(6, AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.ScanAgent | AccessTokenScopeType.LightClientAndPlugins).Length);
            Assert.Equal(4, AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.LightClientAndPlugins).Length);
            Assert.Empty(AccessTokenPermissionsContainer.GetPermissions(AccessTokenScopeType.None));
            // The admin list lacks WorkWithScanScheduler, the agent list has it, and the admin
            // list is exactly one entry shorter.
            Assert.DoesNotContain(PermissionType.WorkWithScanScheduler, PermissionTypeHelper.GetAllValuesForAdmin());
            Assert.Contains(PermissionType.WorkWithScanScheduler, PermissionTypeHelper.GetAllValuesForAgent());
            Assert.Equal(PermissionTypeHelper.GetAllValuesForAgent().Count - 1, PermissionTypeHelper.GetAllValuesForAdmin().Count);
        }

        [Fact]
        public void OrderingAndEquality()
        {
            var zed = new User("z", "Zed", false);
            var adam = new User("a", "adam", false);
            var results = new[] { new UserSearchResult(adam, 1), new UserSearchResult(zed, 2) }.OrderBy(r => r).ToArray();
            var infos = new[] { new UserInfo(Guid.NewGuid(), null, null) { Name = "adam" }, new UserInfo(Guid.NewGuid(), null, null) { Name = "Zed" } }
                .OrderBy(i => i).ToArray();
            var projectId = Guid.NewGuid();

            Assert.Same(zed, results[0].User);
            Assert.Equal(0, new UserSearchResult(zed, 1).CompareTo(new UserSearchResult(zed, 2)));
            // Unlike CompareTo, == and GetHashCode take the score into account, so scores 1 and 2
            // make two results unequal.
            Assert.True(new UserSearchResult(zed, 1) == new UserSearchResult(zed, 1));
            Assert.Equal(new UserSearchResult(zed, 1).GetHashCode(), new UserSearchResult(zed, 1).GetHashCode());
            Assert.True(new UserSearchResult(zed, 1) != new UserSearchResult(zed, 2));
            // Comparing with an object of another type returns false rather than throwing.
            Assert.False(new UserSearchResult(zed).Equals("zed"));
            Assert.Equal("Zed", infos[0].Name);
            // The two rows differ only in Id and collapse into one set entry, so Equals and
            // GetHashCode leave Id out.
            Assert.Single(new HashSet<ProjectPermissions>
            {
                new ProjectPermissions { Id = 1, ProjectId = projectId, RoleId = 2, Permissions = PermissionType.ViewProject },
                new ProjectPermissions { Id = 2, ProjectId = projectId, RoleId = 2, Permissions = PermissionType.ViewProject },
            });
            // RoleId does count toward equality: rows that differ only in RoleId are unequal.
            Assert.NotEqual(new ProjectPermissions { RoleId = 1 }, new ProjectPermissions { RoleId = 2 });
        }
    }
}
