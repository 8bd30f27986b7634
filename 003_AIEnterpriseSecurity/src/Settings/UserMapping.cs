/*
 * Maps a user field, written as its enum name, to a value with a canEdit flag; the JSON names are
 * camelCase.
 */
using Messages.DataContracts.Enums;

using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Settings
{
    public class UserMapping
    {
        [JsonProperty("field")]
        [JsonConverter(typeof(StringEnumConverter))]
        public UserMappingField Field { get; set; }

        [JsonProperty("value")]
        public string Value {  get; set; }

        [JsonProperty("canEdit")]
        public bool CanEdit { get; set; }
    }
}
