/*
 * Transfer form of ProjectPermissions that holds permissions as an array, with each element
 * written to JSON as its enum name rather than a number.
 */
using System;
using AI.Enterprise.Contracts.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace AI.Enterprise.Security.Entities
{
    public class ProjectPermissionsModel
    {
        public long Id { get; set; }

        public Guid ProjectId { get; set; }

        public long RoleId { get; set; }

        [JsonProperty(ItemConverterType = typeof(StringEnumConverter))]
        public PermissionType[] Permissions { get; set; }
    }
}
