/*
 * Base for view models: it calls the overridable BeforeViewModelInitialized hook during
 * construction, and offers a counter that FireValidation pulses to signal a validation pass.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace RenbeBex.ViewModels
{
    public abstract class ViewModelBase : Models.NotifyPropertyChange
    {
        protected ViewModelBase()
        {
            // This runs before any derived constructor body, so an override cannot rely on fields
            // set there; the returned task is not awaited.
            BeforeViewModelInitialized();
        }

        #region ValidationIndicator

        private int _validationIndicator;

        /// <summary>
        /// Indicates the validation state
        /// </summary>
        public int ValidationIndicator
        {
            get { return _validationIndicator; }
            private set { SetProperty(ref _validationIndicator, value); }
        }

        /// <summary>
        /// Raises the ValidationIndicator briefly, then restores it
        /// </summary>
        public async Task FireValidation()
        {
            // From 0 the value goes to 1 and back to 0 after about 20 ms, giving two change
            // notifications.
            ValidationIndicator += 1;
            await Task.Delay(20);
            ValidationIndicator -= 1;
        }

        #endregion

      

        #region Overriables

        public virtual Task BeforeViewModelInitialized() => Task.FromResult(0);

      
        #endregion

        public Dictionary<string, string> Errors { get; set; }

        public Dictionary<string, Func<object, string>> ValidationCalls { get; set; }        
    }
}
