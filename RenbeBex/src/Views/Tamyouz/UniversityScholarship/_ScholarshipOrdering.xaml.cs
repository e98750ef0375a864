/*
 * Grid-based view whose layout is compiled from its XAML, exposing one string for binding through
 * Items.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.TamayuzService.Contracts;
using System.Collections.ObjectModel;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Tamyouz.UniversityScholarship
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class _ScholarshipOrdering : Grid
    {
        public _ScholarshipOrdering()
        {
            InitializeComponent();
        }

        public ObservableCollection<string> Items
        {
            get
            {
                // Each read builds a new collection holding one entry, so additions made by
                // callers are not kept and bindings see a fresh instance.
                return new ObservableCollection<string>()
                {
                    ArToEnTransliterationExtension.GetValue("jdshgjankm,")

                };
            }
        }
    }
}
