/*
 * Broadcast message carrying a user id and a token. MessagePack writes it by the integer keys
 * shown, so renumbering them breaks reading of messages already queued. The two-argument
 * constructor draws a new Guid message id.
 */
using System;
using MessagePack;
using Newtonsoft.Json;

namespace Messages.DataContracts.Queue
{
    [MessagePackObject(false)]
    public sealed class TokenRefreshMessage
        : BroadcastMessage
    {
        [Key(1)]
        public Guid UserId { get; }
        [Key(2)]
        public string Token { get; }

        [JsonConstructor]
        [SerializationConstructor]
        public TokenRefreshMessage(Guid id, Guid userId, string token)
            : base(id)
        {
            this.UserId = userId;
            this.Token = token;
        }

        public TokenRefreshMessage(Guid userId, string token) : this(Guid.NewGuid(), userId, token)
        {
        }

    }
}
