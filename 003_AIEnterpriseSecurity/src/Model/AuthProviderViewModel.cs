/*
 * Adds the provider's Guid identifier, serialized as "id", to the editable base model's
 * properties.
 */
using System;

using AI.Enterprise.Security.Settings;

using Messages.DataContracts.Enums;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Model
{
    public class AuthProviderViewModel : AuthProviderBaseModel
    {
        [JsonProperty("id")]
        public Guid Id { get; set; }
    }
}
