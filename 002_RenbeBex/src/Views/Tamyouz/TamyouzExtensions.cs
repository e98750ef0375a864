using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;

namespace RenbeBex.Views.Tamyouz
{
    /// <summary>Conversions and collection helpers the Tamyouz pages use; text that is no number gives 0.</summary>
    public static class TamyouzExtensions
    {
        public static int ToInt(this string value)
            => int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var result) ? result : 0;

        public static decimal ToDecimal(this string value)
            => decimal.TryParse(value, NumberStyles.Number, CultureInfo.InvariantCulture, out var result) ? result : 0;

        public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
        {
            if (items == null) return;
            foreach (var item in items) collection.Add(item);
        }
    }
}
