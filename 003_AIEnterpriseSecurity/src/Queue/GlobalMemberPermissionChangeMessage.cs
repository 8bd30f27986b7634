/*
 * Broadcast message saying one user's global permission changed by the given action. MessagePack
 * serializes it as an array by the integer keys. The two-argument constructor gives each new
 * message a fresh Guid id; the other restores a received id.
 */
using System;
using AI.Enterprise.Security.Entities;
using MessagePack;
using Messages.DataContracts.Queue;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject(false)]
    public sealed class GlobalMemberPermissionChangeMessage
        : BroadcastMessage
    {
        [Key(1)]
        public Guid UserId { get; }

        [Key(2)]
        public PermissionAction Action { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public GlobalMemberPermissionChangeMessage(Guid id, Guid userId, PermissionAction action) : base(id)
        {
            this.UserId = userId;
            this.Action = action;
        }

        public GlobalMemberPermissionChangeMessage(Guid userId, PermissionAction action) : this(Guid.NewGuid(),
            userId, action)
        {
        }
    }
}
