/*
 * Builds the teacher-nomination wizard by passing a new TeacherNominationVm to the
 * WizardContainerView base; it adds no behaviour of its own.
 */
using RenbeBex.Services.TaarrofService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.ViewModels.Taarrof;
using RenbeBex.Models;
using RenbeBex.Views.Service;
using RenbeBex.Services;
using RenbeBex.UserControls;

using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using XamEffects;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Views.Taarrof
{
    public class TeacherNominationView:WizardContainerView
    {
        #region ClassConstructor

        public TeacherNominationView ( ) : base(new TeacherNominationVm())
        {
        }
        #endregion
    }
}
