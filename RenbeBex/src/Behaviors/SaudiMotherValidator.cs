/*
 * Checks a Saudi mother's details only under the TamyozSaudiMother rule set. Name, mother's ID
 * file and birth certificate must be present, the national ID must pass NationalIdNumber, and the
 * mobile is checked only when given.
 */
using FluentValidation;
using RenbeBex.Services.TamayuzService.Contracts;
using static RenbeBex.Behaviors.Validator;

namespace RenbeBex.Behaviors
{
    public class SaudiMotherValidator : AbstractValidator<SaudiMotherInfo>
    {
        public const string TamyozSaudiMother = "TamyozSaudiMother";
        public SaudiMotherValidator()
        {
            // FluentValidation runs these rules only when a caller asks for this rule set by name,
            // so plain validation checks none of them.
            RuleSet(TamyozSaudiMother, () =>
            {
                RuleFor(x => x.MotherName).NotEmpty().WithMessage("يجب إدخال إسم الام");
                RuleFor(x => x.MotherNationalId).Must(NationalIdNumber).WithMessage("يجب إدخال رقم هوية الأم في صورة صحيحة");
                // An empty mobile passes, because ValidSaudiMobileNumber runs only when IsFilled
                // holds for the value.
                RuleFor(x => x.MotherMobile).Must(ValidSaudiMobileNumber).When(x=> IsFilled(x.MotherMobile))
                    .WithMessage("يجب إدخال رقم جوال الأم في صورة صحيحة");
                RuleFor(x => x.MotherIdImgUrl).NotEmpty().WithMessage("يجب إرفاق ملف هوية الأم");
                RuleFor(x => x.BirthIdImgUrl).NotEmpty().WithMessage("يجب إرفاق شهادة ميلاد الطالب");
            });
        }
    }
}
