/*
 * Validates a Tamyouz registration in three groups of FluentValidation rules that run separately:
 * personal data, educational data and attachments, each registered under a short string key. The
 * constructor reads the view model's passport and Talvavia flags once to decide which conditional
 * rules apply, so each validator instance fits one mode. Most field checks call the static helpers
 * on Validator and localize their messages through Translate, while several rules compare two
 * fields or test the whole object. The attachment rules depend on score fields that the
 * educational rules also check, so both sets read the same Registeration instance.
 */
using FluentValidation;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using System;
using System.Linq;

namespace RenbeBex.Views.Tamyouz.Registration
{
    /// <summary>
    /// Every rule sits inside a named rule set, so a caller must ask for a set by one of the keys
    /// below. In FluentValidation, validating without naming a set runs only the rules outside any
    /// set, and here there are none.
    /// </summary>
    public class RegistrationValidator : AbstractValidator<Services.TamayuzService.Contracts.Registeration>
    {
        /// <summary>
        /// Keys for the three rule sets. A caller passes one of these strings to run only that
        /// group; for example "2" runs the educational rules and nothing from the other two sets.
        /// </summary>
        public const string TamyouzPersonalDataEdit = "1";
        public const string TamyouzEducationalData = "2";
        public const string TamyouzAttachments = "3";
        /// <summary>
        /// The rule lambdas capture the view model, so it must stay alive for as long as the
        /// validator is used.
        /// </summary>
        public RegistrationValidator(TamyouzRegistrationVm model)
        {
            {
                // The three flags are read once, when the validator is built, and every rule below
                // uses these copies. If IsShowPassport or TalvaviaHasIssue changes on the view
                // model, build a new validator or the rules keep the old mode. For a visitor both
                // Talvavia flags are false, and for a local student exactly one of them is true.
                var isVisitor = model.IsShowPassport;
                var manualTalvavia = !model.IsShowPassport && model.TalvaviaHasIssue;
                var normalTalvavia = !model.IsShowPassport && !model.TalvaviaHasIssue;

#pragma warning disable CS0618 // النوع أو العضو قديم
                RuleSet(TamyouzPersonalDataEdit, delegate
                {
                    // Each English name part is checked on its own, so every failing part reports
                    // its own message; whether blank input passes is decided by ValidEnglishInput.
                    RuleFor(x => x.User.EnglishFirstName).Must(Validator.ValidEnglishInput)
                        .WithMessage("The first name must be entered in English".Translate());
                    RuleFor(x => x.User.EnglishSecondName).Must(Validator.ValidEnglishInput)
                        .WithMessage("The second name must be entered in English".Translate());
                    RuleFor(x => x.User.EnglishThirdName).Must(Validator.ValidEnglishInput)
                        .WithMessage("The third name must be entered in English".Translate());
                    RuleFor(x => x.User.EnglishFamilyName).Must(Validator.ValidEnglishInput)
                        .WithMessage("The family name must be entered in English".Translate());

                    RuleFor(x => x.SkypeID).Must(Validator.ValidEmailAddress)
                        .WithMessage("It has to be entered\u00A0skype ID\u00A0As an email".Translate());
                    RuleFor(x => x.Mobile).Must(Validator.ValidInternationalMobileNumber)
                        .WithMessage("The mobile number must be entered correctly".Translate());
                    RuleFor(x => x.GurdianMobileNumber).Must(Validator.ValidInternationalMobileNumber)
                        .WithMessage("Parent's mobile number must be entered correctly".Translate());
                    RuleFor(x => x.EmailAddress).Must(Validator.ValidEmailAddress).WithMessage("Email must be entered correctly".Translate());
                    RuleFor(x => x.GurdianName).Must(Validator.IsFilled).WithMessage("Parent name is required".Translate());
                    RuleFor(x => x.GurdianEmailAddress).Must(Validator.ValidEmailAddress)
                        .WithMessage("Parent email must be entered correctly".Translate());
                    // City and OtherCity exclude each other: a non-visitor must fill City and a
                    // visitor must fill OtherCity, so exactly one of the two is required in any
                    // mode.
                    RuleFor(x => x.City)
                        .NotEmpty()
                        .When(x => !isVisitor)
                        .WithMessage("The city must be chosen".Translate());

                    RuleFor(x => x.OtherCity)
                        .NotEmpty()
                        .When(x => isVisitor)
                        .WithMessage("The city must be entered".Translate());

                    // Passport number and photo are required only for visitors; for local students
                    // they are not checked at all.
                    RuleFor(x => x.PassportNo)
                        .NotEmpty()
                        .When(x => isVisitor)
                        .WithMessage("The passport number must be entered".Translate());

                    RuleFor(x => x.PassportURL)
                        .NotEmpty()
                        .When(x => isVisitor)
                        .WithMessage("The passport photo must be attached".Translate());

                    RuleFor(x => x.Mobile)
                        .NotEqual(x => x.GurdianMobileNumber, StringComparer.InvariantCultureIgnoreCase)
                        .WithMessage("The\u00A0student's mobile number\u00A0must be\u00A0different from the guardian's mobile number\u00A0".Translate());

                    RuleFor(x => x.EmailAddress)
                        .NotEqual(x => x.GurdianEmailAddress, StringComparer.InvariantCultureIgnoreCase)
                        .WithMessage("The\u00A0student’s email\u00A0must be\u00A0different from the parent’s email\u00A0\u00A0".Translate());
                });
#pragma warning restore CS0618 // النوع أو العضو قديم

#pragma warning disable CS0618 // النوع أو العضو قديم
                RuleSet(TamyouzEducationalData, delegate
                 {
                     // This rule reads model.HasYassirInfo from the view model, not from the
                     // object being validated, so its result depends on the view model's state
                     // when validation runs. It shares its property with the next rule, and only
                     // one of the two can apply, depending on the Talvavia mode.
                     RuleFor(x => model.HasYassirInfo)
                     .NotEmpty()
                     .When(x => normalTalvavia)
                     .WithMessage("يجب إسترجاع بيانات المدرسة");

                     RuleFor(x => model.HasYassirInfo)
                     .NotEmpty()
                     .When(x => manualTalvavia)
                     .WithMessage("يجب إدخال بيانات المدرسة");

                     // Both OtherSchoolName rules run for a visitor and report separately, since
                     // no cascade stop is set. An empty name can therefore produce the required
                     // message next to whatever ValidArabicInput returns for it.
                     RuleFor(x => x.OtherSchoolName)
                        .NotEmpty()
                        .When(x => isVisitor)
                        .WithMessage("The name of the school must be entered in Arabic".Translate());

                     RuleFor(x => x.OtherSchoolName)
                         .Must(Validator.ValidArabicInput)
                         .When(x => isVisitor)
                         .WithMessage("لا يمكن إستخدام حروف إنجليزية في حقل اسم المدرسة باللغة العربية");

                     // Unlike the Arabic school name, the English school name is checked in every
                     // mode, visitor or not.
                     RuleFor(x => x.SchoolEnglishName)
                        .Must(Validator.ValidEnglishInput)
                        .WithMessage("The name of the school must be entered in English".Translate());

                     RuleFor(x => x.AcademicTrackID)
                        .Must(Validator.NotEmptyNumber)
                        .WithMessage("يجب إختيار المسار الدراسي");

                     // The stage is required only for non-visitors, while the current class below
                     // is required for everyone.
                     RuleFor(x => x.SchoolEducationalLevel)
                        .NotNull()
                        .When(x => !isVisitor)
                        .WithMessage("The stage must be chosen".Translate());

                     RuleFor(x => x.SchoolClass)
                        .NotNull()
                        .WithMessage("The current class must be chosen".Translate());
                     // Major and University always go through ValidEnglishInput. The three
                     // optional activity fields after them are checked only when filled, so a
                     // blank activity passes.
                     RuleFor(x => x.Major).Must(Validator.ValidEnglishInput).WithMessage("It has to be entered\u00A0Major\u00A0In English".Translate());
                     RuleFor(x => x.University).Must(Validator.ValidEnglishInput).WithMessage("It has to be entered\u00A0University\u00A0In English".Translate());

                     RuleFor(x => x.VoluntaryWork).Must(Validator.ValidEnglishInput)
                     .When(x => Validator.IsFilled(x.VoluntaryWork))
                     .WithMessage("It has to be entered\u00A0voluntary work\u00A0In English".Translate());

                     RuleFor(x => x.InventionsOrScientificResearch).Must(Validator.ValidEnglishInput)
                     .When(x => Validator.IsFilled(x.InventionsOrScientificResearch))
                     .WithMessage("It has to be entered\u00A0Inventions or Scientific Research\u00A0In English".Translate());

                     RuleFor(x => x.NationalInternationalContestsAndAward).Must(Validator.ValidEnglishInput)
                     .When(x => Validator.IsFilled(x.NationalInternationalContestsAndAward))
                     .WithMessage("It has to be entered\u00A0National and International Contests and Award\u00A0In English".Translate());
                     RuleFor(x => x.GradePercentageOf10TH).Must(Validator.ValidPercentage).WithMessage("10 must be enter the grade percentage".Translate());
                     RuleFor(x => x.GradePercentageOf9TH).Must(Validator.ValidPercentage).WithMessage("9 must be enter the grade percentage".Translate());

                     // The rule spans three fields, so it tests the whole object. At least one of
                     // SAT, TOEFL or IELTS must count as a number; for example, only TOEFL "90"
                     // entered is enough. The failure is attached to the object rather than to one
                     // field.
                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.SATScore) || Validator.IsNumber(x.TOEFLScore) || Validator.IsNumber(x.IELTSScore))
                     .WithMessage("You must enter one degree for any of\u00A0SAT, TOEFL, IELTS".Translate());

                     // Runs only when SATScore is numeric. The value must be above -1 and at most
                     // 1600, so "1600" passes and "1601" fails.
                     RuleFor(x => x.SATScore).Must(x => { double.TryParse(x, out double number); return number > -1 && number <= 1600; })
                         .When(x => Validator.IsNumber(x.SATScore))
                         .WithMessage("Degree\u00A0SAT\u00A0It must be between 0-1600".Translate());

                     // Each of the six subject scores below is required on its own and must be
                     // numeric. Like the combined test rule, each one is written against the whole
                     // object, so its error names no single field.
                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.MathScore))
                     .WithMessage("يجب إدخال Math Score".Translate());

                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.PhysicsScore))
                     .WithMessage("يجب إدخال Physics Score".Translate());

                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.BiologyScore))
                     .WithMessage("يجب إدخال Biology Score".Translate());

                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.ChemistryScore))
                     .WithMessage("يجب إدخال Chemistry Score".Translate());

                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.ITScore))
                     .WithMessage("يجب إدخال IT Score".Translate());

                     RuleFor(x => x)
                     .Must(x => Validator.IsNumber(x.EnglishScore))
                     .WithMessage("يجب إدخال English Score".Translate());

                     // OtherExamScore is nullable, and a null compared with > 0 gives false. So
                     // when OtherExamRequired is set, a missing score fails, a score of 0 fails,
                     // and 5 passes.
                     RuleFor(x => x.OtherExamScore)
                     .Must(x => x > 0)
                     .When(x => x.OtherExamRequired)
                     .WithMessage("Other Exam Score is required");
                 });
#pragma warning restore CS0618 // النوع أو العضو قديم

                // The attachment checks follow the scores entered in the educational step: a
                // report is demanded only for a test that has a numeric score on the same object.
                RuleSet(TamyouzAttachments, delegate
                    {
                     // SAT
                     RuleFor(x => x.SATScoreReportURL).NotEmpty()
                         .When(x => Validator.IsNumber(x.SATScore))
                         .WithMessage("A test score must be attached\u00A0SAT".Translate());

                     RuleFor(x => x.TOEFLScoreReportURL).NotEmpty()
                         .When(x => Validator.IsNumber(x.TOEFLScore))
                         .WithMessage("A test score must be attached\u00A0TOEFL".Translate());

                     RuleFor(x => x.IELTScoreReportURL).NotEmpty()
                         .When(x => Validator.IsNumber(x.IELTSScore))
                         .WithMessage("A test score must be attached\u00A0IELTS".Translate());
                     // This rule tests HasValue rather than OtherExamRequired, so any entered
                     // other-exam score asks for a report, even when that exam is not required.
                     RuleFor(x => x.OtherExamScoreReportURL).NotEmpty()
                         .When(x => x.OtherExamScore.HasValue)
                         .WithMessage("Other Exam Score Report is required");

                     // The four core documents are checked together, and only for null. A failure
                     // produces a single message that does not say which file is missing.
                     RuleFor(x => x).Must(x => x.StudentIdentityURL != null
                     && x.GradeSchoolTranscriptOf9THURL != null
                     && x.GradeSchoolTranscriptOf10THURL != null
                     && x.EssayURL != null)
                     .WithMessage("All required files must be attached.".Translate());
                 });
            }
        }
    }
}
