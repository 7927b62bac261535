/*
 * Orders items so each dependency comes before the items that depend on it, using a depth-first
 * walk that appends an item only after its dependencies. Dependencies missing from the source are
 * included too.
 */
using System;
using System.Collections.Generic;

namespace MyWebWindow.Extensions
{
    public static class EnumerableExtensions
    {
        public static IEnumerable<T> TopologicalSort<T>(this IEnumerable<T> source,
          Func<T, IEnumerable<T>> dependencies, bool throwOnCycle = false)
        {
            var sorted = new List<T>();
            var visited = new HashSet<T>();

            foreach (var item in source)
                Visit(item, visited, sorted, dependencies, throwOnCycle);

            return sorted;
        }

        private static void Visit<T>(T item, HashSet<T> visited, List<T> sorted,
          Func<T, IEnumerable<T>> dependencies, bool throwOnCycle)
        {
            if (!visited.Contains(item))
            {
                visited.Add(item);

                foreach (var dep in dependencies(item))
                    Visit(dep, visited, sorted, dependencies, throwOnCycle);

                sorted.Add(item);
            }
            else
            {
                // An item that is visited but not yet sorted is still on the current walk, so
                // reaching it again means a cycle. Without throwOnCycle the cycle is skipped
                // silently.
                if (throwOnCycle && !sorted.Contains(item))
                    throw new Exception("Cyclic dependency found");
            }
        }
    }
}
