using System;
using System.Collections.Generic;
using System.Linq;

namespace Utilities.Common.Extensions
{
    /// <summary>
    /// Converts between a flags value and the array of the flags it holds.
    /// </summary>
    public static class FlagsExtensions
    {
        /// <summary>
        /// The defined non-zero values set in value; None gives an empty array.
        /// </summary>
        public static T[] ToArray<T>(this T value) where T : struct, Enum =>
            Enum.GetValues(typeof(T)).Cast<T>()
                .Where(flag => Convert.ToInt64(flag) != 0 && value.HasFlag(flag))
                .ToArray();

        /// <summary>
        /// The union of the values; null or empty gives the zero value.
        /// </summary>
        public static T ToFlag<T>(this IEnumerable<T> values) where T : struct, Enum =>
            (T)Enum.ToObject(typeof(T), (values ?? Enumerable.Empty<T>()).Aggregate(0L, (union, flag) => union | Convert.ToInt64(flag)));
    }
}
