/*
 * Validation rules for a student's survey record, split into five named rule sets so that each
 * step of a wizard can be checked on its own. A caller picks a step by passing one of the public
 * name constants as the rule set to run. Every rule here sits inside a named set, so a plain
 * validation call that selects no set checks none of them. Each failure message goes through
 * Translate before it is shown. WishesView only hands its view model to the shared wizard
 * container.
 */
using System.Linq;
using FluentValidation;
using RenbeBex.Behaviors;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.InternationalProgramsService.Contracts;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.Views.InternationalPrograms.WishesViews
{
    /// <summary>
    /// Validates DesireStudentInformation one step at a time. A step's rules run only when its rule
    /// set name is requested.
    /// </summary>
    public class SurveyValidator : AbstractValidator<DesireStudentInformation>
    {
        /// <summary>
        /// Each constant must match the name passed to RuleSet below, since callers choose which
        /// rules run by giving this exact string.
        /// </summary>
        public const string SurveyPersonalDataStep = "SurveyPersonalDataStep";
        public const string SurveyGuardianDataStep = "SurveyGuardianDataStep";
        public const string SurveySchoolDataStep = "SurveySchoolDataStep";
        public const string SurveyStepOne = "SurveyStepOne";
        public const string SurveyStepTwo = "SurveyStepTwo";
        public SurveyValidator()
        {
            RuleSet(SurveyPersonalDataStep, () =>
            {
                // The passport number is required only when HasPassport is true. The English name
                // on the next rule is required in every case.
                RuleFor(x => x.PassportNumber).NotEmpty().When(x => x.HasPassport).WithMessage(Translate("The passport number must be entered"));
                RuleFor(x => x.PassportEnglishName).NotEmpty().WithMessage(Translate("The English name has to be written"));
                // DateTime.Today is read once, when the validator is constructed, and the
                // comparison is strict. For example, an expiry date equal to that day fails, and
                // the next day passes.
                RuleFor(x => x.PassportExpiryDateValue).GreaterThan(System.DateTime.Today).When(x => x.HasPassport).WithMessage(Translate("The expiration date of the passport must be entered in the future"));
            });
            RuleSet(SurveyGuardianDataStep, () =>
            {
                RuleFor(x => x.GuardianName).NotEmpty().WithMessage(Translate("The name of the guardian must be written"));
                // NotNull only checks that some relationship value was chosen, not which one.
                RuleFor(x => x.GuardianKindershipType).NotNull().WithMessage(Translate("The relationship must be chosen"));
                RuleFor(x => x.GuardianCareer).NotEmpty().WithMessage(Translate("The guardian's job must be written"));
                // The shared helper decides what counts as a valid number. This message appears
                // whenever the helper returns false.
                RuleFor(x => x.GuardianMobile).Must(Behaviors.Validator.NotNullValidSaudiMobileNumber).WithMessage(Translate("The guardian's mobile number must be written"));
                // FluentValidation's email rule lets a null value pass. Unlike the principal's
                // email, this rule therefore does not force the guardian's email to be present.
                RuleFor(x => x.GuardianEmail).EmailAddress(FluentValidation.Validators.EmailValidationMode.AspNetCoreCompatible).WithMessage(Translate("The parent's email must be written"));
                RuleFor(x => x.RankInFamily).NotEmpty().WithMessage(Translate("The order of the student in the family must be written"));
            });
            RuleSet(SurveySchoolDataStep, () =>
            {
                RuleFor(x => x.SchoolmasterName).NotEmpty().WithMessage(Translate("The name of the principal must be written"));
                RuleFor(x => x.SchoolmasterMobile).Must(Behaviors.Validator.NotNullValidSaudiMobileNumber).WithMessage(Translate("The school principal's mobile number must be written correctly"));
                RuleFor(x => x.SchoolmasterEmail).Must(Behaviors.Validator.ValidEmailAddress).WithMessage(Translate("A valid email must be written for the principal"));
            });
            RuleSet(SurveyStepOne, () =>
            {
                // Each rule pairs a yes/no flag with its details text. The details are required
                // only while the flag is true, so any text left after the flag is cleared is not
                // checked.
                RuleFor(x => x.HealthProblemsDetails).NotEmpty().When(x => x.HasHealthProblems).WithMessage(Translate("It is necessary to write the type of health problems"));
                RuleFor(x => x.IELTSDetails).NotEmpty().When(x => x.HasIELTSBefore).WithMessage(Translate("You must write the degree you got in the test\u00A0IELTS"));
                RuleFor(x => x.TOEFLDetails).NotEmpty().When(x => x.HasTOEFLBefore).WithMessage(Translate("You must write the degree you got in the test\u00A0TOEFL"));
                RuleFor(x => x.SATDetails).NotEmpty().When(x => x.HasSATBefore).WithMessage(Translate("You must write the degree you got in the test\u00A0SAT"));
                RuleFor(x => x.InternationalProgramsDetails).NotEmpty().When(x => x.HasInternationalProgramsBefore).WithMessage(Translate("The name of the competition and the year of participation must be written and did you get a prize?"));
                RuleFor(x => x.ParticipatedGiftedProgramsDetails).NotEmpty().When(x => x.HasParticipatedGiftedPrograms).WithMessage(Translate("The name of the programs and the year of participation must be written"));
                RuleFor(x => x.CertificatesfromPreviousParticipatesDetails).NotEmpty().When(x => x.HasCertificatesfromPreviousParticipates).WithMessage(Translate("The name of the certificate and the year of participation must be written"));
                RuleFor(x => x.ScientificResearchBeforeDetails).NotEmpty().When(x => x.HasScientificResearchBefore).WithMessage(Translate("The research title and year of writing must be written"));
                RuleFor(x => x.ParticipatedOutsideSABeforeDetails).NotEmpty().When(x => x.HasParticipatedOutsideSABefore).WithMessage(Translate("The name of the programs and the year of participation must be written"));
            });
            RuleSet(SurveyStepTwo, () =>
            {
                // Passes when at least one country has IsSelected set. A null Countries list makes
                // FirstOrDefault throw instead of producing a validation failure.
                RuleFor((x) => x.Countries).Must((x)=> x.FirstOrDefault(i=>i.IsSelected) != null ).WithMessage(Translate("At least one country must be selected"));
                RuleFor(x => x.BestThreeCourseMaterials).NotEmpty().WithMessage(Translate("The best three subjects must be written"));
                RuleFor(x => x.DescribeYourself).NotEmpty().WithMessage(Translate("You must write a paragraph describing yourself"));
                RuleFor(x => x.ThreeAttributesDescribedByYourFriends).NotEmpty().WithMessage(Translate("You must write three adjectives that your friends describe you"));
                RuleFor(x => x.YourselfAfterTenYears).NotEmpty().WithMessage(Translate("You must write where you see yourself after ten years?"));
            });
        }
    }

    /// <summary>
    /// Adds no behaviour of its own. It only gives the wishes view model to the wizard container
    /// base class.
    /// </summary>
    public class WishesView : Service.WizardContainerView
    {
        public WishesView(WishesViewModel navigableVm) : base(navigableVm)
        {
        }
    }
}
