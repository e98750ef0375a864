/*
 * Builds the request list page in code and maps a stored financial support request into an
 * edit-mode form model. InitializeView makes the page its own binding context, applies the app
 * page style and flow direction, and stacks a translated title bar above a ListView. The ListView
 * is bound to ResearchSupportBaseRequestList, and its rows come from a RequestTemplateLoader that
 * holds references to the list, the layout and the page.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Localization;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ResearchSupportService.Contracts;
using RenbeBex.UserControls;
using RenbeBex.Views.ResearchSupport.FinancialRequest;
using RenbeBex.ViewModels.ResearchSupport;
using RenbeBex.Views.ResearchSupport.ConsultationRequest;
using RenbeBex.Views.ResearchSupport.InformationRequest;
using Rg.Plugins.Popup.Extensions;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.ResearchSupport
{
	public partial class MyRequestsView : ContentPage
	{

        #region Mapper
        #region Mapper To Financial RES

        /// <summary>
        /// Turns a stored request into an edit-mode form model. RequestType must be non-null with
        /// an Id, because its Id is read through .Value. A null Status and optional lookups map to
        /// an empty LookupValue instead of null, so form bindings always get an object.
        /// </summary>
        private static ResearchSupportFinancialRequestVm MapToResearchSupportFinancialRequestVm(FinancialSupportRequest request)
        {
            // RequestedBy is dereferenced without a check, so it must be non-null. ResearchTitle
            // is copied into three sub-models and ResearchPlanUrl into two. EducationalLevel and
            // each Gender string fill both Name and Value. A null IsMultiOwner becomes false, and
            // a null or empty ResearchTeam becomes an empty collection. For example, a team of two
            // yields two ResearcherVm in the same order.
            return new ResearchSupportFinancialRequestVm
            {
                Id = request.Id,
                IsEdit= true,
                RequestType = new LookupValue { Id = request.RequestType.Id.Value, Name = request.RequestType.Value},
                Status = request.Status == null ? new LookupValue() : new LookupValue { Id = request.Status.Id.Value, Name = request.Status.Value},
                UserDataVm = new UserDataVm()
                {
                    UserId = request.RequestedBy.UserId,
                    FullName = request.RequestedBy.Fullname,
                    Email = request.RequestedBy.Email,
                    IdentificationNumber = request.RequestedBy.NationalId,
                    Address = request.Address,
                    Qualification = new LookupValue { Name = request.EducationalLevel, Value = request.EducationalLevel},
                    Specialization = request.Specialization,
                    Employer = request.Employer,
                    MobileNumber = request.RequestedBy.Mobile,
                    Nationality = request.RequestedBy.Nationality == null ? new LookupValue() : new LookupValue { Id = request.RequestedBy.Nationality.Id, Name = request.RequestedBy.Nationality.Name},
                    DateOfBirth = request.RequestedBy.BirthDate,
                    CVFileUrl = request.CvUrl,
                    WorkExperience = request.WorkExperience
                },
                ConsultationRequestVm = new ConsultationRequestVm()
                {
                    SearchTitle = request.ResearchTitle,
                    RequiredConsultation = request.RequestedConsultation
                },
                InformationSupportRequestVm = new InformationSupportRequestVm()
                {
                    SurveyFileUrl = request.SurveyFileUrl,
                    SpecializedInformationRequired = request.SpecializedInformationRequired,
                    RequiredInformationType = request.RequiredInformationType== null ? new LookupValue() : new LookupValue { Id = request.RequiredInformationType.Id.Value, Name = request.RequiredInformationType.Value, Value = request.RequiredInformationType.Value},
                    InstituteApprovalFileUrl = request.InstituteApprovalFileUrl,
                    ResearchPlanUrl = request.ResearchPlanUrl,
                    ResearchTitle = request.ResearchTitle,
                    RelatedInstitute = request.RelatedInstitute,
                    ResearchDescription = request.ResearchDescription,
                    ResearchMethodology = request.ResearchMethodology
                },
                FinancialSupportRequestVm = new FinancialSupportRequestVm
                {
                    Domain = request.Domian == null ? new LookupValue() : new LookupValue { Id = request.Domian.Id, Name = request.Domian.Name},
                    Subject = request.Subject == null ? new LookupValue() : new LookupValue { Id = request.Subject.ID, Name = request.Subject.Subject},
                    ResearchTitle = request.ResearchTitle,
                    ResearchPlanUrl = request.ResearchPlanUrl,
                    ReserachBudgetUrl = request.ReserachBudgetUrl,
                    IsMultiOwner = request.IsMultiOwner != null ? request.IsMultiOwner.Value : false,
                    Researcherses = request.ResearchTeam != null && request.ResearchTeam.Count > 0 ?
                    new ObservableCollection<ResearcherVm>(request.ResearchTeam.Select(c => { return new ResearcherVm { Id = c.Id, Fullname = c.Fullname, Gender = new LookupValue { Value = c.Gender, Name = c.Gender}, Institute = c.Institute, CVUrl = c.CVUrl}; }).ToList()) :
                    new ObservableCollection<ResearcherVm>()
                }
            };
        }
        #endregion
        #endregion

        private void InitializeView()
        {
            // The page is stored in ThisView and then used as its own binding context.
            ThisView = this;
            // Because the page is its own binding context, binding paths such as the ItemsSource
            // path below resolve against properties of this page.
            BindingContext = ThisView;
            // Requires a Style registered under PageStyle in the application resources, because
            // the cast fails for any other type.
            Style = (Style)Application.Current.Resources["PageStyle"];
            // Follows the app-wide setting, so the whole page lays out in the configured
            // direction.
            FlowDirection = AppSettings.FlowDirection;

            // Zero spacing keeps the title bar and the list flush against each other.
            var layout = new StackLayout { Spacing = 0 };

            // The key is passed through TranslateExtension outside XAML, so ProvideValue is called
            // directly with no service provider.
            var titleBar = new TitleBar
            {
                Title = new TranslateExtension { Value = "My Research Requests List" }.ProvideValue(null)
            };
            layout.Children.Add(titleBar);

            // Every row gets the same fixed height: 220 converted by SizeIntExtension and
            // truncated by the int cast. FillAndExpand lets the list take all remaining space
            // below the title bar.
            MyRequests = new ListView
            {
                VerticalScrollBarVisibility = ScrollBarVisibility.Never,
                SeparatorVisibility = SeparatorVisibility.None,
                RowHeight = (int)new SizeIntExtension { Value = 220 }.ProvideValue(null),
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            // The list refreshes whenever the page raises a change for this property.
            MyRequests.SetBinding(ListView.ItemsSourceProperty, "ResearchSupportBaseRequestList");

            // The loader is given the list, the layout and the page in this order in parentValues,
            // and root also points at the page.
            var templateLoader = new RequestTemplateLoader
            {
                parentValues = new object[] { MyRequests, layout, this },
                root = this
            };
            // This DataTemplate constructor calls LoadDataTemplate each time a cell is created, so
            // every row gets its own view instance.
            MyRequests.ItemTemplate = new DataTemplate(templateLoader.LoadDataTemplate);
            // The list is added after the title bar, so it appears beneath it.
            layout.Children.Add(MyRequests);

            // Content is assigned only once the layout tree is complete.
            Content = layout;
        }

        private sealed partial class RequestTemplateLoader
        {
            /// <summary>
            /// Both fields are set by InitializeView before the template is attached to the list.
            /// </summary>
            internal object[] parentValues;
            internal MyRequestsView root;
        }
    }
}
