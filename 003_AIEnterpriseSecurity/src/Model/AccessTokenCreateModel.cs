/*
 * Request body for creating an access token: name, expiry and scopes, with each scope serialized
 * as its enum name instead of a number.
 */
using System;

using AI.Enterprise.Security.Entities;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Model
{
    public class AccessTokenCreateModel
    {
        public string Name { get; set; }
        public DateTime ExpiresDateTime { get; set; }

        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public AccessTokenScopeType[] Scopes { get; set; }
    }
}
