/*
 * Transfer form of Role whose permissions are an array serialized as enum names; RoleExtensions
 * converts between it and the stored flag value.
 */
using AI.Enterprise.Contracts.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Entities
{
    public class RoleModel
    {
        public long Id { get; set; }

        public string Name { get; set; }

        public bool IsAdmin { get; set; }

        public bool IsGlobal { get; set; }

        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermissionType[] Permissions { get; set; }
    }
}
