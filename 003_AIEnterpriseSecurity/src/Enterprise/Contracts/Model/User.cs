using System;

namespace AI.Enterprise.Contracts.Model
{
    /// <summary>
    /// A user account; AuthProvider is set for users that come from an external provider.
    /// </summary>
    public class User : IComparable<User>
    {
        public User(string login, string name, bool isRoot)
        {
            Login = login;
            Name = name;
            IsRoot = isRoot;
        }

        public Guid Id { get; set; }

        public string Login { get; set; }

        public string Name { get; set; }

        public string Email { get; set; }

        public bool IsRoot { get; set; }

        public bool IsExternal { get; set; }

        public bool IsActive { get; set; }

        public bool NeedChangePassword { get; set; }

        public AuthProvider AuthProvider { get; set; }

        public DateTime? LastLoginDate { get; set; }

        /// <summary>
        /// Orders by Name, ordinal and case-sensitive; a null Name sorts first.
        /// </summary>
        public int CompareTo(User other) =>
            string.Compare(Name, other?.Name, StringComparison.Ordinal);
    }
}
