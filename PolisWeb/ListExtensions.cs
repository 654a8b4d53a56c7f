using System;
using System.Collections.Generic;

namespace PolisWeb
{
    static class ListExtensions
    {
        /// <summary>
        /// Gli indici di tutti gli elementi che soddisfano la condizione, in ordine.
        /// </summary>
        public static List<int> FindIndexes<T>(this List<T> Lista, Predicate<T> Condizione)
        {
            List<int> Indici = new List<int>();
            for (int i = 0; i < Lista.Count; i++)
                if (Condizione(Lista[i]))
                    Indici.Add(i);
            return Indici;
        }
    }
}
