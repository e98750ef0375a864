/*
 * Lets an arbitrator admin search the arbitrators of the admin's committee by national id and
 * scientific domain, keep one of them checked, and assign projects to that arbitrator. The search
 * replaces the Arbitrators list, ArbitratorSelectedCommand clears the previous check when another
 * row is toggled, and AssignProjectsToArbitratorCommand reads the checked row. Which service call
 * assigns the projects depends on shared state in SharedStatuses.Ibda: a null ProjectIds list
 * means the single current Project is reassigned. Every outcome is reported through a dialog.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.General;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using SharedStatuses = RenbeBex.Services.SharedStatuses;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Essentials;
using RenbeBex.Views.Ibda.Arbitration;
using RenbeBex.Helpers;
using System.Threading.Tasks;
using System.Xml.XPath;
using PubSub;
using Acr.UserDialogs;
using static RenbeBex.MarkupExtension.TranslateExtension;

namespace RenbeBex.ViewModels.Ibda
{
    public class AssignProjectsViewVm : ViewModelBase
    {
        private List<LookupValue> _scientificDomains;
        private LookupValue _scientificDomain;
        private string _nationalId;
        /// <summary>
        /// One service instance serves the search, the assignment calls and the delegate returned
        /// by LoadProjectDomains.
        /// </summary>
        private readonly IbdaService _ibdaService = new IbdaService();

        public List<LookupValue> ScientificDomains { get => _scientificDomains; set => SetProperty(ref _scientificDomains, value); }
        public LookupValue ScientificDomain { get => _scientificDomain; set => SetProperty(ref _scientificDomain, value); }
        public string NationalId { get => _nationalId; set => SetProperty(ref _nationalId, value); }
        /// <summary>
        /// Every read of this property builds a new Command; the search is scoped to the committee
        /// id of the signed-in admin, and ScientificDomain?.Id sends null when no domain is chosen.
        /// </summary>
        public Command SearchForArbitratorCommand
        {
            get
            {
                return new Command(async () =>
                {
                    var response =
                        await _ibdaService.GetArbitrators(SharedStatuses.Ibda.ArbitratorAdmin.EducationRegionArbitrationCommitteeID, NationalId, ScientificDomain?.Id);
                    // The response replaces the whole list, so any checked state from an earlier
                    // search is lost; a null or empty result still replaces it and then shows the
                    // error alert.
                    Arbitrators = response.ResultObject;
                    if (Arbitrators == null || !Arbitrators.Any())
                    {
                        await UserDialogs.Instance.NewAlertAsync(Translate("There is no arbitrator account that meets the search criteria."), Translate("Error"), Translate("OK"));
                    }
                });
            }
        }
        private List<ArbitratorAdmin> _arbitrators;
        public List<ArbitratorAdmin> Arbitrators
        {
            get =>
                _arbitrators;
            set =>
                SetProperty(ref _arbitrators, value);
        }
        /// <summary>
        /// Hands out the service method itself as a delegate, so the caller decides when the
        /// domains load; unlike the search view model's loader, no "All" entry is added here.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadProjectDomains
        {
            get
            {
                return _ibdaService.GetProjectDomains;
            }
        }
        /// <summary>
        /// Keeps at most one arbitrator checked: the parameter is the row just toggled, and the
        /// first other checked row is unchecked, e.g. A checked, user checks B, A is cleared.
        /// </summary>
        public Command ArbitratorSelectedCommand
        {
            get
            {
                return new Command(parameter =>
                {
                    var oldSelectedProject = Arbitrators.Where(x => x.IsChecked).Except(new[] { parameter as ArbitratorAdmin }).FirstOrDefault();
                    if (oldSelectedProject != null)
                    {
                        oldSelectedProject.IsChecked = false;
                    }
                });
            }
        }

        public Command AssignProjectsToArbitratorCommand
        {
            get
            {
                return new Command(async () =>
                {
                    // The first checked arbitrator is the assignee; with none checked the user is
                    // asked to pick a juror and nothing is sent.
                    var selectedArbitrator =
                                Arbitrators?.FirstOrDefault(x => x.IsChecked);
                    if (selectedArbitrator != null)
                    {
                        // A null ProjectIds list selects the single-project path, which reassigns
                        // the shared current Project by its ProjectID; otherwise the whole id list
                        // goes to the arbitrator.
                        if (SharedStatuses.Ibda.ProjectIds == null)
                        {
                            var result = await _ibdaService.ReAssignProjectsToArbitrator(selectedArbitrator.EducationRegionArbitratorID, SharedStatuses.Ibda.Project.ProjectID, SharedStatuses.Ibda.IbdaUser.ID);

                            // Only the result code "OPP00" counts as success; a null result or any
                            // other code shows the server's message, or the generic failure text
                            // when the result itself is null.
                            if (result != null && result.ResultCode == "OPP00")
                            {
                                await UserDialogs.Instance.NewAlertAsync(Translate("Projects had been assigned to the juror."), Translate("Assignment Success."), Translate("OK"));
                            }
                            else
                            {
                                await UserDialogs.Instance.NewAlertAsync(result?.ResultMessage ?? Translate("Assignment failed."), Translate("Assignment failed."), Translate("OK"));
                            }
                        }
                        else
                        {
                            var result = await _ibdaService.AssignProjectsToArbitrator(selectedArbitrator.EducationRegionArbitratorID, SharedStatuses.Ibda.ProjectIds, SharedStatuses.Ibda.IbdaUser.ID);

                            if (result != null && result.ResultCode == "OPP00")
                            {
                                await UserDialogs.Instance.NewAlertAsync(Translate("Projects had been assigned to the juror."), Translate("Assignment Success."), Translate("OK"));
                            }
                            else
                            {
                                await UserDialogs.Instance.NewAlertAsync(result?.ResultMessage ?? Translate("Assignment failed."), Translate("Assignment failed."), Translate("OK"));
                            }
                        }

                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync(Translate("Please select a juror."), Translate("Error"), Translate("Confirm"));
                    }
                });
            }
        }

    }

}
