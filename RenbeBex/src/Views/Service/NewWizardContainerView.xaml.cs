/*
 * Hosts a multi-step wizard whose flow is driven by the NavigableVm handed to the constructor. The
 * view model calls back into MoveToNext, MoveToPrevious and ChangeSteps, so it decides which item
 * index to show and this view performs the animated swap. Setting WizardItems loads item 0 into
 * WizardPanel. Each later move slides the current child out and a spinner in, then swaps the
 * spinner for a fresh instance of the target item's view type. The step indicator advances or
 * retracts when an item is flagged as the start of a new stage.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Services;
using RenbeBex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.MarkupExtension;
using Acr.UserDialogs;
using FluentValidation.Validators;
using RenbeBex.Common;
using RenbeBex.Models;
using RenbeBex.UserControls;
using PubSub;
using Device = Xamarin.Forms.Device;
using Page = Xamarin.Forms.Page;

namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class NewWizardContainerView : ContentView
    {
        /// <summary>
        /// Updated after every move. MoveToPrevious reads its IsStartForNewStage to decide whether
        /// leaving this item steps the indicator back.
        /// </summary>
        private WizardViewNavigationStatus _currentWizardItem;
        private NavigableVm _viewModel;
        private SvgButton _editButton;
        

        

        protected NavigableVm Vm;
        protected NewWizardContainerView(NavigableVm navigableVm)
        {
            InitializeComponent();
            Titlebar.Title = navigableVm.Title;
            Vm = navigableVm;
            // Linking must come first: it sets WizardItems, which loads item 0 into the panel, and
            // MoveToInitialIndex then reads those items.
            LinkNavigableVm();
            MoveToInitialIndex();
        }
        
        #region InitiateMethods

        /// <summary>
        /// Resumes a wizard whose view model starts past index 0 by sliding forward from item 0.
        /// ChangeView is not awaited, so _currentWizardItem is assigned while the animation is
        /// still running.
        /// </summary>
        private void MoveToInitialIndex()
        {
            if (Vm.CurrentIndex == 0) return;
            ChangeView(Vm.CurrentIndex, 1);
            _stepIndicator.MoveForwardToIndex(Vm.CurrentStageIndex);
            _currentWizardItem = WizardItems[Vm.CurrentIndex];
        }
        private void LinkNavigableVm()
        {
            _viewModel = Vm;
            // BindingContext is set before WizardItems because InitiateWizardItem copies it into
            // every item view, including item 0 created by the WizardItems change handler.
            BindingContext = _viewModel;
            StepTitles = _viewModel.StepIndicatorTitles;
            WizardItems = _viewModel.WizardItems;
            _viewModel.MoveToNextViewAction = MoveToNext;
            _viewModel.MoveToPreviousViewAction = MoveToPrevious;
            _viewModel.ChangeSteps = ChangeSteps;
        }
        /// <summary>
        /// Replaces the step titles, rewinds the indicator to 0, then moves forward to the current
        /// stage, so the earlier steps are marked again against the new list.
        /// </summary>
        private void ChangeSteps(string[] steps)
        {
            _stepIndicator.WidthRequest = SizePercentExtension.GetValue(WidthHeight.Width, 1);
            StepTitles = steps;
            _stepIndicator.SelectedIndex = 0;
            _stepIndicator.MoveForwardToIndex(Vm.CurrentStageIndex);
            _stepIndicator.SelectedIndex = Vm.CurrentStageIndex;
        }
        /// <summary>
        /// Builds the title-bar edit icon. Confirming the dialog turns on IsEditEnabled and hides
        /// the icon's container. The PropertyChanged subscription keeps the icon hidden whenever
        /// IsEditEnabled turns true from any other source.
        /// </summary>
        private void HandelEditButton()
        {
            
            _viewModel.PropertyChanged+= Vm_PropertyChanged;
            _editButton = new SvgButton()
            {
                Margin = 10,
                SvgImageName = "edit_icon",
                TappedCommand = new Command(async () =>
                {
                    if (await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Do you want to change registration information"),TranslateExtension.Translate("Confirm"),TranslateExtension.Translate("Yeah"),TranslateExtension.Translate("No")))
                    {
                        _viewModel.IsEditEnabled = true;
                        Titlebar.ViewBeforeTitle.IsVisible = false;
                    }
                })
            };
            _editButton.IsVisible = !_viewModel.IsEditEnabled;
            Titlebar.ViewBeforeTitle = _editButton;
        }
        private void Vm_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != "IsEditEnabled")
                return;
            _editButton.IsVisible = !_viewModel.IsEditEnabled;
        }
        private View InitiateWizardItem(int index)
        {
            // Relies on the item type having a parameterless constructor. A new instance is
            // created on every visit, so view state is not kept when the user navigates away and
            // back.
            var item = Activator.CreateInstance(WizardItems[index].WizardViewType) as View;
            item.BindingContext = BindingContext;
            return item;
        }
        /// <summary>
        /// Checks the item being left, not the target: leaving the first item of a stage unselects
        /// that stage.
        /// </summary>
        protected async Task MoveToPrevious(int index)
        {
            if (_currentWizardItem.IsStartForNewStage)
            {
                _stepIndicator.UnselectCurrent();
            }
            await ChangeView(index,-1);
            _currentWizardItem = WizardItems[index];
        }

        /// <summary>
        /// Checks the target item: entering the first item of a stage completes the current step
        /// and selects the next one.
        /// </summary>
        protected async Task MoveToNext(int index)
        {
            if (WizardItems[index].IsStartForNewStage)
            {
                _stepIndicator.SetCurrentDone();
                _stepIndicator.SelectNext();
            }
            await ChangeView(index);
            _currentWizardItem = WizardItems[index];
        }
        /// <summary>
        /// Assumes the panel holds exactly one child on entry. Forward example (leftRight = 1):
        /// left = 1 and right = -1, so the spinner starts at -Width while the old child slides to
        /// +Width. Backward (-1) mirrors this. Both 250 ms animations run together because only the
        /// spinner's is awaited.
        /// </summary>
        private async Task ChangeView(int index, int leftRight = 1)
        {
            var tempView = TempProgressView();
            var left = leftRight;
            var right = -1*leftRight;
            tempView.IsVisible = false;
            tempView.TranslationX = WizardPanel.Width * right;
            WizardPanel.Children.Add(tempView);
            WizardPanel.Children.ElementAt(0).TranslateTo(WizardPanel.Width * left, 0, 250);
            tempView.IsVisible = true;
            await tempView.TranslateTo(0, 0, 250);
            await Task.Delay(100);
            // At this point the panel holds [old, spinner]. The spinner is replaced by the new
            // item at position 1, then the old view is removed, leaving one child again.
            WizardPanel.Children.RemoveAt(1);
            WizardPanel.Children.Insert(1, InitiateWizardItem(index));
            WizardPanel.Children.RemoveAt(0);
            // The item's access action runs only after its view is in place, and it is awaited.
            var actionWhenAccess = WizardItems[index].ActionWhenAccess;
            if (actionWhenAccess != null)
                await actionWhenAccess.Invoke();
        }
        private View TempProgressView()
        {
            var progres = new ActivityIndicator()
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.RoyalBlue,
                WidthRequest = 100,
                HeightRequest = 100
            };
            return progres;
        }

        #endregion

        #region Props

        #region StepIndicatorTitles (string[])
        /// <summary>
        /// A change to the titles is pushed straight into the step indicator's Steps.
        /// </summary>
        public static readonly BindableProperty StepIndicatorTitlesProperty = BindableProperty.Create(
            nameof(StepTitles), typeof(string[]), typeof(WizardContainerView), null,propertyChanged: OnStepIndicatorTitlesChanged);
        public string[] StepTitles
        {
            get => (string[])GetValue(StepIndicatorTitlesProperty);
            set => SetValue(StepIndicatorTitlesProperty, value);
        }
        static void OnStepIndicatorTitlesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NewWizardContainerView)?.StepIndicatorTitlesChanged((string[]) oldValue, (string[]) newValue);
        }

        void StepIndicatorTitlesChanged(string[] oldValue, string[] newValue)
        {
            _stepIndicator.Steps = StepTitles;
        }
        #endregion
        
        #region WizardItems (WizardViewNavigationStatus[])
        public static readonly BindableProperty WizardItemsProperty = BindableProperty.Create(
            nameof(WizardItems), typeof(WizardViewNavigationStatus[]), typeof(WizardContainerView),null,propertyChanged: OnWizardItemsChanged);
        public WizardViewNavigationStatus[] WizardItems
        {
            get => (WizardViewNavigationStatus[])GetValue(WizardItemsProperty);
            set => SetValue(WizardItemsProperty, value);
        }
        /// <summary>
        /// Each read of this property creates a new Command. After confirmation it pops a page only
        /// when the main page is a NavigationPage.
        /// </summary>
        public Command GoBackCommand => new Command(async () =>
        {
            if (await UserDialogs.Instance.NewConfirmAsync(TranslateExtension.Translate("Are you sure you want to exit the service?"), TranslateExtension.Translate("Confirm"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")))
            {
                (Application.Current.MainPage as NavigationPage)?.PopAsync();
            }
        });

        static void OnWizardItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as NewWizardContainerView)?.WizardItemsChanged((WizardViewNavigationStatus[]) oldValue, (WizardViewNavigationStatus[]) newValue);
        }

        

        /// <summary>
        /// An empty array leaves the panel empty. Otherwise item 0 is shown and the first step is
        /// selected. Unlike in ChangeView, the first item's access action here is started without
        /// being awaited.
        /// </summary>
        async void WizardItemsChanged(WizardViewNavigationStatus[] oldValue, WizardViewNavigationStatus[] newValue)
        {
            if (WizardItems.Length == 0)
                return;
            WizardPanel.Children.Add(InitiateWizardItem(0));
            _stepIndicator.SelectNext();
            WizardItems[0].ActionWhenAccess?.Invoke();
        }
        #endregion
        
        #region ViewBeforeTitleProperty (View)


        public View ViewBeforeTitle
        {
            get => (View)GetValue(ViewBeforeTitleProperty);
            set => SetValue(ViewBeforeTitleProperty, value);
        }
        public static readonly BindableProperty ViewBeforeTitleProperty = BindableProperty.Create(
            nameof(ViewBeforeTitle), typeof(View), typeof(NewWizardContainerView),null,propertyChanged: OnViewBeforeTitleChanged);

        /// <summary>
        /// A null new value leaves the current icons untouched. Any other value replaces every
        /// child of TitleIcons and makes the row visible.
        /// </summary>
        static void OnViewBeforeTitleChanged(BindableObject bindable, object oldValue, object newValue)
        {
            if (newValue != null)
            {
                if(bindable as NewWizardContainerView !=null)
                {
                    (bindable as NewWizardContainerView).TitleIcons.Children.Clear();
                    (bindable as NewWizardContainerView).TitleIcons.Children.Add(newValue as View);
                    (bindable as NewWizardContainerView).TitleIcons.IsVisible = true;
                }
         
            }
        }
        #endregion
        
        #endregion Props
    }
}
