/*
 * Broadcast message carrying the id of a newly created user. The one-argument constructor assigns
 * a fresh Guid message id, and the other restores one when deserializing.
 */
using System;

using MessagePack;

using Messages.DataContracts.Queue;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Queue
{
    [MessagePackObject(false)]
    public sealed class UserCreatedMessage
        : BroadcastMessage
    {
        [Key(1)]
        public Guid UserId { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public UserCreatedMessage(Guid id, Guid userId)
            : base(id)
        {
            this.UserId = userId;
        }

        public UserCreatedMessage(Guid userId) : this(Guid.NewGuid(), userId)
        {
        }
    }
}
