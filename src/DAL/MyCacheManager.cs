/*
 * Thin wrapper over the process-wide MemoryCache.Default. Values are stored under string keys with
 * an absolute expiry, and Get returns null once a key is missing or expired.
 */
using System;
using System.Runtime.Caching;

namespace DAL
{
    /// <summary>
    /// 内存缓存
    /// </summary>
    public static class MyCacheManager
    {
        public static object Get(string key)
        {
            return MemoryCache.Default.Get(key);
        }

        public static void Add(string key, object value, DateTime absoluteExpiration)
        {
            // Set overwrites an existing entry with the same key instead of failing.
            MemoryCache.Default.Set(key, value, new DateTimeOffset(absoluteExpiration));
        }

        public static void Add(string key, object value, TimeSpan expiration)
        {
            // The expiry is fixed at call time from local DateTime.Now, so it is absolute, not
            // sliding.
            Add(key, value, DateTime.Now.Add(expiration));
        }

        public static void Remove(string key)
        {
            MemoryCache.Default.Remove(key);
        }
    }
}
