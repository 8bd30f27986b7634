/*
 * Declares a typed key-value cache with plain reads, reads that take a loader for the entry,
 * writes with optional expiry, and removal of several keys in one call.
 */
using System;
using System.Threading.Tasks;

namespace AI.Enterprise.Security.Caching
{
    public interface ICacheProvider
    {
        T Get<T>(string key);

        T Get<T>(string key, Func<T> getEntries);

        Task<T> GetAsync<T>(string key, Func<Task<T>> getEntries);

        bool TryGet<T>(string key, out T entry);

        void Set<T>(string key, T entry);

        void Set<T>(string key, T entry, TimeSpan expiration);

        void Remove(params string[] keys);
    }
}
