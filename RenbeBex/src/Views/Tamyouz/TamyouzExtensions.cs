using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace RenbeBex.Views.Tamyouz
{
    /// <summary>Collection helpers the Tamyouz pages use (ToInt/ToDecimal are core's, in ExtensionMethods).</summary>
    public static class TamyouzExtensions
    {
        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items) collection.Add(item);
        }
    }
}
