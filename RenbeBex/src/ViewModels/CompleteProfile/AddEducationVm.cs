/*
 * Holds the education part of a profile form and checks it before it is accepted. StudyLevel.Id
 * picks which of three sub-models is checked: 1 uses SchoolEducationVm, 2 uses UniversityEducation
 * and 3 uses GraduateStudiesEducation. The constructor creates all three, so their references
 * start non-null. EducationStatus drives IsGraduate and decides which graduation fields are
 * required. ValidateEducationData gathers every failed rule into one text, shows it in a single
 * alert and returns false, or returns true when nothing failed; on levels 2 and 3 it also fills
 * some empty choices with Id -1 placeholders, so it changes the model it checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using Xamarin.Forms.Internals;

namespace RenbeBex.ViewModels.CompleteProfile
{
    public class AddEducationVm : ViewModelBase
    {
        /// <summary>
        /// All three sub-models are created up front, whatever the study level, so bindings and
        /// validation can read their fields without the sub-model reference itself being null.
        /// </summary>
        public AddEducationVm()
        {
            SchoolEducationVm = new SchoolEducationVm();
            UniversityEducation = new UnivertsityEducation();
            GraduateStudiesEducation = new GraduateStudiesEducation();
        }
        int _id;
        long _createdBy;
        /// <summary>
        /// ValidateEducationData reads StudyLevel.Id directly, so this must be set before
        /// validating; a null value throws there. Ids 1, 2 and 3 select the school, university and
        /// graduate checks, and any other Id adds no message, so validation passes.
        /// </summary>
        public LookupValue StudyLevel { get => _studyLevel; set => SetProperty(ref _studyLevel, value); }

        public LookupValue EducationStatus
        {
            get => _educationStatus;
            set
            {
                // IsGraduate is derived here and assigned before the status is stored: a status
                // with Id 2 gives true, while a null status or any other Id gives false.
                IsGraduate = value != null && value.Id == 2;
                SetProperty(ref _educationStatus, value);
            } 
        } 
        /// <summary>
        /// Replacing a sub-model through these setters swaps the whole object, and validation reads
        /// whichever instance is current; a null sub-model would throw in the matching case.
        /// </summary>
        public SchoolEducationVm SchoolEducationVm { get => _schoolEducationVm; set => SetProperty(ref _schoolEducationVm, value); }

        public UnivertsityEducation UniversityEducation { get => _univertsityEducation; set => SetProperty(ref _univertsityEducation, value); }

        public GraduateStudiesEducation GraduateStudiesEducation { get => _graduateStudiesEducation; set => SetProperty(ref _graduateStudiesEducation, value); }

        /// <summary>
        /// This is expression-bodied, so each read builds a fresh list of twelve entries with Ids 1
        /// to 12, translating the names at that moment.
        /// </summary>
        public List<LookupValue> AllClasses => new List<LookupValue>
        {
            new LookupValue{Id = 1, Name =TranslateExtension.Translate("First grade primary")},
            new LookupValue{Id = 2, Name =TranslateExtension.Translate("Second grade primary")},
            new LookupValue{Id = 3, Name =TranslateExtension.Translate("Third grade primary")},
            new LookupValue{Id = 4, Name =TranslateExtension.Translate("fourth grade primary")},
            new LookupValue{Id = 5, Name =TranslateExtension.Translate("fifth year primary")},
            new LookupValue{Id = 6, Name =TranslateExtension.Translate("sixth grade primary")},
            new LookupValue{Id = 7, Name =TranslateExtension.Translate("Middle First Grade")},
            new LookupValue{Id = 8, Name =TranslateExtension.Translate("Middle Second Grade")},
            new LookupValue{Id = 9, Name =TranslateExtension.Translate("Grade 9")},
            new LookupValue{Id = 10, Name =TranslateExtension.Translate("Grade 10")},
            new LookupValue{Id = 11, Name =TranslateExtension.Translate("Grade 11")},
            new LookupValue{Id = 12, Name = TranslateExtension.Translate("Grade 12")},

        };

        public List<LookupValue> Classes
        {
            // Falls back to the full list while no custom list has been set; assigning null brings
            // the fallback back.
            get => _classes ?? AllClasses;
            set => SetProperty(ref _classes, value);
        }

        public string StudyLevelAndEducationStatusIsSelected { get => _studyLevelAndEducationStatusIsSelected; set => SetProperty(ref _studyLevelAndEducationStatusIsSelected, value); }

        public bool IsGraduate { get => _isGraduate; set => SetProperty(ref _isGraduate, value); }

        public int Id { get => _id; set => SetProperty(ref _id, value); }

        public long CreatedBy { get => _createdBy; set => SetProperty(ref _createdBy, value); }

        /// <summary>
        /// Checks vm, normally this instance, against the rules of its study level and appends one
        /// line per failed rule, so the user sees every problem at once. The task completes only
        /// after any alert has been dismissed.
        /// </summary>
        public async Task<bool> ValidateEducationData(AddEducationVm vm)
        {
            var addressError = new StringBuilder();
            // vm.StudyLevel must be non-null here. An Id outside 1 to 3 matches no case, leaves
            // the builder empty and returns true.
            switch (vm.StudyLevel.Id)
            {
                case 1:
                    // In the school case the city is checked only inside the null-country branch:
                    // a missing country with a missing city yields both messages, while a chosen
                    // country leaves the city check to the branches below. A country with Id -1
                    // requires the typed OtherCountry instead.
                    if (vm.SchoolEducationVm.Country == null)
                    {
                        addressError.AppendLine(TranslateExtension.Translate("* The country must be chosen "));
                        if (vm.SchoolEducationVm.City == null)
                        {
                            addressError.AppendLine(TranslateExtension.Translate("* You have to choose the city "));
                        }
                    }
                    else if (vm.SchoolEducationVm.Country != null && vm.SchoolEducationVm.Country.Id == -1 && !Validator.IsFilled(vm.SchoolEducationVm.OtherCountry))
                        addressError.AppendLine(TranslateExtension.Translate("* The state must be introduced "));

                    // With SaudiaIsSelected the school data comes from lookups: an area whenever a
                    // country is set, a city only for country Id 1, plus the education region and
                    // the school. Otherwise the city and school are typed in.
                    if (vm.SchoolEducationVm.SaudiaIsSelected)
                    {
                        if(vm.SchoolEducationVm.Country!=null && vm.SchoolEducationVm.Area == null)
                        {
                            addressError.AppendLine(TranslateExtension.Translate("* The administrative area must be chosen "));
                        }
                        if (vm.SchoolEducationVm.Country != null && vm.SchoolEducationVm.Country.Id == 1 && vm.SchoolEducationVm.City == null)
                        {
                            addressError.AppendLine(TranslateExtension.Translate("* You have to choose the city "));
                        }
                        // The education region and school are required here even when no country
                        // has been chosen.
                        if (vm.SchoolEducationVm.EducationRegion == null)
                            addressError.AppendLine(TranslateExtension.Translate("* The educational department must be chosen "));
                        if (vm.SchoolEducationVm.School == null)
                            addressError.AppendLine(TranslateExtension.Translate("* School must be chosen "));
                    }
                    else
                    {
                        // OtherCity is required only for a chosen country whose Id is not 1, while
                        // OtherSchool is required whatever the country.
                        if ((vm.SchoolEducationVm.Country != null && vm.SchoolEducationVm.Country.Id != 1) && !Validator.IsFilled(vm.SchoolEducationVm.OtherCity))
                            addressError.AppendLine(TranslateExtension.Translate("* The city must be entered "));
                        if (!Validator.IsFilled(vm.SchoolEducationVm.OtherSchool))
                            addressError.AppendLine(TranslateExtension.Translate("* School must be admitted "));
                    }

                    // This reads this instance's EducationStatus, not vm's, and it must be
                    // non-null. Any status other than Current requires a graduation year and a
                    // certificate.
                    if (EducationStatus.Id != (int)EducationStatusEnum.Current)
                    {
                        if (vm.SchoolEducationVm.GraduationYear == null)
                            addressError.AppendLine(TranslateExtension.Translate("* Graduation year must be chosen "));
                        if (!Validator.IsFilled(vm.SchoolEducationVm.GraduationCertificateUrl))
                            addressError.AppendLine(TranslateExtension.Translate("* You must attach your graduation certificate "));
                    }
                    // The school stage is required for every education status.
                    if (vm.SchoolEducationVm.EducationalLevel == null)
                        addressError.AppendLine(TranslateExtension.Translate("* You have to choose the school stage "));

                    break;
                case 2:
                    // A scholarship side is required for study outside and inside the Kingdom. A null study type
                    // skips the check.
                    if (vm.UniversityEducation.UniversityStudyType != null)
                        if ((vm.UniversityEducation.UniversityStudyType.Id == (int)UniversityStudyTypeEnum.OutSideKingdom || vm.UniversityEducation.UniversityStudyType.Id == (int)UniversityStudyTypeEnum.InsideKingdom) && !Validator.IsFilled(vm.UniversityEducation.ScholarshipsSide))
                            addressError.AppendLine(TranslateExtension.Translate("* The destination must be introduced "));

                    // In cases 2 and 3, an Id of -1 on the country, city, university or
                    // specialization pairs with a typed Other field, which must then be filled.
                    if (vm.UniversityEducation.Country == null)
                        addressError.AppendLine(TranslateExtension.Translate("* The country must be chosen "));
                    else if (vm.UniversityEducation.Country != null && vm.UniversityEducation.Country.Id == -1 && !Validator.IsFilled(vm.UniversityEducation.OtherCountry))
                        addressError.AppendLine(TranslateExtension.Translate("* The state must be introduced "));

                    // A missing city is not reported but replaced by a placeholder with Id -1. On
                    // that call the else branch is skipped; a later call sees Id -1 and then
                    // requires OtherCity.
                    if (vm.UniversityEducation.City == null)
                    {
                        vm.UniversityEducation.City = new LookupValue { Id = -1 };
                    }
                    else if (vm.UniversityEducation.City != null && vm.UniversityEducation.City.Id == -1 && !Validator.IsFilled(vm.UniversityEducation.OtherCity))
                        addressError.AppendLine(TranslateExtension.Translate("* The city must be entered "));

                    // Unlike the city, a missing university or specialization is reported and
                    // never filled in.
                    if (vm.UniversityEducation.University == null)
                        addressError.AppendLine(TranslateExtension.Translate("* University must be chosen "));
                    else if (vm.UniversityEducation.University != null && vm.UniversityEducation.University.Id == -1 && !Validator.IsFilled(vm.UniversityEducation.OtherUniversity))
                        addressError.AppendLine(TranslateExtension.Translate("* University must be admitted "));

                    if (vm.UniversityEducation.Specialization == null)
                        addressError.AppendLine(TranslateExtension.Translate("* University specialization must be chosen "));
                    else if (vm.UniversityEducation.Specialization != null && vm.UniversityEducation.Specialization.Id == -1 && !Validator.IsFilled(vm.UniversityEducation.OtherSpecialization))
                        addressError.AppendLine(TranslateExtension.Translate("* University specialization must be introduced "));

                    // A missing joining year is likewise filled with an Id -1 placeholder instead
                    // of being reported, so it never blocks validation.
                    if (vm.UniversityEducation.UniversityJoiningYear == null)
                    {
                        vm.UniversityEducation.UniversityJoiningYear = new LookupValue { Id = -1 };
                    }

                    // Current and status 2 each need a graduation year, with different messages.
                    // A null status skips both checks.
                    if (vm.EducationStatus != null && vm.EducationStatus.Id == (int)EducationStatusEnum.Current && vm.UniversityEducation.GraduationYear == null)
                        addressError.AppendLine(TranslateExtension.Translate("* You must choose the expected year of graduation "));
                    else if (vm.EducationStatus != null && vm.EducationStatus.Id == 2 && vm.UniversityEducation.GraduationYear == null)
                        addressError.AppendLine(TranslateExtension.Translate("* Academic graduation year must be selected "));

                    // The year of study is asked for only while still studying (Current).
                    if (vm.EducationStatus != null && vm.EducationStatus.Id == (int)EducationStatusEnum.Current && vm.UniversityEducation.StudyYear == null)
                        addressError.AppendLine(TranslateExtension.Translate("* The year of study must be chosen "));

                    // Runs only for status 2 with a filled Degree and a MaxDegree. Both values are
                    // compared as decimals. For example, Degree 5 with MaxDegree 4 is reported, while
                    // 4.5 with 5 passes.
                    if (vm.EducationStatus != null && vm.EducationStatus.Id == 2 && Validator.IsFilled(vm.UniversityEducation.Degree) && vm.UniversityEducation.MaxDegree != null && Convert.ToDecimal(vm.UniversityEducation.Degree) > Convert.ToDecimal(vm.UniversityEducation.MaxDegree.Name))
                        addressError.AppendLine(TranslateExtension.Translate("* The cumulative rate should be less than or equal to the value of the value "));
                    break;
                // Graduate studies follow case 2 for the scholarship side, country, city
                // placeholder, university, specialization and graduation year, but have no joining
                // year, study year or degree checks.
                case 3:
                    if (vm.GraduateStudiesEducation.UniversityStudyType != null)
                        if ((vm.GraduateStudiesEducation.UniversityStudyType.Id == (int)UniversityStudyTypeEnum.OutSideKingdom || vm.GraduateStudiesEducation.UniversityStudyType.Id == (int)UniversityStudyTypeEnum.InsideKingdom) && !Validator.IsFilled(vm.GraduateStudiesEducation.ScholarshipsSide))
                            addressError.AppendLine(TranslateExtension.Translate("* The destination must be introduced "));

                    if (vm.GraduateStudiesEducation.Country == null)
                        addressError.AppendLine(TranslateExtension.Translate("* The country must be chosen "));
                    else if (vm.GraduateStudiesEducation.Country != null && vm.GraduateStudiesEducation.Country.Id == -1 && !Validator.IsFilled(vm.GraduateStudiesEducation.OtherCountry))
                        addressError.AppendLine(TranslateExtension.Translate("* The state must be introduced "));

                    if (vm.GraduateStudiesEducation.City == null)
                    {
                        vm.GraduateStudiesEducation.City = new LookupValue { Id = -1 };
                    }
                    else if (vm.GraduateStudiesEducation.City != null && vm.GraduateStudiesEducation.City.Id == -1 && !Validator.IsFilled(vm.GraduateStudiesEducation.OtherCity))
                        addressError.AppendLine(TranslateExtension.Translate("* The city must be entered "));

                    if (vm.GraduateStudiesEducation.University == null)
                        addressError.AppendLine(TranslateExtension.Translate("* University must be chosen "));
                    else if (vm.GraduateStudiesEducation.University != null && vm.GraduateStudiesEducation.University.Id == -1 && !Validator.IsFilled(vm.GraduateStudiesEducation.OtherUniversity))
                        addressError.AppendLine(TranslateExtension.Translate("* University must be admitted "));

                    if (vm.GraduateStudiesEducation.Specialization == null)
                        addressError.AppendLine(TranslateExtension.Translate("* University specialization must be chosen "));
                    else if (vm.GraduateStudiesEducation.Specialization != null && vm.GraduateStudiesEducation.Specialization.Id == -1 && !Validator.IsFilled(vm.GraduateStudiesEducation.OtherSpecialization))
                        addressError.AppendLine(TranslateExtension.Translate("* University specialization must be introduced "));

                    // The same graduation-year rule as the university case, checked against the
                    // graduate sub-model.
                    if (vm.EducationStatus != null && vm.EducationStatus.Id == (int)EducationStatusEnum.Current && vm.GraduateStudiesEducation.GraduationYear == null)
                        addressError.AppendLine(TranslateExtension.Translate("* You must choose the expected year of graduation "));
                    else if (vm.EducationStatus != null && vm.EducationStatus.Id == 2 && vm.GraduateStudiesEducation.GraduationYear == null)
                        addressError.AppendLine(TranslateExtension.Translate("* Academic graduation year must be selected "));

                    // Only at this level does status 2 also require a graduation certificate; case
                    // 2 never checks one.
                    if (vm.EducationStatus != null && vm.EducationStatus.Id == 2 && !Validator.IsFilled(vm.GraduateStudiesEducation.GraduationCertificateUrl))
                        addressError.AppendLine(TranslateExtension.Translate("* You must attach your graduation certificate "));
                    break;
            }

            // Each message ends with a newline, so the text is non-blank exactly when at least one
            // rule failed.
            var address_ = addressError.ToString();
            if (!string.IsNullOrWhiteSpace(address_))
            {
                // All messages share one alert, and the method waits for it to be dismissed before
                // returning false.
                await Acr.UserDialogs.UserDialogs.Instance.NewAlertAsync(address_,
                    TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
                return false;

            }

            return true;
        }

        LookupValue _studyLevel, _educationStatus;
        SchoolEducationVm _schoolEducationVm;
        UnivertsityEducation _univertsityEducation;
        GraduateStudiesEducation _graduateStudiesEducation;
        string _studyLevelAndEducationStatusIsSelected;
        List<LookupValue> _classes;
        bool _isGraduate;
    }
}
