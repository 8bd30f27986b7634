/*
 * Stored user record with name, email and login; root, external, active and password-change
 * switches; its auth provider; and creation, modification and last-login times. LastLoginDate is
 * the only nullable time.
 */
using System;
using AI.Enterprise.Contracts.Entities;

namespace AI.Enterprise.Security.Entities
{
    public class UserEntity : Entity
    {
        public Guid Id { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public string Login { get; set; }

        public bool IsRoot { get; set; }

        public bool IsExternal { get; set; }

        public bool IsActive { get; set; }

        public bool NeedChangePassword { get; set; }

        public AuthProviderEntity AuthProvider { get; set; }

        public DateTime? LastLoginDate { get; set; }

        public DateTime CreatedDate { get; set; }

        public DateTime ModifiedDate { get; set; }
    }
}
