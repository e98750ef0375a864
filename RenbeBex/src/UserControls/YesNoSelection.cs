using System.Collections.Generic;
using System.Linq;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>A two-item switch, Yes (Id 1) and No (Id 0), whose choice is IsYes (null until answered).</summary>
    public class YesNoSelection : SegmentedSwitch
    {
        /// <summary>
        /// TwoWay, and null until an item is picked or IsYes is set.
        /// </summary>
        public static readonly BindableProperty IsYesProperty =
            BindableProperty.Create(nameof(IsYes), typeof(bool?), typeof(YesNoSelection), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((YesNoSelection)b).SelectAnswer());

        public static readonly BindableProperty YesTextProperty =
            BindableProperty.Create(nameof(YesText), typeof(string), typeof(YesNoSelection), TranslateExtension.Translate("Yes"),
                propertyChanged: (b, o, n) => ((YesNoSelection)b).SetItems());

        public static readonly BindableProperty NoTextProperty =
            BindableProperty.Create(nameof(NoText), typeof(string), typeof(YesNoSelection), TranslateExtension.Translate("No"),
                propertyChanged: (b, o, n) => ((YesNoSelection)b).SetItems());

        public YesNoSelection()
        {
            // Builds the items with the default texts, since those defaults raise no callback.
            SetItems();
            // Any item other than Id 1 gives false. A cleared selection also gives false, not
            // null, because a null item's Id compared with 1 is false.
            ItemSelected += item => IsYes = item?.Id == 1;
        }

        public bool? IsYes
        {
            get => (bool?)GetValue(IsYesProperty);
            set => SetValue(IsYesProperty, value);
        }

        public string YesText
        {
            get => (string)GetValue(YesTextProperty);
            set => SetValue(YesTextProperty, value);
        }

        public string NoText
        {
            get => (string)GetValue(NoTextProperty);
            set => SetValue(NoTextProperty, value);
        }

        private void SetItems()
        {
            // New LookupValue objects replace the old items, so an earlier choice is restored from
            // IsYes afterwards.
            var wasChosen = SelectedItem != null;
            Items = new List<LookupValue> { new LookupValue { Id = 1, Name = YesText }, new LookupValue { Id = 0, Name = NoText } };
            if (wasChosen) SelectAnswer();
        }

        private void SelectAnswer()
        {
            // Null IsYes leaves the selection as it is. First always finds a match, since the
            // items hold Ids 1 and 0.
            if (IsYes != null) SelectedItem = Items.First(x => x.Id == (IsYes == true ? 1 : 0));
        }
    }
}
