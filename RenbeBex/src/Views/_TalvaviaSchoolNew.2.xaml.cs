/*
 * Registers four bool bindable properties on the _TalvaviaSchoolNew content view so a hosting page
 * can set or bind them. Each is created with BindingMode.TwoWay as its default, so a binding that
 * names no mode also writes changes made on the view back to its source.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views
{
    public partial class _TalvaviaSchoolNew : ContentView
    {
        /// <summary>
        /// Defaults to false. No validation or property-changed callback is passed, so a new value
        /// is only stored and reported through the usual BindableObject change notification.
        /// </summary>
        public static readonly BindableProperty AskForClassProperty = BindableProperty.Create(  propertyName: "AskForClass",
                                                                                                              returnType: typeof(bool),
                                                                                                              declaringType: typeof(_TalvaviaSchoolNew),
                                                                                                              defaultValue: false,
                                                                                                              defaultBindingMode: BindingMode.TwoWay);


        /// <summary>
        /// Same shape as AskForClassProperty: it is a bool, false by default, and two-way unless a
        /// binding sets its own mode.
        /// </summary>
        public static readonly BindableProperty ShowSchoolEnglishNameProperty = BindableProperty.Create(propertyName: "ShowSchoolEnglishName",
                                                                                                              returnType: typeof(bool),
                                                                                                              declaringType: typeof(_TalvaviaSchoolNew),
                                                                                                              defaultValue: false,
                                                                                                              defaultBindingMode: BindingMode.TwoWay);


        /// <summary>
        /// Also a bool and false by default. When its value changes, PropertyChanged reports it
        /// under the name ShowSchoolType.
        /// </summary>
        public static readonly BindableProperty ShowSchoolTypeProperty = BindableProperty.Create(  propertyName: "ShowSchoolType",
                                                                                                              returnType: typeof(bool),
                                                                                                              declaringType: typeof(_TalvaviaSchoolNew),
                                                                                                              defaultValue: false,
                                                                                                              defaultBindingMode: BindingMode.TwoWay);



        /// <summary>
        /// Unlike the other three, this defaults to true, so it reads as enabled until a binding or
        /// setter clears it. IsEnabeled is separate from the IsEnabled inherited from
        /// VisualElement, so setting one does not change the other.
        /// </summary>
        public static readonly BindableProperty IsEnabeledProperty = BindableProperty.Create(propertyName: "IsEnabeled",
                                                                                                              returnType: typeof(bool),
                                                                                                              declaringType: typeof(_TalvaviaSchoolNew),
                                                                                                              defaultValue: true,
                                                                                                              defaultBindingMode: BindingMode.TwoWay);
    }
}
