/*
 * Builds the registration wizard container with a save button in the title area. When editing is
 * on, tapping it runs the view model's temporary save; otherwise it only shows an alert that the
 * data can't be changed.
 */
using System;
using Acr.UserDialogs;
using AiForms.Effects;
using FFImageLoading.Transformations;
using FluentValidation;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.ViewModels;
using RenbeBex.ViewModels.Tamyouz;
using RenbeBex.Views.Service;
using RenbeBex.Views.Tamyouz;
using RenbeBex.Views.Tamyouz.Registration;
using SlideOverKit;
using XamEffects;
using Xamarin.Forms;

namespace RenbeBex.Views.Sofraa.Registration
{
    public class RegistrationWizardContainerView : NewWizardContainerView
    {
        public RegistrationWizardContainerView(RegistrationViewModel viewModel) : base(viewModel)
        {
            try
            {
                // The same edit flag is passed to the button and also picks its tap action below.
                var btnSave = new _SaveButton(viewModel.IsEditEnabled);
                if (viewModel.IsEditEnabled)
                {
                    Commands.SetTap(btnSave, viewModel.TempSaveCommand);
                    ViewBeforeTitle = btnSave;
                }
                else
                {
                    // With editing off, a tap only shows an alert with a translated OK button, and
                    // nothing is saved.
                    Commands.SetTap(btnSave, new Command(async () =>
                    {
                        await UserDialogs.Instance.NewAlertAsync("عذراً لا يمكن التعديل على بيانات التسجيل",
                            null, TranslateExtension.Translate("OK"));
                    }));
                }

                // Runs after both branches, so the button is shown even when editing is disabled.
                ViewBeforeTitle = btnSave;
            }
            catch (Exception)
            {
                throw;
            }
        }
    }
}
