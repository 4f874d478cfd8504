using System.Collections.Generic;

namespace FenviTor.Extensions
{
    public static class ListExtensions
    {
        private static readonly System.Random randomizer = new System.Random();

        /// <summary>
        /// Puts the elements of the list in a random order, in place (Fisher-Yates).
        /// </summary>
        public static void Shuffle<T>(this IList<T> list)
        {
            for (int i = list.Count - 1; i > 0; i--)
            {
                int j = randomizer.Next(i + 1);
                T value = list[j];
                list[j] = list[i];
                list[i] = value;
            }
        }
    }
}
