/*
 * Handles three actions on a research-support request list item: deleting it after the user
 * confirms, opening a popup for uploading its agreement file, and reopening it for editing in the
 * form that matches its request type. Delete and open-details run their service calls inside
 * ServiceCaller.CallServiceFunction, and a successful delete reloads the whole list through
 * LoadConsultationsWithLoader and LoadRequests. Opening details converts the fetched
 * FinancialSupportRequest into the view model of the chosen form with one of two static mappers,
 * sets CurrentServiceType, and pushes a ServicePage holding that form.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General.Contracts;
using RenbeBex.Services.ResearchSupportService.Contracts;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.ResearchSupport.ConsultationRequest;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using RenbeBex.Views.Service;
using Newtonsoft.Json.Linq;
using Rg.Plugins.Popup.Extensions;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using static RenbeBex.Services.SharedStatuses;

namespace RenbeBex.Views.ResearchSupport
{
    public partial class MyRequestsView : ContentPage
    {

        /// <summary>
        /// Expression-bodied property, so every read builds a new AsyncCommand. The parameter is
        /// the tapped list item, and only its Id is sent to the service.
        /// </summary>
        public IAsyncCommand<ResearchSupportRequestVm> DeleteRequestCommand => new AsyncCommand<ResearchSupportRequestVm>(async (parameter) =>
        {
            // The request is deleted only when the user confirms. Answering No, or dismissing the
            // dialog, ends the command without any service call.
            if (await UserDialogs.Instance.ConfirmAsync(TranslateExtension.Translate("Are you sure you want to delete the request?"),
            TranslateExtension.Translate("Delete Request"), TranslateExtension.Translate("Yeah"), TranslateExtension.Translate("No")))
            {
                // The lambda returns 0 only so that it has a result type for CallServiceFunction;
                // the command does not use that value.
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var client = new Services.ResearchSupportService.Client.RequestsClient();

                    // The delete call sends the Taarrof user's ID as the second argument, while
                    // the list itself is later loaded for the Ibda user.
                    var deleteResult = await client.DeleteRequestAsync(parameter.Id, SharedStatuses.Taarrof.TaarrofUser.ID);

                    // Any of the four listed response codes counts as success here, which is a
                    // wider set than the "RES00|RES-1" the other calls accept. A failed check
                    // leaves the current list as it is.
                    if (await deleteResult.CheckApiResponse("OPP00|RES00|RES-1|RES02"))
                    {
                        // Refreshes the list so the deleted item disappears. Because this method
                        // wraps its own CallServiceFunction, that wrapper ends up nested inside
                        // the outer one.
                        await LoadConsultationsWithLoader();
                    }

                    return 0;
                });
            }
        });

        /// <summary>
        /// Unlike the other two commands, this call is not wrapped in
        /// ServiceCaller.CallServiceFunction, so it runs without that wrapper's handling.
        /// </summary>
        public IAsyncCommand<ResearchSupportRequestVm> AgreementFileCommand => new AsyncCommand<ResearchSupportRequestVm>(async (parameter) =>
        {
            var client = new Services.ResearchSupportService.Client.RequestsClient();

            var response = await client.GetRequestForAgreementAsync(parameter.Id);

            // The popup opens only after a response passes the check. Otherwise the command ends
            // without showing anything.
            if (await response.CheckApiResponse("RES00|RES-1"))
            {
                var info = response.ResultObject;
                // The popup receives the agreement view of the request exactly as the service
                // returned it, with no mapping in between.
                await NavigationService.PushPopupAsync(new RenbeBex.Views.ResearchSupport.InformationRequest.UploadAgreementPopup(info));
            }
        });

        /// <summary>
        /// Fetches a fresh copy of the request by Id instead of using the list item, so the form is
        /// filled from the server's current data.
        /// </summary>
        public IAsyncCommand<ResearchSupportRequestVm> OpenDetailsCommand => new AsyncCommand<ResearchSupportRequestVm>(async (input) =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var client = new Services.ResearchSupportService.Client.RequestsClient();
                var response = await client.GetRequestAsync(input.Id);

                if (await response.CheckApiResponse("RES00|RES-1"))
                {
                    var request = response.ResultObject;

                    // A request can be edited only when it has no status or its status Id is 1 or
                    // 5. For any other status the command does nothing visible.
                    if (request.Status == null || request.Status.Id == 1 || request.Status.Id == 5)
                    {
                        var page = new ServicePage();

                        // RequestType.Id is nullable here. A null Id, or any value other than 1, 2
                        // or 3, matches no case, so no page is pushed, even though a ServicePage
                        // has already been built.
                        switch (request.RequestType.Id)
                        {
                            case 1:

                                // CurrentServiceType is set before the page is pushed. Each case
                                // sets the service type that matches the form it opens: 1 is
                                // financial, 2 is information and 3 is consultation.
                                CurrentServiceType = ServiceType.ResearchSupportFinancialRequest;
                                page.Content = new ResearchSupportFinancialRequest(MapToResearchSupportFinancialRequestVm(request));
                                await NavigationService.PushAsync(page);
                                break;
                            case 2:
                                CurrentServiceType = ServiceType.ResearchSupportInformationRequest;

                                page.Content = new ResearchSupportInformationRequest(MapToResearchSupportInformationRequestVm(request));
                                await NavigationService.PushAsync(page);

                                break;
                            case 3:

                                CurrentServiceType = ServiceType.ResearchSupportConsultationRequest;

                                page.Content = new ResearchSupportConsultationRequest(MapToResearchSupportConsultationRequestVm(request));
                                await NavigationService.PushAsync(page);

                                break;
                        }
                    }
                }

                return 0;
            });
        });

        /// <summary>
        /// Runs LoadRequests inside the CallServiceFunction wrapper, for use by callers that are
        /// not already inside one.
        /// </summary>
        private async Task LoadConsultationsWithLoader()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                await LoadRequests();
                return 0;
            });
        }

        /// <summary>
        /// Calling this directly skips the CallServiceFunction wrapper.
        /// </summary>
        private async Task LoadRequests()
        {
            var client = new Services.ResearchSupportService.Client.RequestsClient();

            var response = await client.GetRequestsAsync(Requester: SharedStatuses.Ibda.IbdaUser.ID);

            // If the check fails, ResearchSupportBaseRequestList keeps its previous contents.
            if (await response.CheckApiResponse("RES00|RES-1"))
            {
                // The list is replaced by a new collection, sorted by Id in ascending order,
                // rather than changed item by item. For example, returned Ids 7, 3 and 5 appear in
                // the order 3, 5, 7.
                ResearchSupportBaseRequestList = new ObservableCollection<ResearchSupportRequestVm>(response.ResultObject
                    .OrderBy(x => x.Id).ToArray());
            }
        }

        /// <summary>
        /// Fills every sub view model (user data, consultation, information and financial) no
        /// matter the request type, and sets IsEdit to true so the form opens the existing request.
        /// </summary>
        private static ResearchSupportConsultationRequestVm MapToResearchSupportConsultationRequestVm(FinancialSupportRequest request)
        {
            var result = new ResearchSupportConsultationRequestVm()
            {
                Id = request.Id,
                IsEdit = true
            };

            // RequestType.Id is read through .Value, so it must be present or this throws
            // InvalidOperationException; a null Status maps to an empty LookupValue.
            result.RequestType = new LookupValue()
            {
                Id = request.RequestType.Id.Value,
                Name = request.RequestType.Value
            };

            // A Status that is present but has a null Id also throws when its .Value is read.
            result.Status = request.Status == null ? new LookupValue() : new LookupValue()
            {
                Id = request.Status.Id.Value,
                Name = request.Status.Value
            };

            // RequestedBy is read without a null check, so the request must carry its requester. A
            // null Nationality becomes an empty LookupValue, and EducationalLevel fills both Name
            // and Value of Qualification.
            result.UserDataVm = new UserDataVm()
            {
                UserId = request.RequestedBy.UserId,
                FullName = request.RequestedBy.Fullname,
                Email = request.RequestedBy.Email,
                IdentificationNumber = request.RequestedBy.NationalId,
                Address = request.Address,

                Qualification = new LookupValue
                {
                    Name = request.EducationalLevel,
                    Value = request.EducationalLevel
                },

                Specialization = request.Specialization,
                Employer = request.Employer,
                MobileNumber = request.RequestedBy.Mobile,
                Nationality = request.RequestedBy.Nationality == null ? new LookupValue() : new LookupValue { Id = request.RequestedBy.Nationality.Id, Name = request.RequestedBy.Nationality.Name },
                DateOfBirth = request.RequestedBy.BirthDate,
                CVFileUrl = request.CvUrl,
                WorkExperience = request.WorkExperience
            };

            // In this view model the research title is stored under SearchTitle.
            result.ConsultationRequestVm = new ConsultationRequestVm()
            {
                SearchTitle = request.ResearchTitle,
                RequiredConsultation = request.RequestedConsultation
            };

            // Unlike the information mapper, this one leaves SurveyFileUrl and
            // SpecializedInformationRequired unset.
            result.InformationSupportRequestVm = new InformationSupportRequestVm()
            {
                RequiredInformationType = request.RequiredInformationType == null ? new LookupValue() : new LookupValue { Id = request.RequiredInformationType.Id.Value, Name = request.RequiredInformationType.Value, Value = request.RequiredInformationType.Value },
                InstituteApprovalFileUrl = request.InstituteApprovalFileUrl,
                ResearchPlanUrl = request.ResearchPlanUrl,
                ResearchTitle = request.ResearchTitle,
                RelatedInstitute = request.RelatedInstitute,
                ResearchDescription = request.ResearchDescription,
                ResearchMethodology = request.ResearchMethodology
            };

            // A null Domian or Subject maps to an empty LookupValue, and a null IsMultiOwner maps
            // to false. The research team becomes an empty collection when it is null or has no
            // members; otherwise each member is copied, with Gender filling both Value and Name.
            result.FinancialSupportRequestVm = new FinancialSupportRequestVm()
            {
                Domain = request.Domian == null ? new LookupValue() : new LookupValue { Id = request.Domian.Id, Name = request.Domian.Name },
                Subject = request.Subject == null ? new LookupValue() : new LookupValue { Id = request.Subject.ID, Name = request.Subject.Subject },
                ResearchTitle = request.ResearchTitle,
                ResearchPlanUrl = request.ResearchPlanUrl,
                ReserachBudgetUrl = request.ReserachBudgetUrl,
                IsMultiOwner = request.IsMultiOwner.HasValue == false ? false : request.IsMultiOwner.Value,
                Researcherses = request.ResearchTeam != null && request.ResearchTeam.Count > 0 ? new ObservableCollection<ResearcherVm>(request.ResearchTeam.Select(c => new ResearcherVm
                {
                    Id = c.Id,
                    Fullname = c.Fullname,
                    Gender = new LookupValue { Value = c.Gender, Name = c.Gender },
                    Institute = c.Institute,
                    CVUrl = c.CVUrl
                }).ToList()) : new ObservableCollection<ResearcherVm>()
            };

            // The result is a new object graph, but list items and strings are shared with the
            // source request rather than cloned.
            return result;
        }

        /// <summary>
        /// Matches the consultation mapper except that its information section also copies
        /// SurveyFileUrl and SpecializedInformationRequired. The same null rules apply, including
        /// the exception thrown when RequestType.Id has no value.
        /// </summary>
        private static ResearchSupportInformationRequestVm MapToResearchSupportInformationRequestVm(FinancialSupportRequest request)
        {
            var result = new ResearchSupportInformationRequestVm()
            {
                Id = request.Id,
                IsEdit = true
            };

            // RequestType.Id must have a value, just as in the consultation mapper.
            result.RequestType = new LookupValue()
            {
                Id = request.RequestType.Id.Value,
                Name = request.RequestType.Value
            };

            result.Status = request.Status == null ? new LookupValue() : new LookupValue()
            {
                Id = request.Status.Id.Value,
                Name = request.Status.Value
            };

            // Needs a non-null RequestedBy, and maps a missing Nationality to an empty
            // LookupValue.
            result.UserDataVm = new UserDataVm()
            {
                UserId = request.RequestedBy.UserId,
                FullName = request.RequestedBy.Fullname,
                Email = request.RequestedBy.Email,
                IdentificationNumber = request.RequestedBy.NationalId,
                Address = request.Address,

                Qualification = new LookupValue
                {
                    Name = request.EducationalLevel,
                    Value = request.EducationalLevel
                },

                Specialization = request.Specialization,
                Employer = request.Employer,
                MobileNumber = request.RequestedBy.Mobile,
                Nationality = request.RequestedBy.Nationality == null ? new LookupValue() : new LookupValue { Id = request.RequestedBy.Nationality.Id, Name = request.RequestedBy.Nationality.Name },
                DateOfBirth = request.RequestedBy.BirthDate,
                CVFileUrl = request.CvUrl,
                WorkExperience = request.WorkExperience
            };

            result.ConsultationRequestVm = new ConsultationRequestVm()
            {
                SearchTitle = request.ResearchTitle,
                RequiredConsultation = request.RequestedConsultation
            };

            // RequiredInformationType.Id is read through .Value when the type is present, so an
            // entry with a null Id throws. A missing type becomes an empty LookupValue.
            result.InformationSupportRequestVm = new InformationSupportRequestVm()
            {
                SurveyFileUrl = request.SurveyFileUrl,
                SpecializedInformationRequired = request.SpecializedInformationRequired,
                RequiredInformationType = request.RequiredInformationType == null ? new LookupValue() : new LookupValue { Id = request.RequiredInformationType.Id.Value, Name = request.RequiredInformationType.Value, Value = request.RequiredInformationType.Value },
                InstituteApprovalFileUrl = request.InstituteApprovalFileUrl,
                ResearchPlanUrl = request.ResearchPlanUrl,
                ResearchTitle = request.ResearchTitle,
                RelatedInstitute = request.RelatedInstitute,
                ResearchDescription = request.ResearchDescription,
                ResearchMethodology = request.ResearchMethodology
            };

            // The same financial mapping as in the consultation mapper: a null IsMultiOwner
            // becomes false, and a null or empty team becomes an empty collection.
            result.FinancialSupportRequestVm = new FinancialSupportRequestVm()
            {
                Domain = request.Domian == null ? new LookupValue() : new LookupValue { Id = request.Domian.Id, Name = request.Domian.Name },
                Subject = request.Subject == null ? new LookupValue() : new LookupValue { Id = request.Subject.ID, Name = request.Subject.Subject },
                ResearchTitle = request.ResearchTitle,
                ResearchPlanUrl = request.ResearchPlanUrl,
                ReserachBudgetUrl = request.ReserachBudgetUrl,
                IsMultiOwner = request.IsMultiOwner.HasValue == false ? false : request.IsMultiOwner.Value,
                Researcherses = request.ResearchTeam != null && request.ResearchTeam.Count > 0 ? new ObservableCollection<ResearcherVm>(request.ResearchTeam.Select(c => new ResearcherVm
                {
                    Id = c.Id,
                    Fullname = c.Fullname,
                    Gender = new LookupValue { Value = c.Gender, Name = c.Gender },
                    Institute = c.Institute,
                    CVUrl = c.CVUrl
                }).ToList()) : new ObservableCollection<ResearcherVm>()
            };

            // OpenDetailsCommand passes this result to ResearchSupportInformationRequest when the
            // request type Id is 2.
            return result;
        }
    }
}
