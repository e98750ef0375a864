/*
 * Lets an evaluator search central-exhibition projects by project code and domain, then opens a
 * results page. LoadProjectDomains supplies the domain list with an extra "All" entry. The view
 * binds ProjectCode and ProjectField. SearchAssignProjectCommand calls the exhibition client
 * through ServiceCaller. On a Founded result, the deserialized list is stored in Projects, and
 * then CentralExhibitionsProjects is pushed with this same view model.
 */
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using RenbeBex.ViewModels;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.Ibda.CentralExhibitions
{
    public class CentralExhibitionsViewModel : ViewModelBase
    {
        LookupValue _projectField;
        List<LookupValue> _projectFields;
        List<RenbeBex.Services.IbdaService.Contracts.Project> _projects;
        string _projectCode;
        readonly IbdaService _ibdaService = new IbdaService();
        readonly CentralExhibitionClient _exhibitionClient = new CentralExhibitionClient();
        public CentralExhibitionsViewModel()
        {
        }
        public List<RenbeBex.Services.IbdaService.Contracts.Project> Projects
        {
            get { return _projects; }
            set { SetProperty(ref _projects, value); }
        }
        public string ProjectCode
        {
            get { return _projectCode; }
            set
            {
                SetProperty(ref _projectCode, value);
            }
        }
        /// <summary>
        /// Each read returns a new delegate. The delegate fetches the domains and, only when the
        /// list is non-empty, inserts an "All" entry with Id -1 at index 0. A null or empty list is
        /// returned unchanged, with no "All" entry.
        /// </summary>
        public Func<Task<LookupListResultG>> LoadProjectDomains =>
                                                               async () =>
                                                               {
                                                                   var lookupDomainsResults = await _ibdaService.GetProjectDomains();

                                                                   if (lookupDomainsResults.ResultObject != null && lookupDomainsResults.ResultObject.Any())
                                                                   {
                                                                       lookupDomainsResults.ResultObject.Insert(0, new LookupValue() { Name = "All".Translate(), Id = -1 });
                                                                   }

                                                                   return lookupDomainsResults;
                                                               };

        public List<LookupValue> ProjectFields
        {
            get { return _projectFields; }
            set
            {
                SetProperty(ref _projectFields, value);
            }
        }
        public LookupValue ProjectField
        {
            get { return _projectField; }
            set { SetProperty(ref _projectField, value); }
        }

        /// <summary>
        /// A new Command is built on each read. A null ProjectField is sent as -1, the same Id as
        /// the "All" entry, so no selection and "All" reach the service identically.
        /// </summary>
        public Command SearchAssignProjectCommand =>
         new Command(async () =>
         {
             await SearchAssignProjectResponse(
             ProjectCode
             ,
             ProjectField != null ? ProjectField.Id : -1
             );
         });
        /// <summary>
        /// The projectCode argument is what the service call receives. The domain Id arrives
        /// already resolved by the command, with -1 standing for no choice or "All".
        /// </summary>
        async System.Threading.Tasks.Task SearchAssignProjectResponse(string projectCode, int projectField)
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var result = 0;

                var newArgument = new ProjectAssignForArbitratorArgs();

                newArgument.projectID = -1;
                newArgument.arbitratorUserID = SharedStatuses.Ibda.IbdaUser.ID;

                newArgument.projectCode = ProjectCode;

                // The third argument is passed as null. ResultObject is turned back into text with
                // ToString and parsed as JSON, so it must hold a JSON array of projects.
                var resultService = await _exhibitionClient.GetProjectsForFinalArbitrationForEvaluatorOfCentralExhibitionAsync(projectField, projectCode, null);
                // Any result code other than Founded leaves Projects as it was and navigates
                // nowhere.
                if (resultService.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
                {
                    // Projects is assigned before the push, so the list is already in place when
                    // the new page receives this instance.
                    Projects = JsonConvert.DeserializeObject<List<RenbeBex.Services.IbdaService.Contracts.Project>>(resultService.ResultObject.ToString());

                    await SharedStatuses.NavigationService.PushAsync(new CentralExhibitionsProjects(this));

                }

                return result;
            });
        }
    }
}
