/*
 * Defines FluentValidation rules for an exemption fee request. The eligibility flag must be true,
 * and when it is, all three uploaded-file URLs must be present. Messages are translated once, when
 * the validator is built.
 */
using FluentValidation;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.InternationalProgramsService.Contracts;

namespace RenbeBex.Views.InternationalPrograms.Payment
{
    public class ExemptionFeeRequestValidator : AbstractValidator<ExemptionFeeRequest>
    {
        public ExemptionFeeRequestValidator()
        {
            // A false flag fails here, and the When conditions below then skip the three upload
            // checks, so only this message is reported.
            RuleFor(x => x.IsRelatedTheFollowingcategories)
                .Equal(true).WithMessage(TranslateExtension.Translate("You cannot request payment exemption if you don’t belong to a category eligible for support."));
            // NotEmpty rejects a null, empty or whitespace-only string.
            RuleFor(x => x.EvidenceReportURL)
                .NotEmpty()
                .When(x => x.IsRelatedTheFollowingcategories)
                .WithMessage(TranslateExtension.Translate("Supporting evidence file must be uploaded."));

            RuleFor(x => x.StudentIdentityURL)
               .NotEmpty()
               .When(x => x.IsRelatedTheFollowingcategories)
               .WithMessage(TranslateExtension.Translate("A copy of the student ID must be uploaded."));

            RuleFor(x => x.GuardianIdentityOrFamilyRecordURL)
               .NotEmpty()
               .When(x => x.IsRelatedTheFollowingcategories)
               .WithMessage(TranslateExtension.Translate("A copy of parent’s Id or the family register must be uploaded."));
        }
    }
}
