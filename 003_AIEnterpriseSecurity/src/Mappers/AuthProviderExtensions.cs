/*
 * Copies the identity fields of auth providers between the AuthProvider contract and the
 * AuthProviderEntity persistence type, in both directions. Each method fills a target the caller
 * passes in, so an existing entity can be updated in place; otherwise it creates a new one. A null
 * source yields null.
 */
using AI.Enterprise.Contracts;
using AI.Enterprise.Security.Entities;
using AI.Enterprise.Security.Model;

namespace AI.Enterprise.Security.Mappers
{
    public static class AuthProviderExtensions
    {
        public static AuthProvider MapFromEntity(this AuthProviderEntity entity, AuthProvider provider = null)
        {
            // Returns null even when a target was passed, and leaves that target unchanged.
            if (entity == null) return null;

            if (provider == null) provider = new AuthProvider();

            provider.Id = entity.Id;
            provider.SettingsId = entity.SettingsId;
            provider.Name = entity.Name;
            provider.Scheme = entity.Scheme;
            provider.Enabled = entity.Enabled;
            return provider;
        }

        public static AuthProviderEntity MapToEntity(this AuthProvider provider, AuthProviderEntity entity = null)
        {
            if (provider == null) return null;

            if (entity == null) entity = new AuthProviderEntity();

            entity.Id = provider.Id;
            entity.SettingsId = provider.SettingsId;
            entity.Name = provider.Name;
            entity.Scheme = provider.Scheme;
            entity.Enabled = provider.Enabled;
            return entity;
        }

        /// <summary>
        /// Builds an entity from the editable base model. The providerId argument goes into
        /// SettingsId and Id is left untouched, so an existing entity keeps its Id. Settings and
        /// mappings aren't copied.
        /// </summary>
        public static AuthProviderEntity MapToEntity(
            this AuthProviderBaseModel provider,
            System.Guid providerId,
            AuthProviderEntity entity = null)
        {
            if (provider == null) return null;

            if (entity == null) entity = new AuthProviderEntity();

            entity.SettingsId = providerId;
            entity.Name = provider.Name;
            entity.Scheme = provider.Scheme;
            entity.Enabled = provider.Enabled;

            return entity;
        }
    }
}
