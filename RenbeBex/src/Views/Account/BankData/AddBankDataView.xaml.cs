/*
 * Code-behind for a bank-data entry page. It builds its XAML components, calls Initialized on Vm,
 * and exposes two translated bank types.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.Account;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using Xamanimation;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Account.BankData
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class AddBankDataView : ContentPage
	{
		public AddBankDataView()
		{
			InitializeComponent();
			Vm.Initialized();
		}


		/// <summary>
		/// Each read builds a fresh list, with Id 1 for the local and Id 2 for the international
		/// bank name.
		/// </summary>
		public List<LookupValue> BankTypes => new List<LookupValue>
				{
					new LookupValue{ Id = 1, Name = "Local Bank".Translate()},
					new LookupValue{Id = 2, Name = "International Bank ".Translate()}
				};
	}
}
