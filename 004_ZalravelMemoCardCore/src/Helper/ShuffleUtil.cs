/*
 * Randomly reorders a list in place by repeatedly drawing elements into a temporary list and
 * copying them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Zalravel.MemoCard.Core.Helper
{
	public static class ShuffleUtil
	{
		/// <summary>
		/// Mutates and returns the same list instance. A shuffle count of zero or less returns it
		/// unchanged.
		/// </summary>
		public static List<T> ShuffleList<T>(this List<T> listToShuffle, int numberOfTimesToShuffle = 5)
		{
			Random rnd = new Random();

			var shuffeledList = new List<T>();

			for (int i = 0; i < numberOfTimesToShuffle; i++)
			{
				while (listToShuffle.Count > 0)
				{
					// Add a random element of
					// listToShuffle to shuffeledList
					var index = rnd.Next(listToShuffle.Count);
					shuffeledList.Add(listToShuffle[index]);

					// Remove the added element
					// from listToShuffle
					listToShuffle.RemoveAt(index);
				}
				// Each pass empties the input, so refilling it from the drawn order before
				// clearing is what keeps the elements.
				listToShuffle.AddRange(shuffeledList);
				shuffeledList.Clear();
			}
			return listToShuffle;
		}
	}
}
