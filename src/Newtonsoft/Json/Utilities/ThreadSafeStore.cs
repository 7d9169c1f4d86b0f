/*
 * Lazily caches the value a creator function computes for each key. Reads take no lock. Writes
 * copy the dictionary under a lock and then swap the reference, so a reader always sees a complete
 * dictionary that no longer changes.
 */
using System;
using System.Collections.Generic;

namespace Newtonsoft.Json.Utilities
{
	internal class ThreadSafeStore<TKey, TValue>
	{
		public ThreadSafeStore(Func<TKey, TValue> creator)
		{
			if (creator == null)
			{
				throw new ArgumentNullException("creator");
			}
			this._creator = creator;
		}

		public TValue Get(TKey key)
		{
			Dictionary<TKey, TValue> dictionary = this._store;
			TValue result;
			if (dictionary == null || !dictionary.TryGetValue(key, out result))
			{
				return this.AddValue(key);
			}
			return result;
		}

		private TValue AddValue(TKey key)
		{
			// The creator runs outside the lock, so two threads may compute the same key; the
			// first stored value is kept and returned to both.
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
					TValue result;
					if (this._store.TryGetValue(key, out result))
					{
						return result;
					}
					Dictionary<TKey, TValue> dictionary = new Dictionary<TKey, TValue>(this._store);
					dictionary[key] = value;
					this._store = dictionary;
				}
			}
			return value;
		}

		private Dictionary<TKey, TValue> _store;

		private readonly object _lock = new object();

		private readonly Func<TKey, TValue> _creator;
	}
}
