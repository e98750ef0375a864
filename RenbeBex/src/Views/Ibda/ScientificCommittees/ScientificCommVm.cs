/*
 * Backs a search for projects assigned to the current Ibda user for scientific committee work,
 * filtered by project code and project domain. LoadProjectDomains supplies the domain lookups, and
 * ProjectField holds the selected one. SearchAssignProjectCommand sends ProjectCode and that
 * domain's id to ScientificCommitteesClient through ServiceCaller. On a found result it stores the
 * list in Projects and pushes ScientificCommitteeProjects with this same view model, which is
 * where that page gets Projects.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Models.Ibda;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using static RenbeBex.Services.SharedStatuses;
using RenbeBex.ViewModels;
using Newtonsoft.Json;
using Xamarin.Forms;
using static RenbeBex.Services.SharedStatuses.Ibda;

namespace RenbeBex.Views.Ibda.ScientificCommittees
{
    public class ScientificCommVm:ViewModelBase
    {
       private readonly IbdaService _ibdaService;
       private LookupValue _projectField;
       private  List<LookupValue> _projectFields;
       private List<ProjectEntity> _projects;
       private  string _projectCode;
       private readonly ScientificCommitteesClient _committeesClient =new ScientificCommitteesClient ();

        public ScientificCommVm()
        {
           _ibdaService=new IbdaService();
            
        }

        public List<ProjectEntity> Projects
        {
            get => _projects;
           
            set => SetProperty(ref _projects, value);
        }

        public string ProjectCode
        {
            get => _projectCode;
            set => SetProperty(ref _projectCode, value);
        }

        /// <summary>
        /// Each read returns a new delegate. When the service returns a non-empty list, an "All"
        /// entry with Id -1 is put first, so choosing it sends -1 as the field filter; a null or
        /// empty list is returned unchanged.
        /// </summary>
        public  Func<Task<LookupListResultG>> LoadProjectDomains
        {
            get
            {
                return async () =>
                {
                    var res = await _ibdaService.GetProjectDomains();
                    if (res.ResultObject != null && res.ResultObject.Any())
                        res.ResultObject.Insert(0, new LookupValue()
                        {
                            Name = "All".Translate(),
                            Id = -1
                        });
                    return res;
                };
            }
        }

        public List<LookupValue> ProjectFields
        {
            get => _projectFields;
     
            set => SetProperty(ref _projectFields, value);
        }


        public LookupValue ProjectField
        {
            get => _projectField;
    
            set => SetProperty(ref _projectField, value);

        }

        public Command SearchAssignProjectCommand
        {
            get
            {
                return new Command(async () =>
                {
                   // A null ProjectField passes a null field id rather than -1.
                   await SearchAssignProjectResponse(ProjectCode,ProjectField?.Id);
                });
            }
        }

        private async Task SearchAssignProjectResponse(string projectCode, int? projectField)
        {
           await ServiceCaller.CallServiceFunction(async () =>
           {
               var res = await _committeesClient.GetProjectAssignForScientificCommitteeAsync
                           (-1, IbdaUser.ID,
                               projectField,
                               projectCode);
               // Any other result code leaves Projects as it was and does not navigate.
               if (res.ResultCode == GenericAPIResultEnum.Founded.ResultCode)
               {
                   // ResultObject is turned back into JSON text with ToString and then parsed;
                   // Projects must be set before the push so the new page finds it filled.
                   Projects = JsonConvert.DeserializeObject<List<ProjectEntity>>(res.ResultObject.ToString());

                   await NavigationService.PushAsync(new ScientificCommitteeProjects(this));
               }

               return 0;
            });

        }

    }
}
