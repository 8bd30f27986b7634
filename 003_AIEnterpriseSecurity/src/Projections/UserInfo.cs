/*
 * User summary pairing membership data fixed in the constructor with name, email, authentication
 * and active flag, which are set afterwards.
 */
using System;
using System.Collections.Generic;

using Newtonsoft.Json;

namespace AI.Enterprise.Security.Projections
{
    public sealed class UserInfo
        : IComparable<UserInfo>
    {
        [JsonConstructor]
        public UserInfo(Guid userId, GlobalMemberInfo globalMemberInfo, IReadOnlyCollection<ProjectMemberInfo> projectMemberInfos)
        {
            this.UserId = userId;

            this.GlobalMemberInfo = globalMemberInfo;
            // A null list becomes an empty array, so callers can enumerate it without checking.
            this.ProjectMemberInfos = projectMemberInfos ?? Array.Empty<ProjectMemberInfo>();
        }

        public Guid UserId { get; }

        public string Name {
            get; set;
        }

        public string Email { get; set; }

        public string Authentication { get; set; }

        public bool IsActive { get; set; }

        public GlobalMemberInfo GlobalMemberInfo { get; }

        public IReadOnlyCollection<ProjectMemberInfo> ProjectMemberInfos { get; }

        /// <summary>
        /// Orders by Name with ordinal comparison. "Zed" sorts before "adam" because uppercase code
        /// points are lower, and a null Name sorts first.
        /// </summary>
        public int CompareTo(UserInfo other)
        {
            return string.Compare(this.Name, other.Name, StringComparison.Ordinal);
        }
    }
}
