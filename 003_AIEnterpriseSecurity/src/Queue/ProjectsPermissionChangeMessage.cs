/*
 * Broadcast message for one user whose permission of a single type changed by one action across
 * several projects. Fields are written by MessagePack integer keys 1 to 4, so renumbering them
 * breaks reading of messages already serialized.
 */
using System;
using MessagePack;

using AI.Enterprise.Security.Entities;

using Messages.DataContracts.Queue;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject(false)]
    public sealed class ProjectsPermissionChangeMessage
        : BroadcastMessage
    {
        [Key(1)]
        public Guid             UserId      { get; }
        [Key(2)]
        public Guid[]           ProjectIds   { get; }
        [Key(3)]
        public PermissionAction Action      { get; }
        [Key(4)]
        public PermissionType   PermissionType { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public ProjectsPermissionChangeMessage(Guid id, Guid userId,
                                               Guid[] projectIds, PermissionAction action, PermissionType permissionType) : base(id)
        {
            this.UserId      = userId;
            this.ProjectIds   = projectIds;
            this.Action      = action;
            this.PermissionType = permissionType;
        }

        /// <summary>
        /// Use this one when publishing, since it assigns a new Guid id. The other constructor is
        /// for deserializers restoring the original message id.
        /// </summary>
        public ProjectsPermissionChangeMessage(Guid userId,
                                               Guid[]           projectIds, PermissionAction action, PermissionType permissionType) : this(
            Guid.NewGuid(), userId, projectIds, action, permissionType)
        {
        }
    }
}
