/*
 * Lets the user pick one LookupValue from a list and shows the choice in a label. On opening, it
 * can fetch a fresh list through a bound async function, shown behind a loading popup. It then
 * marks the current entry and shows the options either as a popup or as a pushed page, depending
 * on a shared flag. Picking an entry sets SelectedItem, whose change callback raises
 * SelectedItemChanged and updates the label. Items and SelectedItem bind two-way, so the loaded
 * list and the choice flow back to the binding source.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Views;
using Rg.Plugins.Popup.Services;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    public class ItemPicker: SelectionControl
    {
        /// <summary>
        /// Replaced with the loader's result every time the picker opens while LoadItemsFunction is
        /// set.
        /// </summary>
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(
      propertyName: "Items",
      returnType: typeof(List<LookupValue>),
      declaringType: typeof(ItemPicker),
      defaultValue: null,
      defaultBindingMode: BindingMode.TwoWay);

        /// <summary>
        /// Every change is routed through OnSelectedOptionChanged, so the label and the
        /// SelectedItemChanged event follow both user picks and values set from the binding source.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(
     propertyName: "SelectedItem",
     returnType: typeof(LookupValue),
     declaringType: typeof(ItemPicker),
     defaultValue: null,
     defaultBindingMode: BindingMode.TwoWay,
     propertyChanged: OnSelectedOptionChanged);

        /// <summary>
        /// When this is null, the picker opens with whatever Items already holds.
        /// </summary>
        public static readonly BindableProperty LoadItemsFunctionProperty = BindableProperty.Create(
    propertyName: "LoadItemsFunction",
    returnType: typeof(Func<Task<LookupListResultG>>),
    declaringType: typeof(ItemPicker),
    defaultValue: null,
    defaultBindingMode: BindingMode.TwoWay);


        public static readonly BindableProperty IsCachingResultProperty = BindableProperty.Create(
          nameof(IsCachingResult),
          typeof(bool),
          typeof(ItemPicker),
          false,
          defaultBindingMode: BindingMode.TwoWay);
        public override bool IsItemSelected => SelectedItem != null;


        public override event Action SelectedItemChanged;

        /// <summary>
        /// The outer catch discards any exception, so a failure while building or showing the
        /// options page ends the call with nothing shown.
        /// </summary>
        protected override async void OpenSelectionPopup()
        {
            try
            {
                if (LoadItemsFunction != null)
                {

                    try
                    {
                        await LoadingPopup.Show("Download options...".Translate());
                        var added = await LoadItemsFunction();
                        // A null result or null ResultObject returns before any page opens; the
                        // finally block still hides the loading popup.
                        if (added?.ResultObject == null)
                        {
                            return;
                        }

                        Items = added.ResultObject;
                    }
                    catch (Exception exception)
                    {
                        // After the alert, execution goes on past this block, so the page opens
                        // with the previous Items.
                        await UserDialogs.Instance.NewAlertAsync(exception.Message, "Error".Translate(), "OK".Translate());
                    }
                    finally
                    {
                        await LoadingPopup.Hide();

                    }
                }

                // Matching by Name lets a freshly loaded list find the entry that equals the
                // current selection. When SelectedItem is null, no entry matches and selectedItem
                // stays null.
                var selectedItem = Items?.FirstOrDefault(x => SelectedItem != null && x.Name == SelectedItem.Name);
                if (selectedItem != null)
                {
                    selectedItem.IsSelected = true;
                }
                if (SharedStatuses.ItemsSelectorIsPopup)
                {
                    var selectOptionsPage =
                        new SelectOptionsPopPage(
                            new OptionsPageArgs(ChangeValueText, Items));
                    // A null pick leaves the popup open and changes nothing. Otherwise the old
                    // entry's mark is cleared before the new value is assigned, so only one entry
                    // stays flagged.
                    selectOptionsPage.ItemSelected += item =>
                    {
                        if (item == null)
                        {
                            return;
                        }

                        if (selectedItem != null)
                        {


                            selectedItem.IsSelected = false;
                        }

                        SelectedItem = item;
                        // The popup removal is not awaited, so the handler returns before the page
                        // is gone.
                        PopupNavigation.Instance.RemovePageAsync(selectOptionsPage);

                    };
                    PopupNavigation.Instance.PushAsync(selectOptionsPage);
                }
                else
                {
                    var selectOptionsPage =
                    new SelectOptionsPage(
                        new OptionsPageArgs(ChangeValueText, Items));
                    // Same selection rules as the popup branch, but closing pops the navigation
                    // stack instead of removing a popup.
                    selectOptionsPage.ItemSelected += item =>
                    {
                        if (item == null)
                        {
                            return;
                        }

                        if (selectedItem != null)
                        {


                            selectedItem.IsSelected = false;
                        }

                        SelectedItem = item;
                        SharedStatuses.NavigationService.PopAsync();
                    };
                    await SharedStatuses.NavigationService.PushAsync(selectOptionsPage);
                }
            }
            catch (Exception)
            {
            }
        }

        protected virtual void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
        }
        public List<LookupValue> Items
        {
            get => (List<LookupValue>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }
        public LookupValue SelectedItem
        {
            get => (LookupValue)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }

     
        /// <summary>
        /// If the bindable object is not an ItemPicker, the cast yields null and the change is
        /// ignored.
        /// </summary>
        private static void OnSelectedOptionChanged(BindableObject bindable, object oldValue, object newValue)=>(bindable as ItemPicker)?.SelectedOptionChanged((LookupValue) oldValue, (LookupValue) newValue);

        /// <summary>
        /// The event fires before the label is updated, so handlers still see the old label text. A
        /// null value shows the hint text in light gray, and any other value shows its Name in
        /// black.
        /// </summary>
        private void SelectedOptionChanged(LookupValue oldValue, LookupValue newValue)
        {
            OnSelectedItemChanged();
            if (newValue == null)
            {
                SelectedValueLabel.Text = SelectedValueHintText;
                SelectedValueLabel.TextColor = Color.LightGray;
            }
            else
            {
                SelectedValueLabel.Text = newValue.Name;
                SelectedValueLabel.TextColor = Color.Black;
            }
        }
        public Func<Task<LookupListResultG>> LoadItemsFunction
        {
            get => (Func<Task<LookupListResultG>>)GetValue(LoadItemsFunctionProperty);
            set => SetValue(LoadItemsFunctionProperty, value);
        }
        public bool IsCachingResult
        {
            get { return (bool)GetValue(IsCachingResultProperty); }
            set { SetValue(IsCachingResultProperty, value); }
        }
    }

}
