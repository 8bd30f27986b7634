/*
 * Broadcast message describing permission changes for several users of one project. Each
 * UserPermissionAction pairs a user id with its action, and the single permission type applies to
 * all of them. Both classes serialize by MessagePack integer keys and are rebuilt through the
 * constructors marked for MessagePack and Newtonsoft.
 */
using System;
using AI.Enterprise.Security.Entities;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject(false)]
    public sealed class MembersPermissionChangeMessage
        : BroadcastMessage
    {
        [Key(1)]
        public Guid                 ProjectId      { get; }
        [Key(2)]
        public UserPermissionAction[] UserActions    { get; }
        [Key(3)]
        public PermissionType       PermissionType { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public MembersPermissionChangeMessage(Guid id, Guid projectId, UserPermissionAction[] userActions, PermissionType permissionType) : base(id)
        {
            this.ProjectId      = projectId;
            this.UserActions    = userActions;
            this.PermissionType = permissionType;
        }

        public MembersPermissionChangeMessage(Guid projectId, UserPermissionAction[] userActions, PermissionType permissionType) : this(Guid.NewGuid(), projectId, userActions, permissionType)
        {
        }
    }

    /// <summary>
    /// Not a broadcast message itself, so its keys start at 0. It is serialized as an element of
    /// the UserActions array in the message above.
    /// </summary>
    [MessagePackObject(false)]
    public sealed class UserPermissionAction
    {
        [Key(0)]
        public Guid            UserId { get; }
        [Key(1)]
        public PermissionAction Action { get;}

        [JsonConstructor]
        [SerializationConstructor]
        public UserPermissionAction(Guid userId, PermissionAction action)
        {
            this.UserId = userId;
            this.Action = action;
        }

    }
}
