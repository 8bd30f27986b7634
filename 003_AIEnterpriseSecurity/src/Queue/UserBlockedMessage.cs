/*
 * Broadcast message carrying the id of a blocked user. By the using directives, JsonConstructor
 * here is System.Text.Json's attribute. The one-argument constructor assigns a fresh Guid message
 * id.
 */
using System;

using MessagePack;

using Messages.DataContracts.Queue;
using System.Text.Json.Serialization;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject(false)]
    public sealed class UserBlockedMessage
        : BroadcastMessage
    {
        [Key(1)]
        public Guid UserId { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public UserBlockedMessage(Guid id, Guid userId)
            : base(id)
        {
            this.UserId = userId;
        }

        public UserBlockedMessage(Guid userId) : this(Guid.NewGuid(), userId)
        {
        }
    }
}
