/*
 * Converts user mappings between the settings model and the entity, and collects comma-separated
 * mapping values for chosen fields.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Settings;
using Messages.DataContracts.Enums;

namespace AI.Enterprise.Security.Mappers
{
    public static class UserMappingsExtensions
    {
        public static UserMapping MapFromEntity(this UserMappingsEntity entity, UserMapping mapping = null)
        {
            if (entity is null)
            {
                return null;
            }

            mapping ??= new UserMapping();
            mapping.Field = entity.Field;
            mapping.Value = entity.Value;

            return mapping;
        }

        public static UserMappingsEntity MapToEntity(this UserMapping mapping, UserMappingsEntity entity = null, long? providerId = null)
        {
            if (mapping is null)
            {
                return null;
            }

            entity ??= new UserMappingsEntity();
            entity.Field = mapping.Field;
            entity.Value = mapping.Value;
            // A null providerId is stored as 0.
            entity.AuthProviderId = providerId ?? 0;

            return entity;
        }

        public static string[] GetMappingValues(this IEnumerable<UserMapping> userMappings, params UserMappingField[] fields)
        {
            // Null or empty fields selects every mapping, and blank values are skipped. All
            // whitespace is stripped before splitting, so " a, b " gives ["a", "b"], while "a,,b"
            // yields an empty entry between them. Null userMappings throws ArgumentNullException
            // from Where.
            return userMappings
                .Where(x => fields == null ||
                            fields.Length == 0 ||
                            fields.Any(y => y == x.Field))
                .Where(x => !string.IsNullOrWhiteSpace(x.Value))
                .SelectMany(x => Regex.Replace(x.Value, "\\s", "", RegexOptions.Compiled).Split(','))
                .ToArray();
        }
    }
}
