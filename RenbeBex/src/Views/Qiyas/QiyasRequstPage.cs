namespace RenbeBex.Views.Qiyas
{
    using System.CodeDom.Compiler;
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    [XamlFilePathAttribute("Views\\Qiyas\\QiyasRequstPage.xaml")]
    [XamlCompilationAttribute(XamlCompilationOptions.Compile)]
    public partial class QiyasRequstPage : ContentPage
    {
        
        [GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private StackLayout Form;
        
        [GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private RenbeBex.CustomRender.EnhancedEntry PhoneNumber;
        
        [GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private RenbeBex.CustomRender.EnhancedEntry GuardianName;
        
        [GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private RenbeBex.CustomRender.EnhancedEntry GuardianPhone;
        
        [GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Label Hint;
        
        [GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private _GradesExplainPanel GradesExplainPanel;
        
        public QiyasRequstPage()
        {
            this.InitializeComponent();
        }
    }
}
