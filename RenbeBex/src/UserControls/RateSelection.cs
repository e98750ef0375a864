using System.Linq;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>A switch of ratings: Ids ("1,2,3") named by the comma-separated Names.</summary>
    public class RateSelection : SegmentedSwitch
    {
        public static readonly BindableProperty IdsProperty =
            BindableProperty.Create(nameof(Ids), typeof(string), typeof(RateSelection),
                propertyChanged: (b, o, n) => ((RateSelection)b).SetItems());

        public static readonly BindableProperty NamesProperty =
            BindableProperty.Create(nameof(Names), typeof(string), typeof(RateSelection),
                propertyChanged: (b, o, n) => ((RateSelection)b).SetItems());

        public string Ids
        {
            get => (string)GetValue(IdsProperty);
            set => SetValue(IdsProperty, value);
        }

        public string Names
        {
            get => (string)GetValue(NamesProperty);
            set => SetValue(NamesProperty, value);
        }

        private void SetItems()
        {
            // Items are rebuilt only once both strings are set. Until then any earlier Items stay.
            if (Ids == null || Names == null) return;
            // A trailing dot is dropped before splitting: "Bad, Fair, Good." gives Bad, Fair and
            // Good.
            var names = Names.TrimEnd('.').Split(',').Select(x => x.Trim()).ToArray();
            // Every Id must parse as an int, so an empty entry as in "1,,2" throws. An Id with no
            // name at its position shows its own text: Ids "1,2,3" with Names "Low,High" name the
            // third item "3".
            Items = Ids.Split(',').Select((id, i) => new Services.CommonContracts.LookupValue
            {
                Id = int.Parse(id.Trim()),
                Name = i < names.Length ? names[i] : id.Trim()
            }).ToList();
        }
    }
}
