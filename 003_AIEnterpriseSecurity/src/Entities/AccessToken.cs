/*
 * Stored access token record. Scopes is one flag value that AccessTokenExtensions converts to and
 * from the model's array, and UserCreatorId is Guid.Empty when no user was given.
 */
using System;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class AccessToken : Entity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Key { get; set; }

        public DateTime ExpiresDateTime { get; set; }

        public DateTime CreatedDateTime { get; set; }

        public Guid UserCreatorId { get; set; }

        public AccessTokenScopeType Scopes { get; set; }
    }
}
