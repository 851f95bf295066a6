//
// java.util.ArrayList.cs implementation
//
using System.Collections.Generic;

namespace java
{
	/// <summary>
	/// List&lt;T&gt; with Java-style lowercase methods. add always returns true, and remove deletes
	/// the first equal item and reports whether one was found.
	/// </summary>
	public class ArrayList<T> : List<T>
	{
		public ArrayList ()
		{
		}
		
		public void clear ()
		{
			Clear ();
		}
		
		public bool add (T e)
		{
			Add (e);
			return true;
		}
		
		public bool remove (T e)
		{
			return Remove (e);
		}
	}
}
