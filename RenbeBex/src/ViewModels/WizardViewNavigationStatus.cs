/*
 * Bundles a wizard view's type, a flag for starting a new stage and an optional async callback
 * into one value set only by the constructor.
 */
using System;
using System.Threading.Tasks;

namespace RenbeBex.ViewModels
{
    /// <summary>
    /// Fixed after construction. ActionWhenAccess is null unless one is passed.
    /// </summary>
    public class WizardViewNavigationStatus
    {
        /// <summary>
        /// No argument is checked, so a null wizardView is stored as given.
        /// </summary>
        public WizardViewNavigationStatus(Type wizardView, bool isStartForNewStage = false, Func<Task> actionWhenAccess = null)
        {
            WizardViewType = wizardView;
            IsStartForNewStage = isStartForNewStage;
            ActionWhenAccess = actionWhenAccess;
        }

        public Type WizardViewType { get; }

        public bool IsStartForNewStage { get; }

        public Func<Task> ActionWhenAccess { get; }
    }
}
