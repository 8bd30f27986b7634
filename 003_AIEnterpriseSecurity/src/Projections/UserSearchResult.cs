/*
 * Value type pairing a user with a Levenshtein distance. Sorting follows the user's own ordering
 * and ignores the distance, while equality and hashing use both. Two results can therefore compare
 * as 0 yet be unequal.
 */
using System;
using AI.Common;
using AI.Enterprise.Contracts.Model;
using Newtonsoft.Json;

namespace AI.Enterprise.Security.Projections
{
    public struct UserSearchResult
        : IComparable<UserSearchResult>
        , IEquatable<UserSearchResult>
    {
        public static bool operator ==(UserSearchResult a, UserSearchResult b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(UserSearchResult a, UserSearchResult b)
        {
            return !(a == b);
        }

        public User User { get; }

        public double LevenshteinDistance { get; }

        /// <summary>
        /// A result built from a user alone gets distance 0.
        /// </summary>
        public UserSearchResult(User user) : this(user, 0)
        {
        }

        [JsonConstructor]
        public UserSearchResult(User user, double levenshteinDistance)
        {
            this.User = user;
            this.LevenshteinDistance = levenshteinDistance;
        }


        public int CompareTo(UserSearchResult other)
        {
            return this.User.CompareTo(other.User);
        }

        public override bool Equals(object obj)
        {
            return obj is UserSearchResult other && this.Equals(other);
        }

        /// <summary>
        /// double.Equals treats NaN as equal to NaN, so two results with NaN distance and equal
        /// users are equal.
        /// </summary>
        public bool Equals(UserSearchResult other)
        {
            return this.User.Equals(other.User)
                && this.LevenshteinDistance.Equals(other.LevenshteinDistance);
        }

        /// <summary>
        /// Combines the same two members that Equals uses, so equal values get equal hashes.
        /// </summary>
        public override int GetHashCode()
        {
            return (int)new AI.Common.HashCode(-2123818263)
               .Add(this.User)
               .Add(this.LevenshteinDistance);
        }
    }
}
