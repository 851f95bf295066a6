//
// java.util.Vector.cs implementation
//
using System.Collections.Generic;

namespace java
{
	public class Vector<T> : List<T>
	{
		public Vector ()
		{
		}

		public Vector (IEnumerable<T> collection) : base (collection)
		{
		}

		public void add (T item)
		{
			Add (item);
		}
		
		public void clear ()
		{
			Clear ();
		}
		
		public T elementAt (int index)
		{
			return this [index];
		}
		
		public int size ()
		{
			return Count;
		}
		
		/// <summary>
		/// Reads the element and then removes it. An out-of-range index throws from elementAt
		/// before anything is removed.
		/// </summary>
		public T remove (int index)
		{
			T oldValue = elementAt (index);
			RemoveAt (index);
			return oldValue;
		}

        /// <summary>
        /// For Vector&lt;int&gt;, a call such as remove(3) resolves to remove(int index), because
        /// the int parameter is more specific than T.
        /// </summary>
        public bool remove(T item)
        {
            return base.Remove(item);
        }
		
		/// <summary>
		/// Throws ArgumentOutOfRangeException when the list is empty. firstElement behaves the same
		/// way.
		/// </summary>
		public T lastElement ()
		{
			return this [this.Count - 1];
		}
		
		public T get (int index)
		{
			return this [index];
		}
		
		public T firstElement ()
		{
			return this [0];
		}

		public void removeElementAt(int i) {
			base.RemoveAt(i);
		}
	}
}
