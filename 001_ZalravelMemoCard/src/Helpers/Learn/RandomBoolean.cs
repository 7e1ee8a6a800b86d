using System;

namespace Zalravel.MemoCard.Helpers.Learn
{
    /// <summary>
    /// Coin flip for the random reverse mode.
    /// </summary>
    public static class RandomBoolean
    {
        private static readonly Random Random = new Random();

        public static bool GetBoolean()
        {
            return Random.Next(2) == 0;
        }
    }
}
