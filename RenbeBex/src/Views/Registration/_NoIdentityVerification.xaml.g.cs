namespace RenbeBex.Views.Registration {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    /// <summary>
    /// _NoIdentityVerification
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Skip)]
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute(@"Views\Registration\_NoIdentityVerification.xaml")]
    public partial class _NoIdentityVerification : Xamarin.Forms.StackLayout {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout FullName;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry FirstNameArabic;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry SecondNameArabic;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry ThirdNameArabic;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry FourthNameArabic;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout FullNameEnglish;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout IsGulf;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout IsBedon;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private Xamarin.Forms.StackLayout IsVisitor;
        
        public _NoIdentityVerification() {
            this.InitializeComponent();
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(_NoIdentityVerification));
            FullName = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "FullName");
            FirstNameArabic = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "FirstNameArabic");
            SecondNameArabic = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "SecondNameArabic");
            ThirdNameArabic = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "ThirdNameArabic");
            FourthNameArabic = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "FourthNameArabic");
            FullNameEnglish = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "FullNameEnglish");
            IsGulf = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "IsGulf");
            IsBedon = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "IsBedon");
            IsVisitor = global::Xamarin.Forms.NameScopeExtensions.FindByName<Xamarin.Forms.StackLayout>(this, "IsVisitor");
        }
    }
}
