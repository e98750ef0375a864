using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.Services.Bebras;
using RenbeBex.Services.CommonLookups;
using Microsoft.AppCenter.Crashes;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;

namespace RenbeBex.ViewModels
{
    public abstract class NavigableVm : ViewModelBase
    {
        private bool _isEditEnabled;
        private bool _isStepEditor;

        public abstract string Title { get; }
        public abstract string[] StepIndicatorTitles { get; }
        public abstract WizardViewNavigationStatus[] WizardItems { get; }
        public Action<string[]> ChangeSteps { get; set; }

        public int CurrentStageIndex
        {
            get
            {
                if (WizardItems == null) return 0;
                // Counts stage starts after the first item up to and including CurrentIndex, the first
                // item always opening stage 0, e.g. flags [true, false, true] at index 2 give 1.
                var stageIndex = WizardItems.Take(CurrentIndex + 1).Count(x => x.IsStartForNewStage);
                if (WizardItems[0].IsStartForNewStage) stageIndex--;
                return stageIndex;
            }
        }

        public int CurrentIndex { get; set; }

        public Func<int, Task> MoveToPreviousViewAction { get; set; }
        public Func<int, Task> MoveToNextViewAction { get; set; }
        /// <summary>
        /// Valid only while CurrentIndex stays within WizardItems.
        /// </summary>
        public WizardViewNavigationStatus CurrentView => WizardItems[CurrentIndex];

        /// <summary>
        /// A new Command is built on every read of this property.
        /// </summary>
        public virtual ICommand MoveToNext =>
            new Command(async () =>
            {
                // On the last item the wizard ends here instead of advancing, and EndOfWizard does
                // the navigation.
                if (CurrentIndex == WizardItems.Length - 1)
                {
                    await EndOfWizard();
                    return;
                }

                // The index is incremented first, so the action receives the new index;
                // MoveToNextViewAction must be set before this runs.
                await MoveToNextViewAction(++CurrentIndex);
            });

        public virtual Command MoveToPrevious => new Command(async () =>
        {
            // At the first item, going back does nothing.
            if (CurrentIndex == 0) return;
            await MoveToPreviousViewAction(--CurrentIndex);
        });

        /// <summary>
        ///     this is a helping function that must be called at diffrent end for the wizerd
        ///     it navigate to another page , so it should not navigate inside the function
        ///     as it make no sense and may couse the navigation stack to become corrupted
        /// </summary>
        /// <returns></returns>
        protected abstract Task EndOfWizard();


        #region properties

        public bool IsEditEnabled
        {
            get => _isEditEnabled;
            set => SetProperty(ref _isEditEnabled, value);
        }


        public bool IsStepEditor
        {
            get => _isStepEditor;
            set => SetProperty(ref _isStepEditor, value);
        }

        #endregion
    }
}
