/*
 * Validates the social-data update DTO. All rules sit in ruleset "1", and FluentValidation runs
 * them only when a caller asks for that ruleset.
 */
using FluentValidation;
using RenbeBex.Behaviors;
using RenbeBex.Views.CompleteProfile.GradesAnnouncement.ServiceClient.Models;

namespace RenbeBex.Views.CompleteProfile
{
    public class CompleteDataValidator : AbstractValidator<AnnounceDegreeUpdateSocialDTO>
    {
        /// <summary>
        /// Ruleset name that callers must pass for these rules to run.
        /// </summary>
        public const string TamyouzPersonalDataEdit = "1";

        public CompleteDataValidator()
        {
            // For editing form

            RuleSet(TamyouzPersonalDataEdit, () =>
            {                
                RuleFor(x => x.Mobile).Must(Validator.ValidSaudiMobileNumber).WithMessage("يجب إدخال رقم الجوال في صيغة 05xxxxxxxx");
                // Website is optional: the URL format is checked only when the field is filled.
                RuleFor(x => x.Website).Must(Validator.ValidUrl).When(x => Validator.IsFilled(x.Website)).WithMessage("صيغة الموقع الإلكتروني غير صحيحة");
            });            
        }
    }
}
