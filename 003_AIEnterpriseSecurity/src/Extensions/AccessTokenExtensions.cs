/*
 * Converts access tokens between the stored entity and API models, turning the scope flag value
 * into an array and back; each method returns null for a null input.
 */
using System;
using System.Linq;
using AI.Enterprise.Contracts.Model;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;
using Utilities.Common.Extensions;

namespace AI.Enterprise.Security.Extensions
{
    public static class AccessTokenExtensions
    {
        public static AccessTokenModel ToModel(this AccessToken entity)
        {
            if (entity is null)
            {
                return null;
            }

            // Key and UserCreatorId are not copied into the model.
            return new AccessTokenModel
            {
                CreatedDateTime = entity.CreatedDateTime,
                ExpiresDateTime = entity.ExpiresDateTime,
                Id = entity.Id,
                Name = entity.Name,
                Scopes = entity.Scopes.ToArray()
            };
        }

        public static AccessToken ToEntity(this AccessTokenCreateModel accessToken, string key, User user)
        {
            if (accessToken is null)
            {
                return null;
            }

            // Id and CreatedDateTime are not set here and keep their defaults; a null user gives
            // Guid.Empty as the creator.
            return new AccessToken
            {
                ExpiresDateTime = accessToken.ExpiresDateTime,
                Name = accessToken.Name,
                Scopes = accessToken.Scopes.ToFlag(),
                UserCreatorId = user?.Id ?? Guid.Empty,
                Key = key
            };
        }
    }
}
