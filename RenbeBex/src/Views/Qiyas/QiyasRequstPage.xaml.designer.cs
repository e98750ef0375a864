namespace RenbeBex.Views.Qiyas {
    
    
    public partial class QiyasRequstPage : global::Xamarin.Forms.ContentPage {
        
        private void __InitComponentRuntime() {
            global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(QiyasRequstPage));
            Form = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.StackLayout>(this, "Form");
            PhoneNumber = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "PhoneNumber");
            GuardianName = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "GuardianName");
            GuardianPhone = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "GuardianPhone");
            Hint = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Label>(this, "Hint");
            GradesExplainPanel = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.Views.Qiyas._GradesExplainPanel>(this, "GradesExplainPanel");
        }
    }
}
