//
// java.util.HashMap.cs implementation
//
using System.Collections.Generic;

namespace java
{
	public class HashMap<K, V> : Dictionary<K, V>
	{
		public HashMap ()
		{
		}
		
		/// <summary>
		/// Overwrites the value for an existing key and adds a missing key, so a duplicate key
		/// never throws here.
		/// </summary>
		public void put (K key, V value)
		{
			if (ContainsKey (key)) {
				this [key] = value;
			} else {
				this.Add (key, value);
			}
		}
		
		/// <summary>
		/// The indexer throws KeyNotFoundException for a missing key. It does not return a default.
		/// </summary>
		public V get (K key)
		{
			return this [key];
		}
		
		public int size ()
		{
			return Count;
		}

		/// <summary>
		/// Returns the dictionary's live key and value views rather than copies.
		/// </summary>
		public Dictionary<K,V>.KeyCollection keySet() {
			return this.Keys;
		}

		public Dictionary<K,V>.ValueCollection values() {
			return this.Values;
		}

		public bool containsKey(K key) {
			return this.ContainsKey(key);
		}
	}
}
