/*
 * Declares an asynchronous cache for permission data with loader-backed reads, key resets and a
 * call that subscribes to notifications.
 */
using System;
using System.Threading.Tasks;

namespace AI.Enterprise.Security.Caching
{
    public interface IPermissionsCacheManager
    {
        Task<T> GetCachedAsync<T>(string key, Func<Task<T>> getEntries);

        Task ResetCachedAsync(params string[] keys);

        Task SubscribeToNotificationsAsync();
    }
}
