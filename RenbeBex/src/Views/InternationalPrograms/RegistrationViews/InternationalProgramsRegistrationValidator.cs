/*
 * Defines the form rules for an international-programs registration, grouped into five named rule
 * sets, one per wizard step. The view model checks one step at a time by passing one of the
 * rule-set name constants, so rules from later steps don't block earlier ones. Every rule sits
 * inside a rule set, so a plain validation call that names no rule set checks none of them.
 */
using FluentValidation;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.InternationalProgramsService.Contracts;

namespace RenbeBex.Views.InternationalPrograms.RegistrationViews
{
    public class InternationalProgramsRegistrationValidator : FluentValidation.AbstractValidator<InternationalProgramsRegistration>
    {
        /// <summary>
        /// Each constant is the rule-set name used both here and by the view model when it
        /// validates a single step, so both sides must keep the same text.
        /// </summary>
        public const string PersonalData = "PersonalData";
        public const string LivingData = "LivingData";
        public const string EducationalData = "EducationalData";
        public const string GuardianData = "GuardianData";
        public const string AcceptTermsAndConditions = "AcceptTermsAndConditions";

        public InternationalProgramsRegistrationValidator()
        {
            RuleSet(PersonalData, () =>
            {
                // Reads Mobile through UserId, so UserId must be set before validation;
                // LoadOldRegistration in the view model assigns it in both of its branches.
                RuleFor(x => x.UserId.Mobile).Must(Validator.NotNullValidSaudiMobileNumber)
                    .WithMessage("A valid Saudi mobile number is required".Translate());
                RuleFor(x => x.PassportEnglishName)
                    .NotEmpty().WithMessage("The name must be entered in English".Translate());
            });

            RuleSet(LivingData, () =>
            {
                RuleFor(x => x.Area).NotNull().WithMessage("The administrative region must be chosen".Translate());
                RuleFor(x => x.City).NotNull().WithMessage("The city of residence must be chosen".Translate());
                RuleFor(x => x.Address).NotEmpty().WithMessage("The name of the neighborhood must be entered".Translate());
                // This message is passed to WithMessage as written, without the Translate call the
                // other messages use.
                RuleFor(x => x.HomeTel).Must(Validator.NotNullValidPhoneNumber).WithMessage("لابد من إدخال رقم هاتف المنزل ويجب أن يكون بالصيغة التالية: 011XXXXXXX");
            });

            RuleSet(EducationalData, () =>
            {
                RuleFor(x => x.SchoolType).NotNull().WithMessage("School type must be chosen".Translate());
                RuleFor(x => x.SchoolPhone).Must(Validator.IsNumber).WithMessage("The school phone number must be entered as a number".Translate());
            });

            RuleSet(GuardianData, () =>
            {
                RuleFor(x => x.GurdianName).NotEmpty().WithMessage("The name of the guardian must be entered".Translate());
                RuleFor(x => x.GurdianRelationshipType).NotNull().WithMessage("The relationship must be chosen".Translate());
                RuleFor(x => x.GurdianCareer).NotEmpty().WithMessage("The guardian must be entered".Translate());
                RuleFor(x => x.GurdianEducationalLevel).NotNull().WithMessage("The educational level of the guardian must be chosen".Translate());
                RuleFor(x => x.GurdianMobile).Must(Validator.NotNullValidSaudiMobileNumber).WithMessage("Parent's mobile number must be entered correctly".Translate());
                // A null guardian email passes EmailAddress, so only a value that is present is
                // checked for format.
                RuleFor(x => x.GurdianEmail).EmailAddress().WithMessage("You must enter a valid email".Translate());
                // Targets the whole object because it compares two properties; it fails when the
                // guardian's mobile equals the student's mobile held in UserId, and the error is
                // not tied to a single field.
                RuleFor(x => x).Must(x => x.GurdianMobile != x.UserId.Mobile).WithMessage("The guardian’s mobile number cannot be the same as the student’s mobile number".Translate());
            });

            // The terms step only requires that a "how did you know" choice was made.
            RuleSet(AcceptTermsAndConditions, () =>
            {
                RuleFor(x => x.HowDidYouKnow).NotNull().WithMessage("It is necessary to choose how you learned about the talent scientific programs".Translate());
            });
        }
    }
}
