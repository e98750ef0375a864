/*
 * Holds the bindable guardian answers of a registration form: name, relation, phone numbers,
 * e-mail and whether the mother is Saudi, most with a validity flag. Relation options come from
 * the kinship lookup through LoadRelativeRelations. Two aggregate properties combine the flags
 * differently: IsDataValid uses the home-phone flag, while IsValidModel uses the e-mail flag. The
 * button text and the visibility of the mother question are taken from shared Taarrof state.
 */
using System;
using System.Collections.Generic;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Models.Taarrof
{
    public class GuardianInfo : NotifyPropertyChange
    {
        private readonly LookupService _lookupService = new LookupService();
        private string _email;
        private string _guardianName;
        private string _guardianPhoneNumber;
        private string _homePhoneNumber;

        private bool _isGuardianNameValid;
        private bool _isGuardianPhoneNumberValid;
        private bool _isHomePhoneNumberValid;
        private bool _isRelativeRelationValid;
        private bool _isSaudiMother;

        /// <summary>
        /// Starts as an object rather than null, so bindings that read RelativeRelation.Name have a
        /// value before any relation is picked.
        /// </summary>
        private LookupValue _relativeRelation = new LookupValue {Name = ""};

        private List<LookupValue> _relativeRelations;

        public Func<System.Threading.Tasks.Task<LookupListResultG>> LoadRelativeRelations =>
            _lookupService.GetKinshipType;

        public string GuardianName
        {
            get => _guardianName;
            set => SetProperty(ref _guardianName, value);
        }

        public LookupValue RelativeRelation
        {
            get => _relativeRelation;
            set => SetProperty(ref _relativeRelation, value);
        }

        public string GuardianPhoneNumber
        {
            get => _guardianPhoneNumber;
            set => SetProperty(ref _guardianPhoneNumber, value);
        }

        public string HomePhoneNumber
        {
            get => _homePhoneNumber;

            set => SetProperty(ref _homePhoneNumber, value);
        }

        public List<LookupValue> RelativeRelations
        {
            get => _relativeRelations;
            set => SetProperty(ref _relativeRelations, value);
        }

        public string Email
        {
            get => _email;
            set => SetProperty(ref _email, value);
        }

        public bool IsSaudiMother
        {
            get => _isSaudiMother;
            set => SetProperty(ref _isSaudiMother, value);
        }

        /// <summary>
        /// Teacher nominations get Next; otherwise the text is Registration when there is no
        /// earlier registration and save when one exists.
        /// </summary>
        public string NextButtonText
        {
            get
            {
                if (SharedStatuses.Taarrof.IsTeacherNomination)
                    return TranslateExtension.Translate("Next");
                return SharedStatuses.Taarrof.OldTaarrofRegistration == null
                    ? TranslateExtension.Translate("Registration")
                    : TranslateExtension.Translate("save");
            }
        }

        /// <summary>
        /// The mother question is hidden only when the user's VerificationType equals 2.
        /// </summary>
        public bool IsShowMotherQuestion => SharedStatuses.Taarrof.TaarrofUser.VerificationType != 2;

        public bool IsGuardianNameValid
        {
            get => _isGuardianNameValid;
            set => SetProperty(ref _isGuardianNameValid, value);
        }

        public bool IsRelativeRelationValid
        {
            get => _isRelativeRelationValid;
            set => SetProperty(ref _isRelativeRelationValid, value);
        }

        public bool IsGuardianPhoneNumberValid
        {
            get => _isGuardianPhoneNumberValid;
            set => SetProperty(ref _isGuardianPhoneNumberValid, value);
        }

        public bool IsHomePhoneNumberValid
        {
            get => _isHomePhoneNumberValid;
            set => SetProperty(ref _isHomePhoneNumberValid, value);
        }

        /// <summary>
        /// True only when the name, relation, guardian-phone and home-phone flags are all true; the
        /// setter writes the given value to those same four.
        /// </summary>
        public bool IsDataValid
        {
            get => IsGuardianNameValid && IsRelativeRelationValid && IsGuardianPhoneNumberValid &&
                   IsHomePhoneNumberValid;
            set => IsGuardianNameValid = IsRelativeRelationValid =
                IsGuardianPhoneNumberValid = IsHomePhoneNumberValid = value;
        }

        private bool _isEmailValid;

        public bool IsEmailValid
        {
            get => _isEmailValid;
            set => SetProperty(ref _isEmailValid, value);
        }

        /// <summary>
        /// Uses the e-mail flag in place of the home-phone one. Its setter ignores the assigned
        /// value and sets the four flags to true, so assigning false still marks them valid.
        /// </summary>
        public bool IsValidModel
        {
            get => IsGuardianNameValid && IsRelativeRelationValid && IsGuardianPhoneNumberValid &&
                   IsEmailValid;
            set => IsGuardianNameValid = IsRelativeRelationValid = IsGuardianPhoneNumberValid = IsEmailValid = true;
        }
    }
}
