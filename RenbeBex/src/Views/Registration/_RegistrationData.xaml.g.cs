namespace RenbeBex.Views.Registration {
    using Xamarin.Forms;
    using Xamarin.Forms.Xaml;
    
    
    /// <summary>
    /// _RegistrationData
    /// </summary>
    [global::Xamarin.Forms.Xaml.XamlCompilationAttribute(global::Xamarin.Forms.Xaml.XamlCompilationOptions.Skip)]
    [global::Xamarin.Forms.Xaml.XamlFilePathAttribute(@"Views\Registration\_RegistrationData.xaml")]
    public partial class _RegistrationData : Xamarin.Forms.StackLayout {
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry Email;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry EmailRetype;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry Password;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry PasswordRetype;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.CustomRender.EnhancedEntry MobileNumber;
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private global::RenbeBex.UserControls.YesNoSelection IsStudentControl;
        
        public _RegistrationData() {
            this.InitializeComponent();
        }
        
        [global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Forms.Build.Tasks.XamlG", "2.0.0.0")]
        private void InitializeComponent() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(_RegistrationData));
            Email = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "Email");
            EmailRetype = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "EmailRetype");
            Password = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "Password");
            PasswordRetype = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "PasswordRetype");
            MobileNumber = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "MobileNumber");
            IsStudentControl = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.UserControls.YesNoSelection>(this, "IsStudentControl");
        }
    }
}
