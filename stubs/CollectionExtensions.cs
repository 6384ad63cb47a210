// Stand-in for Prism 6's AddRange extension on collections, which no package registry serves here.
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace Prism.Mvvm
{
    public static class CollectionExtensions
    {
        /// <summary>
        /// Adds each item in order, so an observable collection raises one change per item.
        /// </summary>
        public static Collection<T> AddRange<T>(this Collection<T> collection, IEnumerable<T> items)
        {
            foreach (var item in items) collection.Add(item);
            return collection;
        }
    }
}
