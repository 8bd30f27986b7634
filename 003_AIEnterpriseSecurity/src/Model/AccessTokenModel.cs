/*
 * Describes an access token: its id, name, creation and expiry times, the user who created it, and
 * scopes written as enum names rather than numbers.
 */
using System;

using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Model
{
    public class AccessTokenModel
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public DateTime ExpiresDateTime { get; set; }
        public DateTime CreatedDateTime { get; set; }

        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public AccessTokenScopeType[] Scopes { get; set; }

        public User Creator { get; set; }
    }
}
