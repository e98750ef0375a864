/*
 * Code-behind for a XAML content view that offers a list of bank types and, once its markup loads,
 * gives the save button the command taken from Vm.
 */
using Flurl.Util;
using RenbeBex.Services.CommonContracts;
using System.Collections.Generic;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.Training.BrowseCourses
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _BankDataRevision : ContentView
    {
        /// <summary>
        /// Each read builds a new list of two translated entries, with Ids 1 and 2.
        /// </summary>
        public List<LookupValue> BankTypes => new List<LookupValue>()
        {
            new LookupValue(){ Id=1,Name = Translate("Local Bank")},
            new LookupValue(){ Id=2,Name = Translate("International Bank ")},
        };
        public _BankDataRevision()
        {
            // Loads the compiled XAML before the view's elements are used.
            InitializeComponent();
            Vm.Initialized(true);
            BtnSaveChanges.TappedCommand = Vm.SaveCommand;
            
        }
        
    }
}
