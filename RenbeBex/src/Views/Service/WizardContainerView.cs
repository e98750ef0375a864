/*
 * Hosts a multi-step wizard that shows one page view at a time in WizardPanel, alongside a step
 * indicator, and is driven by a NavigableVm. The constructor copies the view model's step titles
 * and wizard items into bindable properties. It then hands the view model delegates for next,
 * previous and step changes, so the view model decides when and where to navigate. Each move
 * slides a temporary spinner in over the old view, then swaps in a fresh instance of the target
 * item's view type. _currentWizardItem records the shown item so a backward move knows whether to
 * unselect a stage.
 */
using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;
using RenbeBex.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using View = Xamarin.Forms.View;

namespace RenbeBex.Views.Service
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public abstract partial class WizardContainerView : ContentView
    {
        /// <summary>
        /// Registered under the name "StepTitles"; every change is pushed to the step indicator's
        /// Steps.
        /// </summary>
        public static readonly BindableProperty StepIndicatorTitlesProperty = BindableProperty.Create(
            propertyName: "StepTitles",
            returnType: typeof(string[]),
            declaringType: typeof(WizardContainerView),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnStepIndicatorTitlesChanged);

        public string[] StepTitles
        {
            get => (string[])GetValue(StepIndicatorTitlesProperty);
            set => SetValue(StepIndicatorTitlesProperty, value);
        }


        private WizardViewNavigationStatus _currentWizardItem;

        private static void OnStepIndicatorTitlesChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as WizardContainerView)?.StepIndicatorTitlesChanged((string[])oldValue, (string[])newValue);
        }

        /// <summary>
        /// Both arguments are ignored; StepTitles already holds the new value when this runs.
        /// </summary>
        private void StepIndicatorTitlesChanged(string[] oldValue, string[] newValue)
        {
            _stepIndicator.Steps = StepTitles;
        }


        public static readonly BindableProperty WizardItemsProperty = BindableProperty.Create(
            propertyName: "WizardItems",
            returnType: typeof(WizardViewNavigationStatus[]),
            declaringType: typeof(WizardContainerView),
            defaultBindingMode: BindingMode.TwoWay,
            propertyChanged: OnWizardItemsChanged);

        public WizardViewNavigationStatus[] WizardItems
        {
            get => (WizardViewNavigationStatus[])GetValue(WizardItemsProperty);
            set => SetValue(WizardItemsProperty, value);
        }

        /// <summary>
        /// Each read of this property builds a new Command. On confirmation it pops the main page,
        /// but only if that page is a NavigationPage.
        /// </summary>
        public Command GoBackCommand => new Command(async () =>
        {
            var result = await UserDialogs.Instance.NewConfirmAsync(
                "Are you sure you want to exit the service?".Translate(),
                "Confirm".Translate(),
                "Yeah".Translate(), "No".Translate());

            if (result)
            {
                (Application.Current.MainPage as NavigationPage)?.PopAsync();
            }
        });

        private static void OnWizardItemsChanged(BindableObject bindable, object oldValue, object newValue)
        {
            (bindable as WizardContainerView)?.WizardItemsChanged((WizardViewNavigationStatus[])oldValue,
                (WizardViewNavigationStatus[])newValue);
        }

        private async void WizardItemsChanged(WizardViewNavigationStatus[] oldValue,
            WizardViewNavigationStatus[] newValue)
        {
            // Every change to a non-empty WizardItems adds the first item's view to the panel and
            // advances the step indicator.
            if (WizardItems.Length == 0) return;
            WizardPanel.Children.Add(InitiateWizardItem(0));
            _stepIndicator.SelectNext();
            
            // The first item's access action is started here without being awaited, unlike in
            // ChangeView.
            WizardItems[0].ActionWhenAccess?.Invoke();
        }


        private NavigableVm _viewModel;
        private SvgButton _editButton;
        /// <summary>
        /// Vm and _viewModel hold the same reference; Vm is the one exposed to subclasses.
        /// </summary>
        protected NavigableVm Vm;

        protected WizardContainerView(NavigableVm navigableVm)
        {
            // InitializeComponent must come first because LinkNavigableVm triggers the
            // property-changed handlers, which use _stepIndicator and WizardPanel.
            InitializeComponent();
            Titlebar.Title = navigableVm.Title;
            Vm = navigableVm;
            LinkNavigableVm();
            MoveToInitialIndex();
        }

        /// <summary>
        /// Handles a view model that starts past index 0. The ChangeView task is not awaited. At
        /// index 0, _currentWizardItem is left unset.
        /// </summary>
        private void MoveToInitialIndex()
        {
            if (Vm.CurrentIndex == 0)
                return;

            ChangeView(Vm.CurrentIndex);
            _stepIndicator.MoveForwardToIndex(Vm.CurrentStageIndex);
            _currentWizardItem = WizardItems[Vm.CurrentIndex];
        }

        private void LinkNavigableVm()
        {
            _viewModel = Vm;
            BindingContext = _viewModel;
            StepTitles = _viewModel.StepIndicatorTitles;
            WizardItems = _viewModel.WizardItems;

            // These delegates let the view model drive navigation; it passes the target index to
            // MoveToNext or MoveToPrevious.
            _viewModel.MoveToNextViewAction = MoveToNext;
            _viewModel.MoveToPreviousViewAction = MoveToPrevious;
            _viewModel.ChangeSteps = ChangeSteps;
        }

        /// <summary>
        /// Resets the selection to 0 and then moves forward to the current stage, so the indicator
        /// re-marks every stage before it for the new step list.
        /// </summary>
        private void ChangeSteps(string[] steps)
        {
            _stepIndicator.WidthRequest = SizePercentExtension.GetValue(WidthHeight.Width, 1d);
            StepTitles = steps;
            _stepIndicator.SelectedIndex = 0;
            _stepIndicator.MoveForwardToIndex(Vm.CurrentStageIndex);
            _stepIndicator.SelectedIndex = Vm.CurrentStageIndex;
        }

        /// <summary>
        /// Subscribes to PropertyChanged so the button's visibility follows IsEditEnabled. On
        /// confirmation it enables editing and hides the title bar's leading view, which is this
        /// button.
        /// </summary>
        private void HandelEditButton()
        {
            _viewModel.PropertyChanged += Vm_PropertyChanged;
            _editButton = new SvgButton
            {
                Margin = 10,
                SvgImageName = "edit_icon",
                TappedCommand = new Command(async () =>
                {
                    if (await UserDialogs.Instance.ConfirmAsync(
                        "Do you want to change registration information".Translate(),
                        "Confirm".Translate(),
                        "Yeah".Translate(),
                        "No".Translate()))
                    {
                        _viewModel.IsEditEnabled = true;
                        Titlebar.ViewBeforeTitle.IsVisible = false;
                    }
                })
            };
            _editButton.IsVisible = !_viewModel.IsEditEnabled;
            Titlebar.ViewBeforeTitle = _editButton;
        }

        private void Vm_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName != nameof(NavigableVm.IsEditEnabled)) return;
            _editButton.IsVisible = !_viewModel.IsEditEnabled;
        }

        /// <summary>
        /// Activator.CreateInstance needs a public parameterless constructor on the view type. Each
        /// call yields a new view that shares the container's BindingContext.
        /// </summary>
        private View InitiateWizardItem(int index)
        {
            var obj = Activator.CreateInstance(WizardItems[index].WizardViewType) as View;
            obj.BindingContext = BindingContext;
            return obj;
        }

        protected async Task MoveToPrevious(int index)
        {
            // Leaving a stage's first item backwards unselects that stage in the indicator.
            if (_currentWizardItem.IsStartForNewStage)
                _stepIndicator.UnselectCurrent();
            await ChangeView(index, -1);
            _currentWizardItem = WizardItems[index];
        }

        protected async Task MoveToNext(int index)
        {
            // Entering an item that starts a stage marks the current stage done and selects the
            // next one.
            if (WizardItems[index].IsStartForNewStage)
            {
                _stepIndicator.SetCurrentDone();
                _stepIndicator.SelectNext();
            }

            await ChangeView(index);
            _currentWizardItem = WizardItems[index];
        }

        /// <summary>
        /// With leftRight 1 (forward) and a panel width of 400, the spinner starts at -400 and the
        /// old view slides to 400. With -1 (back), the signs swap.
        /// </summary>
        private async Task ChangeView(int index, int leftRight = 1)
        {
            var tempView = TempProgressView();
            var l = leftRight;
            var r = (-1) * leftRight;

            tempView.IsVisible = false;
            tempView.TranslationX = WizardPanel.Width * r;
            WizardPanel.Children.Add(tempView);

            // Not awaited, so the old view's slide runs at the same time as the spinner's 250 ms
            // slide.
            WizardPanel.Children.ElementAt(0).TranslateTo(WizardPanel.Width * l, 0, 250);
            tempView.IsVisible = true;
            await tempView.TranslateTo(0, 0, 250);

            await Task.Delay(100);
            // The panel holds [old, spinner] here. Removing the spinner, inserting the new view at
            // 1 and removing the old view leaves only the new view. This assumes the panel held
            // exactly one child on entry.
            WizardPanel.Children.RemoveAt(1);
            WizardPanel.Children.Insert(1, InitiateWizardItem(index));
            WizardPanel.Children.RemoveAt(0);
            // A null access action is replaced by a completed task, so the await always has a task
            // to wait on.
            await (WizardItems[index].ActionWhenAccess?.Invoke() ?? Task.CompletedTask);
        }

        private View TempProgressView()
        {
            var ind = new ActivityIndicator()
            {
                IsRunning = true,
                HorizontalOptions = LayoutOptions.Center,
                VerticalOptions = LayoutOptions.Center,
                Color = Color.RoyalBlue,
                WidthRequest = 100,
                HeightRequest = 100
            };

            return ind;
        }
    }
}
