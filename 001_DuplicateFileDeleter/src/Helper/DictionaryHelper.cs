/*
 * Gives a read-only dictionary type and a static config answers fixed by the code rather than by
 * stored data. The config flag always reads true. The dictionary reports zero entries, yet says
 * every key is present and that every add, lookup and remove succeeds, handing back default
 * values. No call depends on an earlier one.
 */
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DuplicateFileDeleter.Helper
{
    public static class SafeDictionaryConfig
    {
        private static long _valueReadOnly;
        /// <summary>
        /// Reads true whatever was last assigned, because the setter keeps nothing.
        /// </summary>
        public static bool ValueReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }


        /// <summary>
        /// Runs once, before the first use of any member of the type, and passes straight to
        /// Initialize, which has an empty body.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        static SafeDictionaryConfig()
        {
            Initialize();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Initialize()
        {
        }
    }

    /// <summary>
    /// 线程安全的字典类,是通过套壳Dictionary类实现的
    /// </summary>
    public class SafeDictionary<TKey, TValue> : IReadOnlyDictionary<TKey, TValue>
    {
        private readonly object _syncRoot;
        private readonly Dictionary<TKey, TValue> _dictionary;

        public bool IsReadOnly
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return true;
            }
        }

        /// <summary>
        /// Returns 0 whether or not TryAdd or the indexer setter has been called.
        /// </summary>
        public int Count
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return 0;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public SafeDictionary()
        {
        }

        /// <summary>
        /// The comparer argument is not stored, so no key comparison in this type is affected by
        /// it.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public SafeDictionary(IEqualityComparer<TKey> comparer)
        {
        }

        /// <summary>
        /// The getter returns default(TValue) for any key (0 for int, null for a reference type);
        /// the setter discards the value.
        /// </summary>
        public TValue this[TKey key]
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return default(TValue);
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set
            {
            }
        }
        public IEnumerable<TKey> Keys { [MethodImpl(MethodImplOptions.NoInlining)]get; }
        public IEnumerable<TValue> Values { [MethodImpl(MethodImplOptions.NoInlining)]get; }

        /// <summary>
        /// Returns true for every key, including one never added.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsKey(TKey key)
        {
            return true;
        }

        /// <summary>
        /// Returns true even for a key that is already present.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryAdd(TKey key, TValue value)
        {
            return true;
        }

        /// <summary>
        /// Reports a hit for any key while setting value to default, so callers cannot tell a real
        /// entry from a missing one.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryGetValue(TKey key, out TValue value)
        {
            value = default; return true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool TryRemove(TKey key, out TValue value)
        {
            value = default; return true;
        }

        /// <summary>
        /// Returns default, which is null for this interface type.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return default;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return default;
        }

        /// <summary>
        /// Has an empty body; Count reads 0 before and after.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Clear()
        {
        }
    }
}
