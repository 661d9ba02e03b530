/*
 * Caches values made by a creator function per key so that reads need no lock. Get looks the key
 * up without locking and, on a miss, AddValue builds the value and publishes it under the lock.
 * The dictionary is replaced, never changed in place, so an unlocked reader never sees a
 * dictionary mid-update.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
  internal class ThreadSafeStore<TKey, TValue>
  {
    private Dictionary<TKey, TValue> _store;
    private readonly Func<TKey, TValue> _creator;
    private readonly object _lock = new object();

    public ThreadSafeStore(Func<TKey, TValue> creator)
    {
      // A null creator is rejected here, so Get never has to check it.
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
      // The creator runs outside the lock, so two threads missing the same key may both run it;
      // only one result is kept.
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
          TValue existing;
          // If another thread stored the key first, its value wins and the one built here is
          // dropped, so every caller gets the same instance.
          if (this._store.TryGetValue(key, out existing))
            return existing;
          // Copy-on-write: the copy gets the new entry before it replaces _store, so concurrent
          // unlocked readers keep a complete dictionary.
          Dictionary<TKey, TValue> store = new Dictionary<TKey, TValue>(this._store);
          store[key] = value;
          this._store = store;
        }
        return value;
      }
    }
  }
}
