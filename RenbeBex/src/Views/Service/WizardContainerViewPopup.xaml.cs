/*
 * Hosts a step-by-step wizard inside a popup, showing one step view at a time in WizardPanel
 * alongside a step indicator for stages. The constructor binds the view model and hands it the
 * MoveToNext, MoveToPrevious and ChangeSteps delegates, so the view model drives navigation by
 * passing a target index. Setting WizardItems loads step 0, while StepTitles feeds the indicator.
 * Each move slides a spinner in, swaps in a fresh view built from the item's type, then runs the
 * item's access action. _currentWizardItem records the shown item so a backward move can tell
 * whether it leaves a stage.
 */
using Acr.UserDialogs;
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using RenbeBex.ViewModels;
using Xamarin.Essentials;
using Xamarin.Forms;
using RenbeBex.Services;
using Rg.Plugins.Popup.Extensions;
using RenbeBex.Common;
using RenbeBex.UserControls;

namespace RenbeBex.Views.Service
{
	public abstract partial class WizardContainerViewPopup : ContentView
	{
		/// <summary>
		/// Setting StepTitles pushes the array to the step indicator through
		/// OnStepIndicatorTitlesChanged.
		/// </summary>
		public static readonly BindableProperty StepIndicatorTitlesProperty =
			BindableProperty.Create("StepTitles", typeof(string[]), typeof(WizardContainerView),
				defaultValue: default(string[]),
				defaultBindingMode: BindingMode.OneWay,
				propertyChanged: OnStepIndicatorTitlesChanged);
		/// <summary>
		/// Assigning this (done in LinkNavigableVm) triggers WizardItemsChanged, which adds the
		/// first step view.
		/// </summary>
		public static readonly BindableProperty WizardItemsProperty =
			BindableProperty.Create("WizardItems", typeof(WizardViewNavigationStatus[]), typeof(WizardContainerView),
				defaultValue: default(WizardViewNavigationStatus[]),
				defaultBindingMode: BindingMode.OneWay,
				propertyChanged: OnWizardItemsChanged);

		/// <summary>
		/// Stays null until a move or MoveToInitialIndex sets it; MoveToPrevious reads it before
		/// replacing it.
		/// </summary>
		private WizardViewNavigationStatus _currentWizardItem;
		private NavigableVm _viewModel;
		private SvgButton _editButton;
		protected NavigableVm Vm;
		
        protected WizardContainerViewPopup(NavigableVm navigableVm)
		{
            // Must run first, because the following steps use Titlebar, _stepIndicator and
            // WizardPanel.
            InitializeComponent();
			Titlebar.Title = navigableVm.Title;
			Vm = navigableVm;
            // Runs before MoveToInitialIndex so WizardItems is set and step 0 is already in the
            // panel when index lookups happen.
            LinkNavigableVm();
            MoveToInitialIndex();
		}

		private void MoveToInitialIndex()
		{
			// Index 0 is already displayed by WizardItemsChanged, so there is nothing to move to.
			if (Vm.CurrentIndex == 0)
            {
                return;
            }
            // The slide is started but not awaited, since a constructor cannot await; the current
            // item is recorded straight away.
            ChangeView(Vm.CurrentIndex, 1);
            _stepIndicator.MoveForwardToIndex(Vm.CurrentStageIndex);
            _currentWizardItem = WizardItems[Vm.CurrentIndex];
		}

        private void LinkNavigableVm()
        {
            _viewModel = (NavigableVm) Vm;
            BindingContext = _viewModel;
            StepTitles = _viewModel.StepIndicatorTitles;
            WizardItems = _viewModel.WizardItems;
            _viewModel.MoveToNextViewAction = MoveToNext;
            _viewModel.MoveToPreviousViewAction = MoveToPrevious;
            _viewModel.ChangeSteps = ChangeSteps;
        }

        private void ChangeSteps(string[] steps)
        {
            // Widens the indicator to the full screen width before it receives new titles.
            _stepIndicator.WidthRequest = SizePercentExtension.GetValue(WidthHeight.Width, 1);
            StepTitles = steps;
            // Resetting to 0 and then moving forward makes the indicator walk again from the first
            // stage to the view model's current stage.
            _stepIndicator.SelectedIndex = 0;
            _stepIndicator.MoveForwardToIndex(Vm.CurrentStageIndex);
            _stepIndicator.SelectedIndex = Vm.CurrentStageIndex;
        }

        private void HandelEditButton()
        {
            // Subscribing keeps the edit button's visibility in step with IsEditEnabled after
            // confirmation.
            _viewModel.PropertyChanged += Vm_PropertyChanged;
            _editButton = new SvgButton()
            {
                Margin = 10,
                SvgImageName = "edit_icon",
                TappedCommand = new Command(async () =>
                {
                    var isConfirm = await UserDialogs.Instance.ConfirmAsync(
                        TranslateExtension.Translate("Do you want to change registration information"),
                        TranslateExtension.Translate("Confirm"), TranslateExtension.Translate("Yeah"),
                        TranslateExtension.Translate("No"));
                    if (isConfirm)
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
            {
                return;
            }

            _editButton.IsVisible = !_viewModel.IsEditEnabled;
        }

        private View InitiateWizardItem(int index)
        {
            // WizardViewType must derive from View and have a parameterless constructor, or the
            // next line has no view to work on.
            var wizardItem = Activator.CreateInstance(WizardItems[index].WizardViewType) as View;
            // Every step view shares the popup's view model.
            wizardItem.BindingContext = BindingContext;
            return wizardItem;
        }
        protected async Task MoveToPrevious(int index)
        {
            // Leaving the first view of a stage moves the indicator back by unselecting the
            // current stage.
            if (_currentWizardItem.IsStartForNewStage)
            {
                _stepIndicator.UnselectCurrent();
            }
            await ChangeView(index, -1);
            _currentWizardItem = WizardItems[index];
		}
        protected async Task MoveToNext(int index)
        {
            // Entering a view that opens a stage marks the current stage done and selects the next
            // one.
            if (WizardItems[index].IsStartForNewStage)
            {
                _stepIndicator.SetCurrentDone();
                _stepIndicator.SelectNext();
            }
            await ChangeView(index);
            _currentWizardItem = WizardItems[index];
        }

        /// <summary>
        /// Child 0 is always the shown view. Example with width 400 and leftRight -1: the spinner
        /// starts at TranslationX 400 and slides to 0 while the old view slides to -400; leftRight
        /// 1 mirrors this.
        /// </summary>
        private async Task ChangeView(int index, int leftRight = 1)
		{
			var tempProgressView = TempProgressView();
			var right = leftRight;
			var left = -1 * leftRight;
			tempProgressView.IsVisible = false;
			tempProgressView.TranslationX = WizardPanel.Width * left;
			WizardPanel.Children.Add(tempProgressView);
			// Not awaited, so the old view and the spinner slide at the same time.
			WizardPanel.Children.ElementAt(0).TranslateTo(WizardPanel.Width * right, 0);
			tempProgressView.IsVisible = true;
			await tempProgressView.TranslateTo(0, 0);
			await Task.Delay(100);
			// Index 1 holds the spinner; the new view takes its slot, and removing index 0 leaves
			// the new view alone at index 0 for the next move.
			WizardPanel.Children.RemoveAt(1);
			WizardPanel.Children.Insert(1, InitiateWizardItem(index));
			WizardPanel.Children.RemoveAt(0);
			// The access action runs only after the new view is in place, and is awaited.
			var actionWhenAccess = WizardItems[index].ActionWhenAccess;
			if (actionWhenAccess != null)
			{
				await actionWhenAccess.Invoke();
			}
        }

		private View TempProgressView()
		{
			var activityIndicator = new ActivityIndicator
			{
				IsRunning = true,
				HorizontalOptions = LayoutOptions.Center,
				VerticalOptions = LayoutOptions.Center,
				Color = Color.RoyalBlue,
                WidthRequest = 100,
                HeightRequest = 100
            };
            return activityIndicator;
		}

        public string[] StepTitles
        {
            get => (string[]) GetValue(StepIndicatorTitlesProperty);
            set => SetValue(StepIndicatorTitlesProperty, value);
        }

        private static void OnStepIndicatorTitlesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as WizardContainerViewPopup)?.StepIndicatorTitlesChanged((string[]) oldValue, (string[]) newValue);
        }

        private void StepIndicatorTitlesChanged(string[] oldValue, string[] newValue)
        {
            _stepIndicator.Steps = StepTitles;
        }

        public WizardViewNavigationStatus[] WizardItems
        {
            get => (WizardViewNavigationStatus[]) GetValue(WizardItemsProperty);
            set => SetValue(WizardItemsProperty, value);
        }

        /// <summary>
        /// A new Command is built each time the property is read; any exception from the dialog or
        /// the pop is caught and dropped.
        /// </summary>
        public Command GoBackCommand => new Command(async () =>
        {
            try
            {
                var isConfirmed =
                    await UserDialogs.Instance.NewConfirmAsync(
                        TranslateExtension.Translate("Are you sure you want to exit the service?"),
                        TranslateExtension.Translate("Confirm"), TranslateExtension.Translate("Yeah"),
                        TranslateExtension.Translate("No"));
                if (isConfirmed)
                {
	                await SharedStatuses.NavigationService.PopPopupAsync();
                }
            }
            catch (Exception)
            {
            }
        });

        private static void OnWizardItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as WizardContainerViewPopup)?.WizardItemsChanged((WizardViewNavigationStatus[]) oldValue,
                (WizardViewNavigationStatus[]) newValue);
        }

        private async void WizardItemsChanged(WizardViewNavigationStatus[] oldValue, WizardViewNavigationStatus[] newValue)
        {
            // With an empty array the panel stays empty and the indicator is untouched.
            if (!WizardItems.Any())
            {
                return;
            }
            // Added without animation, it becomes the child 0 that ChangeView expects.
            WizardPanel.Children.Add(InitiateWizardItem(0));
            // Selects the first stage on the indicator.
            _stepIndicator.SelectNext();
            // Invoked without awaiting, so the action may still be running after this handler
            // returns.
            WizardItems[0].ActionWhenAccess?.Invoke();
		}

    }
}
