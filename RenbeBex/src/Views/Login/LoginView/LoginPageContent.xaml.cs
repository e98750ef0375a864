/*
 * Builds the layout from its XAML at runtime, then looks up four named elements and stores them in
 * members of the same names for code to use.
 */
namespace RenbeBex.Views.Login.LoginView
{
public partial class LoginPageContent : global::Xamarin.Forms.AbsoluteLayout {
    private void __InitComponentRuntime() {
      global::Xamarin.Forms.Xaml.Extensions.LoadFromXaml(this, typeof(global::RenbeBex.Views.Login.LoginView.LoginPageContent));
      // These lookups must follow LoadFromXaml, since the named elements exist only after loading.
      AnimationView = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Lottie.Forms.AnimationView>(this, "AnimationView");
      BackButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.UserControls.SvgButton>(this, "BackButton");
      PasswordEntry = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::RenbeBex.CustomRender.EnhancedEntry>(this, "PasswordEntry");
      CreateNewAccountButton = global::Xamarin.Forms.NameScopeExtensions.FindByName<global::Xamarin.Forms.Button>(this, "CreateNewAccountButton");
    }
}
}
