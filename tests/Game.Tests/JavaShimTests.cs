using System.Collections.Generic;
using Xunit;

namespace Game.Tests
{
	public class JavaShimTests
	{
		// SequenceList orders its members through java.Collections.sort with a comparator.
		[Fact]
		public void CollectionsSortOrdersByComparer()
		{
			var list = new List<int> { 5, 1, 4, 2, 3 };
			java.Collections.sort(list, Comparer<int>.Create((a, b) => b.CompareTo(a)));
			Assert.Equal(new[] { 5, 4, 3, 2, 1 }, list);
		}
	}
}
