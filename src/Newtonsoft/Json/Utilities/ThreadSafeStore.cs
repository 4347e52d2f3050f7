/*
 * Caches values from a creator function per key for concurrent readers. Get reads without locking.
 * On a miss, AddValue runs the creator outside the lock. Under the lock, it then copies the
 * dictionary, adds the entry and swaps in the new reference, so a reader never sees a dictionary
 * mid-change.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
  internal class ThreadSafeStore<TKey, TValue>
  {
    private Dictionary<TKey, TValue> _store;
    private readonly object _lock = new object();
    private readonly Func<TKey, TValue> _creator;

    public ThreadSafeStore(Func<TKey, TValue> creator)
    {
      if (creator == null)
        throw new ArgumentNullException("creator");
      this._creator = creator;
    }

    public TValue Get(TKey key)
    {
      if (this._store == null)
        return this.AddValue(key);
      TValue value;
      if (!this._store.TryGetValue(key, out value))
        return this.AddValue(key);
      return value;
    }

    private TValue AddValue(TKey key)
    {
      TValue value = this._creator(key);
      lock (this._lock)
      {
        if (this._store == null)
        {
          this._store = new Dictionary<TKey, TValue>();
          this._store[key] = value;
        }
        else
        {
          TValue storedValue;
          // Another thread may have stored this key first. Its value then wins and this one is
          // dropped, so the creator can run more than once per key.
          if (this._store.TryGetValue(key, out storedValue))
            return storedValue;
          Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(this._store);
          dictionary[key] = value;
          this._store = dictionary;
        }
        return value;
      }
    }
  }
}
