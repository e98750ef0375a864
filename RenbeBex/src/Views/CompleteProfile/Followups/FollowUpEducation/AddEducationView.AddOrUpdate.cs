/*
 * Saves the education entry on the add-education page by turning its view model into one of three
 * request objects and sending it to the education service. AddOrUpdateAsync picks the request type
 * from the chosen study level. It fills lookup ids and free-text "other" fields from that level's
 * nested view-model section. It then calls the insert or update endpoint, depending on IsAddView.
 * When the response check passes, it shows a confirmation alert, waits for it to be dismissed,
 * pops the page and waits two more seconds before returning.
 */
#region

using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using static RenbeBex.Services.SharedStatuses;
using System;
using System.Threading.Tasks;
using Acr.UserDialogs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.SharedStatuses.Taarrof;

#endregion

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    public partial class AddEducationView
    {
        /// <summary>
        /// Returns 0 on every path: after a successful save, after a failed response check, and
        /// when no request is sent. Callers therefore cannot learn the outcome from the result.
        /// Study level ids other than 1, 2 and 3 match no case, so nothing is sent.
        /// </summary>
        private async Task<int> AddOrUpdateAsync()
        {
            // A new client is created on each call and is used only for the single insert or
            // update request made below.
            var educationsInfoClient = new EducationsInfoClient();           
            // The study level decides which nested section is read: 1 reads SchoolEducationVm, 2
            // reads UniversityEducation and 3 reads GraduateStudiesEducation. The other sections
            // are ignored on that path.
            switch (AddEducationVm.StudyLevel.Id)
            {
                // An item Id of -1 marks the user's own typed entry: the lookup id is sent as null
                // and the matching Other text is sent instead. For city and school, no selection
                // at all also sends the typed text. A null Country sends neither a lookup id nor
                // OtherCountry, because Country?.Id == -1 is false when Country is null. Example:
                // City with Id -1 gives LK_CitiesID null and OtherCity set to the typed city.
                case 1:
                    // SecondaryDegree is text. If it is null or empty, Degree is null; otherwise
                    // Convert.ToInt32 parses it, so "95" becomes 95, and non-numeric text throws
                    // FormatException before any request. On edit, CreatedBy keeps the record's
                    // existing creator, while UpdatedBy is always TaarrofUser.ID.
                    var educationInfo = new SchoolEducationInfo
                    {
                        ID = AddEducationVm.Id,
                        UserID = TaarrofUser.ID,
                        LK_CountriesID = AddEducationVm.SchoolEducationVm.Country?.Id == -1 ? null : AddEducationVm.SchoolEducationVm.Country?.Id,
                        OtherCountry = AddEducationVm.SchoolEducationVm.Country?.Id == -1 ? AddEducationVm.SchoolEducationVm.OtherCountry : null,
                        LK_CitiesID = AddEducationVm.SchoolEducationVm.City?.Id == -1 ? null : AddEducationVm.SchoolEducationVm.City?.Id,
                        OtherCity = AddEducationVm.SchoolEducationVm.City == null || AddEducationVm.SchoolEducationVm.City?.Id == -1 ? AddEducationVm.SchoolEducationVm.OtherCity : null,
                        LK_AreaID = AddEducationVm.SchoolEducationVm.Area?.Id,
                        LK_EducationRegionsID = AddEducationVm.SchoolEducationVm.EducationRegion?.Id,
                        LK_EducationalLevelsID = AddEducationVm.SchoolEducationVm.EducationalLevel?.Id,
                        LK_schoolsDB_SchoolID = AddEducationVm.SchoolEducationVm.School?.Id == -1 ? null : AddEducationVm.SchoolEducationVm.School?.Id,
                        OtherSchool = AddEducationVm.SchoolEducationVm.School == null || (AddEducationVm.SchoolEducationVm.School != null && AddEducationVm.SchoolEducationVm.School.Id == -1) ? AddEducationVm.SchoolEducationVm.OtherSchool : null,
                        LK_EducationalClassID = AddEducationVm.SchoolEducationVm.EducationalClass?.Id,
                        LK_EducationStatusID = AddEducationVm.EducationStatus?.Id,
                        LK_GraduationYearID = AddEducationVm.SchoolEducationVm.GraduationYear?.Id,
                        CertificateURL = AddEducationVm.SchoolEducationVm.GraduationCertificateUrl,
                        Degree = !string.IsNullOrEmpty(AddEducationVm.SchoolEducationVm.SecondaryDegree) ? Convert.ToInt32(AddEducationVm.SchoolEducationVm.SecondaryDegree) : (int?)null,
                        CreatedBy = IsAddView ? TaarrofUser.ID : AddEducationVm.CreatedBy,
                        UpdatedBy = TaarrofUser.ID
                    };
                    // The same educationInfo object, including the view model's Id, is sent by
                    // either call. IsAddView alone decides between insert and update.
                    if(IsAddView)
                    {
                        var apiResult = await educationsInfoClient.InsertSchoolEducationInfoAsync(educationInfo);
                        // If CheckApiResponse returns false, nothing more runs in this case: no
                        // alert, no navigation, and the form stays open with the user's input.
                        if ((await apiResult.CheckApiResponse()))
                        {
                            // Inside the insert branch IsAddView is true, so the ternary yields
                            // the added-successfully text.
                            var addOrUpdateMessage = IsAddView == false
                            ? "Educational data have been modified.".Translate()
                            : "Educational data added successfully.".Translate();
                            // The alert is awaited before PopAsync, so the page is left only after
                            // the user taps Done.
                            await UserDialogs.Instance.NewAlertAsync(addOrUpdateMessage, null, "Done".Translate());
                            await NavigationService.PopAsync();
                            // The delay runs after the pop, so AddOrUpdateAsync returns about two
                            // seconds after navigating back.
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        // The update call sends the same object as the insert would. The server
                        // record is chosen by the ID taken from AddEducationVm.Id.
                        var apiResult = await educationsInfoClient.UpdateSchoolEducationInfoAsync(educationInfo);
                        if ((await apiResult.CheckApiResponse()))
                        {
                            // In the update branch IsAddView is false, so the modified text is
                            // shown.
                            var addOrUpdateMessage = IsAddView == false
                                ? "Educational data have been modified.".Translate()
                                : "Educational data added successfully.".Translate();
                            await UserDialogs.Instance.NewAlertAsync(addOrUpdateMessage, null, "Done".Translate());
                            // Navigation back happens only after a passed check and a dismissed
                            // alert, matching the insert branch.
                            await NavigationService.PopAsync();
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                    }
                    break;
                case 2:
                    // Unlike the school case, a null country, city, university or specialization
                    // sends a null lookup id. A null country still sends no OtherCountry, while a
                    // null city, university or specialization sends its typed Other text.
                    // ScholarshipsSide is kept only for study type ids 2 and 3; type 1 or no type
                    // sends null. MaxDegrees and StudyYear carry the selected item's Name, not its
                    // Id, and Degree is passed through unchanged.
                    var university = new UniversityEducationInfo
                    {
                        ID = AddEducationVm.Id,
                        UserID = TaarrofUser.ID,
                        LK_UniversityStudyTypeID = AddEducationVm.UniversityEducation.UniversityStudyType?.Id,
                        ScholarshipsSide = ((AddEducationVm.UniversityEducation.UniversityStudyType?.Id == 2) || (AddEducationVm.UniversityEducation.UniversityStudyType?.Id == 3) ? AddEducationVm.UniversityEducation.ScholarshipsSide : null),
                        LK_UniversityTypeID = AddEducationVm.UniversityEducation.UniversityType?.Id,
                        LK_CountriesID = AddEducationVm.UniversityEducation.Country == null || AddEducationVm.UniversityEducation.Country?.Id == -1 ? null : AddEducationVm.UniversityEducation.Country?.Id,
                        OtherCountry = AddEducationVm.UniversityEducation.Country?.Id == -1 ? AddEducationVm.UniversityEducation.OtherCountry : null,
                        LK_CitiesID = AddEducationVm.UniversityEducation.City == null || AddEducationVm.UniversityEducation.City.Id == -1 ? null : AddEducationVm.UniversityEducation.City?.Id,
                        OtherCity = AddEducationVm.UniversityEducation.City == null || AddEducationVm.UniversityEducation.City?.Id == -1 ? AddEducationVm.UniversityEducation.OtherCity : null,
                        LK_UniversityID = AddEducationVm.UniversityEducation.University == null || AddEducationVm.UniversityEducation.University.Id == -1 ? null : AddEducationVm.UniversityEducation.University?.Id,
                        OtherUniversity = AddEducationVm.UniversityEducation.University == null || AddEducationVm.UniversityEducation.University?.Id == -1 ? AddEducationVm.UniversityEducation.OtherUniversity : null,
                        LK_SpecializationID = AddEducationVm.UniversityEducation.Specialization == null ||AddEducationVm.UniversityEducation.Specialization?.Id == -1 ? null : AddEducationVm.UniversityEducation.Specialization?.Id,
                        OtheSpecialization = AddEducationVm.UniversityEducation.Specialization == null || (AddEducationVm.UniversityEducation.Specialization?.Id == -1) ? AddEducationVm.UniversityEducation.OtherSpecialization : null,
                        AccurateSpecialization = AddEducationVm.UniversityEducation.AccurateSpecialization,
                        LK_EducationStatusID = AddEducationVm.EducationStatus?.Id,
                        Degrees = AddEducationVm.UniversityEducation.Degree,
                        MaxDegrees = AddEducationVm.UniversityEducation.MaxDegree?.Name,
                        LK_GraduationYearID = AddEducationVm.UniversityEducation.GraduationYear?.Id,
                        StudyYear = AddEducationVm.UniversityEducation.StudyYear?.Name,
                        CertificateURL = AddEducationVm.UniversityEducation.GraduationCertificateUrl,
                        UniversityJoiningYearID = AddEducationVm.UniversityEducation.UniversityJoiningYear?.Id,
                        CreatedBy = IsAddView ? TaarrofUser.ID : AddEducationVm.CreatedBy,
                        UpdatedBy = TaarrofUser.ID
                    };
                    // IsAddView picks the endpoint exactly as in the school case.
                    if(IsAddView)
                    {
                        var apiResult = await educationsInfoClient.InsertUniversityEducationInfoAsync(university);
                        // A false result from CheckApiResponse skips the alert and navigation,
                        // leaving the page as it is.
                        if((await apiResult.CheckApiResponse()))
                        {
                            // Only reachable when IsAddView is true, so the added-successfully
                            // text is chosen.
                            var addOrUpdateMessage = IsAddView == false
                            ? "Educational data have been modified.".Translate()
                            : "Educational data added successfully.".Translate();

                            // Awaiting the alert holds navigation until the user confirms.
                            await UserDialogs.Instance.NewAlertAsync(addOrUpdateMessage, null, "Done".Translate());
                            await NavigationService.PopAsync();
                            // The extra two seconds come after the page has been popped, before
                            // the method returns.
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        // Sends the same university object to the update endpoint, identified by
                        // AddEducationVm.Id.
                        var apiResult = await educationsInfoClient.UpdateUniversityEducationInfoAsync(university);
                        if ((await apiResult.CheckApiResponse()))
                        {
                            // IsAddView is false here, so the modified text is chosen.
                            var addOrUpdateMessage = IsAddView == false
                            ? "Educational data have been modified.".Translate()
                            : "Educational data added successfully.".Translate();

                            await UserDialogs.Instance.NewAlertAsync(addOrUpdateMessage, null, "Done".Translate());
                            await NavigationService.PopAsync();
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                    }
                    break;
                case 3:
                    // Follows the university rules for -1 and null selections, including
                    // ScholarshipsSide limited to study types 2 and 3. It adds the graduate
                    // studies type and program name. GraduationDegree is always passed through
                    // Convert.ToInt32, so that method's conversion rules apply to whatever value
                    // the view model holds.
                    var graduateStudiesInfo = new GraduateStudiesInfo
                    {
                        ID = AddEducationVm.Id,
                        UserID = TaarrofUser.ID,
                        LK_GraduateStudiesTypeID = AddEducationVm.GraduateStudiesEducation.GraduateStudiesType?.Id,
                        LK_UniversityStudyTypeID = AddEducationVm.GraduateStudiesEducation.UniversityStudyType?.Id,
                        LK_UniversityTypeID = AddEducationVm.GraduateStudiesEducation.UniversityType?.Id,
                        LK_CountriesID = AddEducationVm.GraduateStudiesEducation.Country == null || AddEducationVm.GraduateStudiesEducation.Country?.Id == -1 ? null : AddEducationVm.GraduateStudiesEducation.Country?.Id,
                        OtherCountry = AddEducationVm.GraduateStudiesEducation.Country?.Id == -1 ? AddEducationVm.GraduateStudiesEducation.OtherCountry : null,
                        LK_CitiesID = AddEducationVm.GraduateStudiesEducation.City?.Id == -1 ? null : AddEducationVm.GraduateStudiesEducation.City?.Id,
                        OtherCity = AddEducationVm.GraduateStudiesEducation.City == null || AddEducationVm.GraduateStudiesEducation.City?.Id == -1 ? AddEducationVm.GraduateStudiesEducation.OtherCity : null,
                        LK_UniversityID = AddEducationVm.GraduateStudiesEducation.University == null || AddEducationVm.GraduateStudiesEducation.University.Id == -1 ? null : AddEducationVm.GraduateStudiesEducation.University?.Id,
                        OtherUniversity = AddEducationVm.GraduateStudiesEducation.University == null || AddEducationVm.GraduateStudiesEducation.University?.Id == -1 ? AddEducationVm.GraduateStudiesEducation.OtherUniversity : null,
                        LK_SpecializationID = AddEducationVm.GraduateStudiesEducation.Specialization == null ||AddEducationVm.GraduateStudiesEducation.Specialization?.Id == -1 ? null : AddEducationVm.GraduateStudiesEducation.Specialization?.Id,
                        OtheSpecialization = AddEducationVm.GraduateStudiesEducation.Specialization == null || (AddEducationVm.GraduateStudiesEducation.Specialization?.Id == -1) ? AddEducationVm.GraduateStudiesEducation.OtherSpecialization : null,
                        AccurateSpecialization = AddEducationVm.GraduateStudiesEducation.AccurateSpecialization,
                        LK_EducationStatusID = AddEducationVm.EducationStatus?.Id,
                        LK_GraduationYearID = AddEducationVm.GraduateStudiesEducation.GraduationYear?.Id,
                        CertificateURL = AddEducationVm.GraduateStudiesEducation.GraduationCertificateUrl,
                        UniversityJoiningYearID = AddEducationVm.GraduateStudiesEducation.UniversityJoiningYear?.Id,
                        PostGraduateProgramName = AddEducationVm.GraduateStudiesEducation.PostGraduateProgramName,
                        GraduationDegree = Convert.ToInt32(AddEducationVm.GraduateStudiesEducation.GraduationDegree),
                        ScholarshipsSide = ((AddEducationVm.GraduateStudiesEducation.UniversityStudyType?.Id == 2) || (AddEducationVm.GraduateStudiesEducation.UniversityStudyType?.Id == 3) ? AddEducationVm.GraduateStudiesEducation.ScholarshipsSide : null),
                        CreatedBy = IsAddView ? TaarrofUser.ID : AddEducationVm.CreatedBy,
                        UpdatedBy = TaarrofUser.ID
                    };

                    // These four lines run after the initializer, once the ternaries above have
                    // chosen between lookup id and typed text. Any Other field still null is then
                    // sent as the string "-1". Example: choosing a listed city sets OtherCity to
                    // null above and to "-1" here. Only the graduate-studies request does this.
                    graduateStudiesInfo.OtherCity = graduateStudiesInfo.OtherCity ?? "-1";
                    graduateStudiesInfo.OtherCountry = graduateStudiesInfo.OtherCountry ?? "-1";
                    graduateStudiesInfo.OtheSpecialization = graduateStudiesInfo.OtheSpecialization ?? "-1";
                    graduateStudiesInfo.OtherUniversity = graduateStudiesInfo.OtherUniversity ?? "-1";
                    // The choice of endpoint depends on IsAddView, as in the other two cases.
                    if(IsAddView)
                    {
                        var apiResult = await educationsInfoClient.InsertGraduateStudiesInfoAsync(graduateStudiesInfo);
                        // A failed check ends this case without feedback or navigation.
                        if((await apiResult.CheckApiResponse()))
                        {
                            // Inside the insert branch, so the added-successfully text is chosen.
                            var addOrUpdateMessage = IsAddView == false
                            ? "Educational data have been modified.".Translate()
                            : "Educational data added successfully.".Translate();

                            // Awaited so that the page pops only after the user dismisses the
                            // alert.
                            await UserDialogs.Instance.NewAlertAsync(addOrUpdateMessage, null, "Done".Translate());
                            await NavigationService.PopAsync();
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                    }
                    else
                    {
                        // Sends the same graduate object, with its "-1" placeholders, to the
                        // update endpoint.
                        var apiResult = await educationsInfoClient.UpdateGraduateStudiesInfoAsync(graduateStudiesInfo);
                        if ((await apiResult.CheckApiResponse()))
                        {
                            // IsAddView is false here, so the modified text is shown.
                            var addOrUpdateMessage = IsAddView == false
                            ? "Educational data have been modified.".Translate()
                            : "Educational data added successfully.".Translate();

                            await UserDialogs.Instance.NewAlertAsync(addOrUpdateMessage, null, "Done".Translate());
                            await NavigationService.PopAsync();
                            // As in the other cases, the method returns about two seconds after
                            // the page has been popped.
                            await Task.Delay(TimeSpan.FromSeconds(2));
                        }
                    }
                    break;
            }
            // Reached after every case, whether the save succeeded, failed its check or matched no
            // study level.
            return 0;
        }
    }
}
