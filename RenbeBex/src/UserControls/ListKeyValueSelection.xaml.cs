/*
 * A form field that lets the user pick one LookupValue from a list and shows the choice in
 * SelectedValueLabel, or a hint text when nothing is chosen. Tapping runs
 * OpenSelectionPopupCommand, which goes to the general or the country-code flow depending on
 * IsCountryCode. Each flow can reload Items through LoadItemsFunction, marks the current choice,
 * then opens an options page as a popup or as a pushed page depending on
 * SharedStatuses.ItemsSelectorIsPopup. Picking an item writes SelectedItem, whose change callback
 * raises SelectedItemChanged and updates the label text and color.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using Rg.Plugins.Popup.Services;
using RenbeBex.Views;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class ListKeyValueSelection : StackLayout
    {
        public ListKeyValueSelection()
        {
            InitializeComponent();

            // A bindable property's change callback does not run for its default value, so the
            // translated default hint is copied into the label here by hand.
            SelectedValueLabel.Text = SelectedValueHintText;
        }

        /// <summary>
        /// True as soon as any item is set, including one with Id 0, which the label still shows as
        /// the hint.
        /// </summary>
        public bool IsItemSelected => SelectedItem != null;

        /// <summary>
        /// Raised from the SelectedItem change callback, so it fires both for a user pick and for a
        /// value set in code or by binding.
        /// </summary>
        public event Action SelectedItemChanged;

        #region Properties 

        /// <summary>
        /// Only the IsCountryCode flag decides which page type is opened; both branches share the
        /// same loading and marking steps.
        /// </summary>
        public ICommand OpenSelectionPopupCommand => new Command(async parameter =>
        {
            if (IsCountryCode)
            {
                OpencountryCodesPopup();
            }
            else
            {
                OpenSelectionPopup();
            }
        });

        /// <summary>
        /// Runs as async void, so the command does not wait for it; control returns while loading
        /// and navigation continue.
        /// </summary>
        protected async void OpenSelectionPopup()
        {
            // Without a loader the current Items are used as they stand, which may be null; then
            // no item is marked and the page gets a null list.
            if (LoadItemsFunction != null)
            {
                try
                {
                    await LoadingPopup.Show(TranslateExtension.Translate("Download options..."));

                    var result = await this.LoadItemsFunction();

                    // A null result or ResultObject leaves the method before any page opens, but
                    // the finally block still hides the loading popup.
                    if (result?.ResultObject == null)
                        return;

                    Items = result.ResultObject;
                }
                catch (Exception ex)
                {
                    // After an error is shown, the flow still goes on and opens the page with the
                    // Items that were there before.
                    await UserDialogs.Instance.NewAlertAsync(ex.Message, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                }
                finally
                {
                    await LoadingPopup.Hide();
                }
            }

            // Matches by Name and not by reference, because a reload puts new objects in Items;
            // for example, a selected item named "A" marks the fresh object named "A" in the new
            // list.
            var selectedItem = Items?.FirstOrDefault(x => SelectedItem != null && x.Name == SelectedItem.Name);

            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
            if (SharedStatuses.ItemsSelectorIsPopup)
            {
                var selectOptionsPage = new SelectOptionsPopPage(new OptionsPageArgs(ChangeValueText, this.Items, null, isMultipleSelect: false));
                // The handler captures selectedItem from the line above, so only that one item has
                // its flag cleared before the new pick is stored.
                selectOptionsPage.ItemSelected += (item) =>
                {
                    // A null pick changes nothing and leaves the popup open.
                    if (item == null)
                        return;
                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = false;
                    }
                    // Assigning here runs OnSelectedOptionChanged, which updates the label and
                    // raises SelectedItemChanged.
                    SelectedItem = item;

                    PopupNavigation.Instance.RemovePageAsync(selectOptionsPage, true);
                };

                PopupNavigation.Instance.PushAsync(selectOptionsPage, true);
            }
            else
            {
                var selectOptionsPage = new SelectOptionsPage(new OptionsPageArgs(ChangeValueText, this.Items, null, isMultipleSelect: false));

                // Same steps as the popup branch, but the page is closed by popping the navigation
                // stack instead of removing a popup.
                selectOptionsPage.ItemSelected += (item) =>
                {
                    if (item == null)
                        return;

                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = false;
                    }

                    this.SelectedItem = item;

                    SharedStatuses.NavigationService.PopAsync();
                };

                await SharedStatuses.NavigationService.PushAsync(selectOptionsPage);
            }
        }
        /// <summary>
        /// Same steps as OpenSelectionPopup, except that a CountryCodesPopPage is opened in both
        /// branches, as a popup or as a pushed page.
        /// </summary>
        protected async void OpencountryCodesPopup()
        {
            if (LoadItemsFunction != null)
            {
                try
                {
                    await LoadingPopup.Show(TranslateExtension.Translate("Download options..."));

                    var result = await this.LoadItemsFunction();

                    if (result?.ResultObject == null)
                        return;

                    Items = result.ResultObject;
                }
                catch (Exception ex)
                {
                    await UserDialogs.Instance.NewAlertAsync(ex.Message, TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                }
                finally
                {
                    await LoadingPopup.Hide();
                }
            }

            var selectedItem = Items?.FirstOrDefault(x => SelectedItem != null && x.Name == SelectedItem.Name);

            if (selectedItem != null)
            {
                selectedItem.IsSelected = true;
            }
            if (SharedStatuses.ItemsSelectorIsPopup)
            {
                // A CountryCodesPopPage is pushed through PopupNavigation here and closed with
                // RemovePageAsync.
                var selectOptionsPage = new CountryCodesPopPage(new OptionsPageArgs(ChangeValueText, this.Items, null, isMultipleSelect: false));
                selectOptionsPage.ItemSelected += (item) =>
                {
                    if (item == null)
                        return;
                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = false;
                    }
                    SelectedItem = item;

                    PopupNavigation.Instance.RemovePageAsync(selectOptionsPage, true);
                };

                PopupNavigation.Instance.PushAsync(selectOptionsPage, true);
            }
            else
            {
                // The same page type is pushed onto the navigation stack here and closed with
                // PopAsync.
                var selectOptionsPage = new CountryCodesPopPage(new OptionsPageArgs(ChangeValueText, this.Items, null, isMultipleSelect: false));

                selectOptionsPage.ItemSelected += (item) =>
                {
                    if (item == null)
                        return;

                    if (selectedItem != null)
                    {
                        selectedItem.IsSelected = false;
                    }

                    this.SelectedItem = item;

                    SharedStatuses.NavigationService.PopAsync();
                };

                await SharedStatuses.NavigationService.PushAsync(selectOptionsPage);
            }
        }

        /// <summary>
        /// Virtual so a subclass can react to a new selection; an override that skips the base call
        /// stops the event from being raised.
        /// </summary>
        protected virtual void OnSelectedItemChanged()
        {
            SelectedItemChanged?.Invoke();
        }

        #endregion


        #region BindingProperties
        /// <summary>
        /// TwoWay binding lets a reload through LoadItemsFunction flow back to the bound source.
        /// </summary>
        public static readonly BindableProperty ItemsProperty =
         BindableProperty.Create("Items", typeof(List<LookupValue>), typeof(ItemPicker), null, BindingMode.TwoWay);

        public List<LookupValue> Items
        {
            get => (List<LookupValue>)GetValue(ItemsProperty);
            set => SetValue(ItemsProperty, value);
        }
        public static readonly BindableProperty SelectedItemProperty =
         BindableProperty.Create("SelectedItem", typeof(LookupValue), typeof(ItemPicker), null, BindingMode.TwoWay, null, OnSelectedOptionChanged);

        public LookupValue SelectedItem
        {
            get => (LookupValue)GetValue(SelectedItemProperty);
            set => SetValue(SelectedItemProperty, value);
        }


        /// <summary>
        /// Runs only when the stored value really changes, so setting the same LookupValue again
        /// does not update the label or raise the event.
        /// </summary>
        static void OnSelectedOptionChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ListKeyValueSelection)?.SelectedOptionChanged(((LookupValue)oldValue), ((LookupValue)newValue));
        }

        /// <summary>
        /// The event is raised before the label is updated, so handlers still see the old label
        /// text.
        /// </summary>
        void SelectedOptionChanged(LookupValue oldValue, LookupValue newValue)
        {
            OnSelectedItemChanged();

            // An item with Id 0 counts as no choice, so it shows the hint in light gray like null
            // does.
            if (newValue == null || newValue.Id == 0)
            {
                SelectedValueLabel.Text = SelectedValueHintText;

                SelectedValueLabel.TextColor = Color.LightGray;
            }
            else
            {
                // In country-code mode the label shows the item's Code, otherwise its Name; both
                // are shown in gray.
                if (this.IsCountryCode)
                {
                    SelectedValueLabel.Text = newValue.Code;
                }
                else
                {
                    SelectedValueLabel.Text = newValue.Name;
                }

                SelectedValueLabel.TextColor = Color.Gray;
            }
        }

        /// <summary>
        /// The default is translated once, when the class's static fields are set up, and not again
        /// for each control.
        /// </summary>
        public static readonly BindableProperty SelectedValueHintTextProperty =
        BindableProperty.Create("SelectedValueHintText", typeof(string), typeof(SelectionControl), TranslateExtension.Translate("Select"), BindingMode.TwoWay, null, OnSelectedValueTextChanged);

        public string SelectedValueHintText
        {
            get => (string)GetValue(SelectedValueHintTextProperty);
            set => SetValue(SelectedValueHintTextProperty, value);
        }



        static void OnSelectedValueTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ListKeyValueSelection)?.SelectedValueTextChanged(((string)oldValue), ((string)newValue));
        }

        /// <summary>
        /// A new hint replaces the label text at once, even when a value is selected, until the
        /// next selection change sets it again.
        /// </summary>
        void SelectedValueTextChanged(string oldValue, string newValue)
        {
            SelectedValueLabel.Text = newValue;
        }

        public static readonly BindableProperty LoadItemsFunctionProperty =
         BindableProperty.Create("LoadItemsFunction", typeof(Func<Task<LookupListResultG>>),
             typeof(ItemPicker), null, BindingMode.TwoWay);

        /// <summary>
        /// Called on every tap before the page opens, so the list is fetched again each time.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadItemsFunction
        {
            get => (Func<Task<LookupListResultG>>)GetValue(LoadItemsFunctionProperty);
            set => SetValue(LoadItemsFunctionProperty, value);
        }


        public static readonly BindableProperty IsCachingResultProperty =
        BindableProperty.Create("IsCachingResult", typeof(bool), typeof(ItemPicker), false, BindingMode.TwoWay);

        public bool IsCachingResult
        {
            get => (bool)GetValue(IsCachingResultProperty);
            set => SetValue(IsCachingResultProperty, value);
        }

        public static readonly BindableProperty IsCountryCodeProperty =
        BindableProperty.Create("IsCountryCode", typeof(bool), typeof(SelectionControl), false, BindingMode.TwoWay,propertyChanged : OnCountryCodeChanged);

        public bool IsCountryCode {
            get => (bool)GetValue(IsCountryCodeProperty);
            set => SetValue(IsCountryCodeProperty, value);
        }

        static void OnCountryCodeChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ListKeyValueSelection)?.CountryCodeChanged((bool)oldValue, (bool)newValue);
        }

        /// <summary>
        /// Country codes are shown left to right, every other value right to left.
        /// </summary>
        void CountryCodeChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                SelectedValueLabel.FlowDirection = FlowDirection.LeftToRight;
            }
            else
            {
                SelectedValueLabel.FlowDirection = FlowDirection.RightToLeft;
            }
        }

        /// <summary>
        /// Set as the title argument of OptionsPageArgs for both page types and shown in
        /// ChangeValueLabel.
        /// </summary>
        public static readonly BindableProperty ChangeValueTextProperty =
       BindableProperty.Create("ChangeValueText", typeof(string), typeof(SelectionControl), null, BindingMode.TwoWay, null, OnChangeValueTextChanged);

        /// <summary>
        /// item keys text
        /// </summary>
        public string ChangeValueText
        {
            get => (string)GetValue(ChangeValueTextProperty);
            set => SetValue(ChangeValueTextProperty, value);
        }

        static void OnChangeValueTextChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ListKeyValueSelection)?.ChangeValueTextChanged(((string)oldValue), ((string)newValue));
        }

        void ChangeValueTextChanged(string oldValue, string newValue)
        {
            ChangeValueLabel.Text = newValue;
        }

        public static readonly BindableProperty IsLastKeyValueProperty =
       BindableProperty.Create("IsLastKeyValue", typeof(bool), typeof(ListKeyValueSelection), false, BindingMode.TwoWay, null, OnLastKeyValueChanged);

        public bool IsLastKeyValue
        {
            get => (bool)GetValue(IsLastKeyValueProperty);
            set => SetValue(IsLastKeyValueProperty, value);
        }

        static void OnLastKeyValueChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as ListKeyValueSelection)?.LastKeyValueChanged(((bool)oldValue), ((bool)newValue));
        }

        /// <summary>
        /// Only true has an effect: the separator line becomes transparent and loses its margin,
        /// and setting it back to false does not restore them.
        /// </summary>
        void LastKeyValueChanged(bool oldValue, bool newValue)
        {
            if (newValue)
            {
                Line.Color = Color.Transparent;
                Line.Margin = new Thickness(0, 0, 0, 0);
            }
        }
        #endregion
    }
}
