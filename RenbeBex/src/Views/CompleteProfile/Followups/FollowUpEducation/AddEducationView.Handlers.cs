using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.CompleteProfileService;
using RenbeBex.UserControls;
using RenbeBex.ViewModels.CompleteProfile;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Views.CompleteProfile.Followups.FollowUpEducation
{
    public partial class AddEducationView : ContentPage
    {
        [JsonIgnore] public Func<Task<LookupListResultG>> LoadUniversities => async () =>
        {
            if (AddEducationVm.UniversityEducation.City == null)
            {
                // With no city chosen, the user is alerted and gets an empty result rather than
                // null.
                await UserDialogs.Instance.NewAlertAsync("Please select a city.".Translate(), "Error".Translate(), "OK".Translate());
                return new LookupListResultG();
            }

            LookupsClient client = new LookupsClient();
            var result = await client.GetUniversitiesAsync();
            if (result?.ResultObject != null)
            {
                // Only universities in the chosen city are offered. The "Other" entry with ID -1
                // is added after filtering, so the list is never empty: three matches give four
                // items, and no match still gives "Other".
                List<Universities> list = result.ResultObject.Where(c => c.LK_CityID == AddEducationVm.UniversityEducation.City.Id).ToList();
                list.Add(new Universities { ID = -1, Name = "Other".Translate() });
                return new LookupListResultG
                {
                    ResultCode = result.ResultCode,
                    ResultObject = list.Select(c => new LookupValue { Id = c.ID, Name = c.Name }).ToList(),
                    MoreDetails = result.MoreDetails,
                    ResultMessage = result.ResultMessage
                };
            }

            // A response without a list yields null, unlike the empty result returned when the
            // city is missing.
            return null;
        };


        [JsonIgnore] public Func<Task<LookupListResultG>> LoadGraduateUniversities => async () =>
        {
            if (AddEducationVm.GraduateStudiesEducation.City == null)
            {
                await UserDialogs.Instance.NewAlertAsync("Please select a city.".Translate(), "Error".Translate(), "OK".Translate());
                return new LookupListResultG();
            }

            LookupsClient client = new LookupsClient();
            var result = await client.GetUniversitiesAsync();
            if (result?.ResultObject != null)
            {
                // Same filtering and "Other" entry as LoadUniversities, but keyed on the
                // graduate-studies city.
                List<Universities> list = result.ResultObject.Where(c => c.LK_CityID == AddEducationVm.GraduateStudiesEducation.City.Id).ToList();
                list.Add(new Universities { ID = -1, Name = "Other".Translate() });
                return new LookupListResultG
                {
                    ResultCode = result.ResultCode,
                    ResultObject = list.Select(c => new LookupValue { Id = c.ID, Name = c.Name }).ToList(),
                    MoreDetails = result.MoreDetails,
                    ResultMessage = result.ResultMessage
                };
            }

            return null;
        };

        protected override async void OnAppearing()
        {
            // The base OnAppearing runs only after this delay: 100 ms when adding, 3000 ms when
            // editing.
            await WaitAndExecute(IsAddView ? 100 : 3000,
                async () =>
                {
                }
            );
            base.OnAppearing();
        }
        protected async Task WaitAndExecute(int milisec, Action actionToExecute)
        {
            await Task.Delay(milisec);
            // Action returns no Task, so an async lambda passed here is started but not awaited;
            // only the delay is awaited.
            actionToExecute.Invoke();
        }

        private async void StudyLevel_OnBindingContextChanged(object sender, EventArgs e)
        {
            // In the add view the first study level is preselected and the combined flag
            // refreshed. When editing, the stored level is matched by Id and marked selected
            // instead. Items are assigned last and become null when the load fails.
            var result = await LoadStudyLevels();
            List<LookupValue> lookupValues = result?.ResultObject;
            if (IsAddView && result?.ResultObject != null  && result.ResultObject.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = lookupValues[0];
                SetStudyLevelAndEducationStatusIsSelected();
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                // FindIndex yields -1 when the stored level is not in the loaded list.
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.StudyLevel.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private async void EducationStatus_OnBindingContextChanged(object sender, EventArgs e)
        {
            var result = await LoadEducationStatuses();
            List<LookupValue> lookupValues = result?.ResultObject;
            if (IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = lookupValues[0];
                SetStudyLevelAndEducationStatusIsSelected();
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.EducationStatus.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private void StudyLevel_OnItemSelected(LookupValue obj)
        {
            if (IsAddView)
            {
                // In the add view a new level replaces all three sub-records, so details typed for
                // another level are not carried over.
                AddEducationVm.SchoolEducationVm = new SchoolEducationVm();
                AddEducationVm.UniversityEducation = new UnivertsityEducation();
                AddEducationVm.GraduateStudiesEducation = new GraduateStudiesEducation();
            }

            SetStudyLevelAndEducationStatusIsSelected();
        }

        private void EducationStatus_OnItemSelected(LookupValue obj)
        {
            // True only for a school record with Saudia selected that is not marked as graduate.
            IsnotGraduateAndSaudia = AddEducationVm.SchoolEducationVm != null && AddEducationVm.SchoolEducationVm.SaudiaIsSelected && AddEducationVm.IsGraduate == false;
            SetStudyLevelAndEducationStatusIsSelected();
            // For a current study, the certificate and degree fields of the record matching the
            // level are cleared.
            if (AddEducationVm.EducationStatus !=null && AddEducationVm.EducationStatus.Id ==(int)EducationStatusEnum.Current && AddEducationVm.StudyLevel!=null)
            {
                // At Grade 12 the university record's certificate, degree and max degree are
                // cleared, and the return keeps the graduate-studies branch from running.
                if (AddEducationVm.StudyLevel.Id == (int)StudyLevelEnum.Grade_12)
                {
                    AddEducationVm.UniversityEducation.GraduationCertificateUrl = null;
                    AddEducationVm.UniversityEducation.Degree = null;
                    AddEducationVm.UniversityEducation.MaxDegree = null;
                    return;
                }
                if (AddEducationVm.StudyLevel.Id == (int)StudyLevelEnum.UniverstiyOrCollege)
                {
                    AddEducationVm.GraduateStudiesEducation.GraduationCertificateUrl = null;
                    AddEducationVm.GraduateStudiesEducation.GraduationDegree = null;
                }
            }
        }

        private void SetStudyLevelAndEducationStatusIsSelected()
        {
            // Both choices are packed into one string as "<both chosen>;<level id>". Level 3 with
            // status 2 gives "True;3", and no level gives "False;0". The first part is True only
            // when both ids are above zero.
            AddEducationVm.StudyLevelAndEducationStatusIsSelected = $"{(AddEducationVm.StudyLevel != null && AddEducationVm.EducationStatus != null && AddEducationVm.StudyLevel.Id > 0 && AddEducationVm.EducationStatus.Id > 0)};{(AddEducationVm.StudyLevel == null ? "0" : AddEducationVm.StudyLevel.Id.ToString())}";
        }

        public async Task<LookupListResultG> LoadStudyLevels()
        {
            LookupsClient client = new LookupsClient();
            var result = await client.GetStudyLevelsAsync();
            if (result?.ResultObject != null)
            {
                // Copies the service result into a LookupListResultG. Returns null when the
                // response or its list is missing.
                return new LookupListResultG { ResultCode = result.ResultCode, ResultObject = result.ResultObject, MoreDetails = result.MoreDetails, ResultMessage = result.ResultMessage };
            }

            return null;

        }

        public async Task<LookupListResultG> LoadGetUniversityStudyTypes()
        {
            LookupsClient client = new LookupsClient();
            var result = await client.GetUniversityStudyTypeAsync();
            if (result?.ResultObject != null)
            {
                return new LookupListResultG { ResultCode = result.ResultCode, ResultObject = result.ResultObject, MoreDetails = result.MoreDetails, ResultMessage = result.ResultMessage };
            }

            return null;

        }

        public async Task<LookupListResultG> LoadGetUniversityTypes()
        {
            LookupsClient client = new LookupsClient();
            var result = await client.GetUniversityTypeAsync();
            if (result?.ResultObject != null)
            {
                return new LookupListResultG { ResultCode = result.ResultCode, ResultObject = result.ResultObject, MoreDetails = result.MoreDetails, ResultMessage = result.ResultMessage };
            }

            return null;
        }

        public async Task<LookupListResultG> LoadEducationStatuses()
        {
            LookupsClient client = new LookupsClient();
            var result = await client.GetEducationStatusAsync();
            if (result?.ResultObject != null)
            {
                return new LookupListResultG { ResultCode = result.ResultCode, ResultObject = result.ResultObject, MoreDetails = result.MoreDetails, ResultMessage = result.ResultMessage };
            }

            return null;
        }
        private void EducationalLevelPicker_OnSelectedItemChanged()
        {
        }

        private void CountryPicker_OnSelectedItemChanged()
        {
            // Same rule as on status change, re-evaluated whenever the country changes.
            IsnotGraduateAndSaudia = AddEducationVm.SchoolEducationVm != null && AddEducationVm.SchoolEducationVm.SaudiaIsSelected && AddEducationVm.IsGraduate == false;
        }

        private async void UniversityStudyType_OnBindingContextChanged(object sender, EventArgs e)
        {
            var result = await LoadGetUniversityStudyTypes();
            List<LookupValue> lookupValues = result?.ResultObject;
            // Same selection pattern as study level. The edit branch also needs a stored study
            // type; without one the list is shown with nothing marked.
            if (IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = lookupValues[0];
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0 && AddEducationVm.UniversityEducation.UniversityStudyType != null)
            {
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.UniversityEducation.UniversityStudyType.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private async void UniversityType_OnBindingContextChanged(object sender, EventArgs e)
        {
            var result = await LoadGetUniversityTypes();
            List<LookupValue> lookupValues = result?.ResultObject;
            if (IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = result.ResultObject[0];
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0 && AddEducationVm.UniversityEducation.UniversityType != null)
            {
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.UniversityEducation.UniversityType.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private void UniversityType_OnItemSelected(LookupValue obj)
        {
        }

        private void UnivertsityEducationCity_OnSelectedItemChanged()
        {
        }

        private void UniversityStudyType_OnItemSelected(LookupValue obj)
        {
            // Choosing inside or outside the kingdom fixes the university type and locks its
            // switch. Only the remaining branch lets the user pick type and country freely.
            if (obj.Id ==(int)UniversityStudyTypeEnum.OutSideKingdom)
            {
                UniversityType.SelectedItem = new LookupValue { Id = (int)UniversityTypeEnum.International, Name = "International".Translate() };
                CountryUniversityPicker.IsEnabled = true;
                UniversityType.IsEnabled = false;
            }
            else if (obj.Id == (int)UniversityStudyTypeEnum.InsideKingdom)
            {
                UniversityType.SelectedItem = new LookupValue { Id = (int)UniversityTypeEnum.Local, Name = "Local".Translate() };
                AddEducationVm.UniversityEducation.City = null;
                CountryUniversityPicker.IsEnabled = false;
                // Inside the kingdom the country is set to Id 1 and its picker locked. The city is
                // cleared first so a city from an earlier country cannot remain.
                CountryUniversityPicker.SelectedItem = new LookupValue() { Id = 1, Name = "Saudi Arabia".Translate()};
                UniversityType.IsEnabled = false;
            }
            else
            {
                // Any other study type clears country and city and unlocks both pickers.
                AddEducationVm.UniversityEducation.Country = null;
                AddEducationVm.UniversityEducation.City = null;
                CountryUniversityPicker.IsEnabled = true;
                UniversityType.IsEnabled = true;
            }
            // Always cleared, since the university list is filtered by a city that may just have
            // changed.
            AddEducationVm.UniversityEducation.University = null;
        }

        private void CountryUniversityPicker_OnSelectedItemChanged()
        {
            // A city is tied to a country, so changing the country drops the city, and with it the
            // filter for the university list.
            AddEducationVm.UniversityEducation.City = null;
        }

        public async Task<LookupListResultG> LoadGraduateStudiesTypes()
        {
            LookupsClient client = new LookupsClient();
            var result = await client.GetGraduateStudiesTypeAsync();
            if (result?.ResultObject != null)
            {
                return new LookupListResultG { ResultCode = result.ResultCode, ResultObject = result.ResultObject, MoreDetails = result.MoreDetails, ResultMessage = result.ResultMessage };
            }

            return null;
        }

        private async void GraduateStudiesType_OnBindingContextChanged(object sender, EventArgs e)
        {
            var result = await LoadGraduateStudiesTypes();
            List<LookupValue> lookupValues = result?.ResultObject;

            if (IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = result.ResultObject[0];
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0 && AddEducationVm.GraduateStudiesEducation.GraduateStudiesType != null)
            {
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.GraduateStudiesEducation.GraduateStudiesType.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private void GraduateStudiesType_OnItemSelected(LookupValue obj)
        {
        }

        private async void GraduateUniversityStudyType_OnBindingContextChanged(object sender, EventArgs e)
        {
            var result = await LoadGetUniversityStudyTypes();
            List<LookupValue> lookupValues = result?.ResultObject;
            if (IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = lookupValues[0];
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0 && AddEducationVm.GraduateStudiesEducation.UniversityStudyType != null)
            {
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.GraduateStudiesEducation.UniversityStudyType.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private void GraduateUniversityStudyType_OnItemSelected(LookupValue obj)
        {
            // Same handling as the university record, with the study type compared against the
            // literal ids 2 and 3.
            if (obj.Id == 2)
            {
                GraduateUniversityType.SelectedItem = new LookupValue { Id = (int)UniversityTypeEnum.International, Name = "International".Translate() };
                CountryGraduateUniversityPicker.IsEnabled = true;
                GraduateUniversityType.IsEnabled = false;
            }
            else if (obj.Id == 3)
            {
                GraduateUniversityType.SelectedItem = new LookupValue { Id = (int)UniversityTypeEnum.Local, Name = "Local".Translate() };
                AddEducationVm.GraduateStudiesEducation.City = null;
                CountryGraduateUniversityPicker.IsEnabled = false;
                CountryGraduateUniversityPicker.SelectedItem = new LookupValue() { Id = 1, Name = "Saudi Arabia".Translate() };
                GraduateUniversityType.IsEnabled = false;
            }
            else
            {
                AddEducationVm.GraduateStudiesEducation.Country = null;
                AddEducationVm.GraduateStudiesEducation.City = null;
                CountryGraduateUniversityPicker.IsEnabled = true;
                GraduateUniversityType.IsEnabled = true;
            }
            AddEducationVm.GraduateStudiesEducation.University = null;
        }

        private async void GraduateUniversityType_OnBindingContextChanged(object sender, EventArgs e)
        {
            var result = await LoadGetUniversityTypes();
            List<LookupValue> lookupValues = result?.ResultObject;
            if (IsAddView && lookupValues != null && lookupValues.Count > 0)
            {
                ((SegmentedSwitch)sender).SelectedItem = result.ResultObject[0];
            }
            else if (!IsAddView && lookupValues != null && lookupValues.Count > 0 && AddEducationVm.GraduateStudiesEducation.UniversityType != null)
            {
                int index = lookupValues.FindIndex(c => c.Id == AddEducationVm.GraduateStudiesEducation.UniversityType.Id);
                if (index >= 0)
                {
                    lookupValues[index].IsSelected = true;
                }
            }

            ((SegmentedSwitch)sender).Items = lookupValues;
        }

        private void GraduateUniversityType_OnItemSelected(LookupValue obj)
        {
        }

        private void CountryGraduateUniversityPicker_OnSelectedItemChanged()
        {
            // As for the university record, a new country drops the city.
            AddEducationVm.GraduateStudiesEducation.City = null;
        }

        private void GraduateUnivertsityEducationCity_OnSelectedItemChanged()
        {
        }

        private async void SaveEducation_OnClicked(object sender, EventArgs e)
        {
            // Nothing is sent when validation fails. The validator receives the view model itself.
            if (! await AddEducationVm.ValidateEducationData(AddEducationVm))
            {
                return;
            }
            await ServiceCaller.CallServiceFunction(async () =>
            {
                return await AddOrUpdateAsync();
            });
        }
    }
}
