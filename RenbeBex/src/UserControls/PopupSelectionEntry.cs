/*
 * Provides a generic picker that shows the chosen item as text on a label and lets the user pick
 * another item from a popup list. When it opens, it can first load its items through an async
 * function behind a loading indicator, then it shows the popup and writes the pick into
 * SelectedItem. SelectedItem is a two-way bindable property whose change callback refreshes the
 * label and raises SelectedItemChanged. PropToDisplay chooses the text for an item: "." means
 * ToString, and any other value is turned into a getter.
 */
using Acr.UserDialogs;
using RenbeBex.Resources;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xamarin.Forms.Xaml;
using static Acr.UserDialogs.UserDialogs;
using static RenbeBex.Helpers.GetterSetterHelper;
using static RenbeBex.Helpers.SharedCommands;
using static RenbeBex.MarkupExtension.ExtensionMethods;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.UserControls
{
    public class PopupSelectionEntry<T> : SelectionControl
    {
        /// <summary>
        /// This stays null while PropToDisplay keeps its default ".", which is why every use checks
        /// for "." first.
        /// </summary>
        private Func<T, string> _getPropToDisplay;

        public PopupSelectionEntry()
        {
            this.PropertyChanged += PopupSelectionEntry_PropertyChanged;
        }

        #region Control Custom Events

        /// <summary>
        /// An item counts as selected only if it is non-null and differs from default(T), so for an
        /// int, a selected 0 reports false.
        /// </summary>
        public override bool IsItemSelected
        {
            get
            {
                T c = this.SelectedItem;
                return (c as object) != null && !c.Equals(default(T));
            }
        }

        public override event Action SelectedItemChanged;

        protected override async void OpenSelectionPopup()
        {
            if (this.LoadItemsFunction != null)
            {
                try
                {
                    await LoadingPopup.Show("Download options...".Translate());
                    var itemsToDisplay = await this.LoadItemsFunction?.Invoke();
                    // A null result returns before the popup opens, and the finally block still
                    // hides the indicator. After a load error, the alert is shown and the popup
                    // opens with the previous Items.
                    if (itemsToDisplay == null) return;
                    this.Items = new List<T>(itemsToDisplay);
                }
                catch (Exception ex)
                {
                    await UserDialogs.Instance.NewAlertAsync(ex.Message, "Error".Translate(), "OK".Translate());
                }
                finally
                {
                    await LoadingPopup.Hide();
                }
            }
            var x = await ShowSelectItemPopup(this.ChangeValueText, "Close".Translate(), Items, this.PropToDisplay);
            // Closing the popup yields null or default(T). The selection is cleared only when
            // CanResetSelection is true; otherwise it is kept.
            if ((x as object) == null || x.Equals(default(T)))
            {
                if (this.CanResetSelection)
                {
                    this.SelectedValueLabel.Text = this.SelectedValueHintText;
                    this.SelectedValueLabel.TextColor = Color.LightGray;
                    // If the value changes, the SelectedItem callback runs next and sets the label
                    // again; for a reference T, that sets the text to null.
                    this.SelectedItem = default(T);
                }
                return;
            }
            this.SelectedValueLabel.Text = this.PropToDisplay == "." ? x.ToString() : this._getPropToDisplay.Invoke(x);
            this.SelectedValueLabel.TextColor = Color.Black;
            // When the value changes, the callback raises SelectedItemChanged, and the call below
            // raises it again, so one pick can notify subscribers twice.
            this.SelectedItem = x;
            OnSelectedItemChanged();
        }

        #endregion


        #region BindectedProps

        protected virtual void OnSelectedItemChanged()
        {
            this.SelectedItemChanged?.Invoke();
        }

        /// <summary>
        /// The getter is rebuilt only when PropToDisplay changes, so it exists only once
        /// PropToDisplay has been set.
        /// </summary>
        void PopupSelectionEntry_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == nameof(PropToDisplay))
            {
                this._getPropToDisplay = GetPropGetter<T, string>(this.PropToDisplay);
            }
        }

        public static readonly BindableProperty CanResetSelectionProperty =
            BindableProperty.Create(
                propertyName: "CanResetSelection",
                returnType: typeof(bool),
                declaringType: typeof(PopupSelectionEntry<T>),
                defaultValue: false,
                defaultBindingMode: BindingMode.TwoWay);

        public bool CanResetSelection
        {
            get { return (bool)GetValue(CanResetSelectionProperty); }
            set { SetValue(CanResetSelectionProperty, value); }
        }

        public static readonly BindableProperty SelectedItemProperty =
                  BindableProperty.Create(
                               propertyName: "SelectedItem",
                               returnType: typeof(T),
                               declaringType: typeof(PopupSelectionEntry<T>),
                               defaultValue: default(T),
                               defaultBindingMode: BindingMode.TwoWay, propertyChanged: OnSelectedItemChanged);

        public T SelectedItem
        {
            get { return (T)GetValue(SelectedItemProperty); }
            set { SetValue(SelectedItemProperty, value); }
        }


        private static void OnSelectedItemChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as PopupSelectionEntry<T>)?.SelectedItemChangedm((T)oldValue, (T)newValue);
        }

        private void SelectedItemChangedm(T oldValue, T newValue)
        {
            // Only null counts as empty here, so a value-type default such as 0 is still shown.
            if ((newValue as object) != null)
            {
                this.SelectedValueLabel.Text = this.PropToDisplay == "." ? newValue.ToString() : this._getPropToDisplay.Invoke(newValue);
                this.SelectedValueLabel.TextColor = Color.Black;
            }
            else
            {
                this.SelectedValueLabel.Text = null;
                this.SelectedValueLabel.TextColor = Color.LightGray;
            }
            this.OnSelectedItemChanged();
        }

        public static readonly BindableProperty ItemsProperty =
            BindableProperty.Create(
                propertyName: "Items",
                returnType: typeof(List<T>),
                declaringType: typeof(PopupSelectionEntry<T>),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay);

        public List<T> Items
        {
            get { return (List<T>)GetValue(ItemsProperty); }
            set { SetValue(ItemsProperty, value); }
        }

        public static readonly BindableProperty PropToDisplayProperty =
          BindableProperty.Create(
                       propertyName: "PropToDisplay",
                       returnType: typeof(string),
                       declaringType: typeof(PopupSelectionEntry<T>),
                       defaultValue: ".",
                       defaultBindingMode: BindingMode.TwoWay);

        public string PropToDisplay
        {
            get { return (string)GetValue(PropToDisplayProperty); }
            set { SetValue(PropToDisplayProperty, value); }
        }


        /// <summary>
        /// When this is set, it is invoked on every opening, and Items is replaced with a copy of
        /// the list it returns.
        /// </summary>
        public static readonly BindableProperty LoadItemsFunctionProperty =
            BindableProperty.Create(
                propertyName: "LoadItemsFunction",
                returnType: typeof(Func<Task<List<T>>>),
                declaringType: typeof(PopupSelectionEntry<T>),
                defaultValue: null,
                defaultBindingMode: BindingMode.TwoWay);

        public Func<Task<List<T>>> LoadItemsFunction
        {
            get { return (Func<Task<List<T>>>)GetValue(LoadItemsFunctionProperty); }
            set { SetValue(LoadItemsFunctionProperty, value); }
        }
        #endregion

    }
}
