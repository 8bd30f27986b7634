/*
 * Carries one authentication session: user, provider and scope, return URL and tokens; scope and
 * scheme serialize as enum names.
 */
using System;
using AI.Enterprise.Contracts;
using AI.Enterprise.Contracts.Model;
using Messages.DataContracts.Enums;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Contracts
{
    public class AuthSession : IAuthSession
    {
        /// <summary>
        /// StartDate is set only here and is not serialized, so a session read back from JSON
        /// through this constructor gets the time of deserialization, in UTC.
        /// </summary>
        public AuthSession()
        {
            StartDate = DateTime.UtcNow;
        }

        public Guid Id { get; set; }

        public Guid? ProviderId { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AuthScopeType ScopeType { get; set; }

        [JsonConverter(typeof(StringEnumConverter))]
        public AuthProviderScheme? Scheme { get; set; }

        public User User { get; set; }

        [JsonIgnore]
        public DateTime StartDate { get; }

        /// <summary>
        /// Exposed starts false, and Expose is the only way to change it, one way, to true; it is
        /// not serialized.
        /// </summary>
        [JsonIgnore]
        public bool Exposed { get; private set; }

        public string ReturnUrl { get; set; }

        public InternalAuthToken InternalToken { get; set; }

        [JsonIgnore]
        public IAuthToken ExternalToken { get; set; }

        public void Expose()
        {
            Exposed = true;
        }
    }
}
