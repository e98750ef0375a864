/*
 * Shows a popup where the user picks one option for an arbitration criterion, then sends the
 * result to listeners through the PubSub hub. When the binding context becomes an
 * ArbitratorProjectCriteriaResults, the popup keeps that object and its prior degree and note.
 * Tapping an option card selects it and clears the others. The select button copies the chosen
 * option's mark and text onto the criterion, publishes ArbitrationGroupTotalChanged and closes the
 * popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using PubSub;

namespace RenbeBex.Views.Ibda.Arbitration
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class CriteriaEvaluationPopup 
	{
		private ArbitratorProjectCriteriaResults _currentCriteria;
		/// <summary>
		/// Set by Button_OnClicked; once it is true, later binding context changes no longer
		/// replace the stored criterion or its old values.
		/// </summary>
		private bool _buttonClicked;
		
		private string _oldDegree;
		private string _oldNote;
		
		public List<ArbitrationCriteriaOption> Options { get; set; }
		public CriteriaEvaluationPopup()
		{
			InitializeComponent();
			BindingContextChanged += CriteriaEvaluationPopup_BindingContextChanged;
		}
		
		public CriteriaEvaluationPopup(List<ArbitrationCriteriaOption> options)
        {
            InitializeComponent();
            Options = options;
            BindingContextChanged += CriteriaEvaluationPopup_BindingContextChanged;
            // Binding to itself makes Options available to the XAML; the type check in the handler
            // fails for this object, so _currentCriteria is only set once a criteria object is
            // assigned.
            BindingContext = this;
            Device.BeginInvokeOnMainThread(() =>
			{
				
			});
        }

		private void CriteriaEvaluationPopup_BindingContextChanged(object sender, EventArgs e)
		{
			if (BindingContext is ArbitratorProjectCriteriaResults data && !_buttonClicked)
			{
				_currentCriteria =  (ArbitratorProjectCriteriaResults)BindingContext;
				_oldDegree =  data.Degree.ToString();
				_oldNote = data.ProjectArbitratorNote;
			}
			
		}

		protected override void OnDisappearing()
		{
			if (BindingContext is ArbitratorProjectCriteriaResults data && _buttonClicked)
			{
				
			}
			base.OnDisappearing();
		}

		private  void Button_OnClicked(object sender, EventArgs e)
		{
			if (BindingContext is ArbitratorProjectCriteriaResults data)
			{
				Hub.Default.Publish(new  ArbitrationGroupTotalChanged(data.GroupName, data));
			}

			_buttonClicked = true;
			Services.SharedStatuses.NavigationService.PopPopupAsync();
		}

		private void MaterialCard_Clicked(object sender, EventArgs e)
		{
			try
			{
				var data = (ArbitrationCriteriaOption) ((CustomRender.MaterialCard) sender).BindingContext;
				// Captured before the reset loop, so tapping a selected card deselects it, leaves
				// none selected and disables BtnSelect.
				var newStatus = !data.IsSelected;
            
				foreach (var criteriaOption in _currentCriteria.CriteriaOptions)
				{
					criteriaOption.IsSelected = false;
				}

				data.IsSelected = newStatus;
				BtnSelect.IsEnabled =  _currentCriteria.CriteriaOptions.Any(a => a.IsSelected);
			}
			catch (Exception exception)
			{
			}
			
			
			
		}

		private void BtnSelect_Clicked(object sender, EventArgs e)
		{
			Device.BeginInvokeOnMainThread(async () =>
			{
				try
				{
					// MaterialCard_Clicked keeps at most one option selected, so this picks that
					// single option.
					var selected = _currentCriteria.CriteriaOptions.FirstOrDefault(a => a.IsSelected);
					_currentCriteria.Degree = selected.Mark;
					_currentCriteria.CriteriaNotes = selected.Option;
					Hub.Default.Publish(new ArbitrationGroupTotalChanged(_currentCriteria.GroupName, _currentCriteria));
					await Rg.Plugins.Popup.Services.PopupNavigation.Instance.PopAsync();
				}
				catch (Exception exception)
				{
					
				}
				
			});
		}
	}
}
