/*
 * Broadcast message carrying the cache keys to reset. The one-argument constructor gives each new
 * message a fresh Guid id, while the other restores a deserialized message's id.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject(false)]
    public sealed class CacheResetMessage
        : BroadcastMessage
    {
        [Key(1)]
        public string[] CacheKeys { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public CacheResetMessage(Guid id, string[] cacheKeys)
            : base(id)
        {
            this.CacheKeys = cacheKeys;
        }

        public CacheResetMessage(string[] cacheKeys) : this(Guid.NewGuid(), cacheKeys)
        {
        }
    }
}
