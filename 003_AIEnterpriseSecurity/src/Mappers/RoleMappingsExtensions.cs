/*
 * Converts role mappings between the settings model and the stored entity, where the value list is
 * kept as one ", "-joined string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Settings;

namespace AI.Enterprise.Security.Mappers
{
    public static class RoleMappingsExtensions
    {
        private const string _separator = ", ";

        public static RoleMapping MapFromEntity(this RoleMappingsEntity entity, RoleMapping mapping = null)
        {
            if (entity is null)
            {
                return null;
            }

            mapping ??= new RoleMapping();
            mapping.Field = entity.Field;
            // RemoveEmptyEntries means a stored empty string reads back as an empty array, not
            // null; a value that itself contains ", " comes back as two values.
            mapping.Values = entity.Values?.Split(new[] { _separator }, StringSplitOptions.RemoveEmptyEntries);
            mapping.GlobalRoleId = entity.GlobalRoleId;

            return mapping;
        }

        public static RoleMappingsEntity MapToEntity(this RoleMapping mapping, RoleMappingsEntity entity = null, long? providerId = null)
        {
            if (mapping is null)
            {
                return null;
            }

            entity ??= new RoleMappingsEntity();
            entity.Field = mapping.Field;
            // Null Values is stored as the empty string, and ["a", "b"] becomes "a, b". A null
            // providerId stores 0.
            entity.Values = string.Join(_separator, mapping.Values ?? new string[0]);
            entity.GlobalRoleId = mapping.GlobalRoleId;
            entity.AuthProviderId = providerId ?? 0;

            return entity;
        }

        public static string[] GetMappingFields(this IEnumerable<RoleMapping> roleMappings)
        {
            // Null input gives null; mappings with a blank field or null values are left out.
            return roleMappings?
                .Where(x => !string.IsNullOrWhiteSpace(x.Field))
                .Where(x => x.Values != null)
                .Select(x => x.Field)
                .ToArray();
        }
    }
}
