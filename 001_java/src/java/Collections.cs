//
// java.util.Collections.cs implementation
//
using System.Collections.Generic;

namespace java
{
	public class Collections
	{
		public Collections ()
		{
		}

		/// <summary>
		/// Sorts in place by exchange: each position i swaps in any later element that compares
		/// smaller. This takes O(n²) comparisons. Equal items can change order: [2a, 2b, 1] becomes
		/// [1, 2b, 2a].
		/// </summary>
		public static void sort<T> (List<T> list, IComparer<T> comparer)
		{
			for (int i = 0; i < list.Count - 1; i++) {
				for (int j = i + 1; j < list.Count; j++) {
					if (comparer.Compare (list [i], list [j]) > 0) {
						T tmp = list [i];
						list [i] = list [j];
						list [j] = tmp;
					}
				}
			}
		}
	}
}
