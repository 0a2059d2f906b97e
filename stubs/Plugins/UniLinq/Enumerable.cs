// Stand-in for UniLinq (Unity's LINQ port): the operators the game calls, forwarded to System.Linq
using System.Collections.Generic;

namespace UniLinq
{
	public static class Enumerable
	{
		public static TSource First<TSource>(this IEnumerable<TSource> source)
		{
			return System.Linq.Enumerable.First(source);
		}

		public static List<TSource> ToList<TSource>(this IEnumerable<TSource> source)
		{
			return System.Linq.Enumerable.ToList(source);
		}

		public static bool SequenceEqual<TSource>(this IEnumerable<TSource> first, IEnumerable<TSource> second)
		{
			return System.Linq.Enumerable.SequenceEqual(first, second);
		}
	}
}
