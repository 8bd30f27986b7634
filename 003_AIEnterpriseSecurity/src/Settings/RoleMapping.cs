/*
 * Maps the values of a named field to an optional global role id, serialized with camelCase JSON
 * names.
 */
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Settings
{
    public class RoleMapping
    {
        [JsonProperty("field")]
        public string Field { get; set; }

        [JsonProperty("values")]
        public string[] Values { get; set; }

        [JsonProperty("globalRoleId")]
        public long? GlobalRoleId {  get; set; }
    }
}
