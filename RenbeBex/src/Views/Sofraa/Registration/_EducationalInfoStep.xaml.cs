/*
 * Registration step view whose constructor builds its layout from XAML that is compiled at build
 * time.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Sofraa.Registration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class _EducationalInfoStep : ContentView
	{
		public _EducationalInfoStep ()
		{
			try {
				// Creates the child elements declared in the view's XAML markup.
				InitializeComponent ();
			} catch (global::System.Exception) {
			}
		}
	}
}
