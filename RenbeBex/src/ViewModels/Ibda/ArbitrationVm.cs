/*
 * Drives a project evaluation screen: it loads the current user's arbitration record for the
 * shared current project, attaches each criterion's scoring options, groups the criteria by type
 * with running totals, and saves or submits the result. ArbitrationGroup listens on the PubSub hub
 * and recomputes its Total whenever an event carries its Name. LoadArbitrationCriteria must
 * complete before SaveArbitrationCommand runs, since saving reads _criteria and
 * CurrentArbitration, which only loading fills. Project, arbitrator and user identifiers come from
 * the shared Statuses.Ibda state. ArbitratorProjectsVm copies the IDs of checked projects into
 * that shared state and then opens the assignment view.
 */
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.IbdaService;
using RenbeBex.Services.IbdaService.Contracts;
using static RenbeBex.Services.SharedStatuses;
using Statuses = RenbeBex.Services.SharedStatuses;
using RenbeBex.Views.Ibda.Arbitration;
using PubSub;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Ibda
{
    public class ArbitrationGroup: Models.NotifyPropertyChange
    {        
        public ArbitrationGroup()
        {
            // The subscription is made in the constructor, before the object initializer sets
            // Name, but the comparison runs when each event arrives, so it uses whatever Name
            // holds at that moment.
            Hub.Default.Subscribe<ArbitrationGroupTotalChanged>(groupChangedEvent =>
            {
                if (groupChangedEvent.GroupName == Name)
                {
                    CalcTotal();
                }
            });
        }
        public string Name { get; set; }
        public string DisplayName
        {
            get
            {
                // Only these three type codes get translated titles; any other code, including
                // null, is shown exactly as stored.
                switch (Name)
                {
                    case "ACT01": return "Project Summary".Translate();
                    case "ACT02": return "Project Plan".Translate();
                    case "ACT03": return "Assessment of References and Images".Translate();
                    default: return Name;
                }
            }
        }
        public int Total { get; private set; }
        /// <summary>
        /// The total is the plain sum of Degree over the group's criteria, and unsaved criteria
        /// count as -1 after loading: three unsaved criteria give a Total of -3. A null list leaves
        /// Total unchanged and raises no notification.
        /// </summary>
        public void CalcTotal()
        {
            if (ArbitrationCriteria == null)
                return;
            Total = ArbitrationCriteria.Sum(x => x.Degree);            
            OnPropertyChanged("Total");
        }
        public List<ArbitratorProjectCriteriaResults> ArbitrationCriteria { get; set; }
    }
    public class ArbitrationVm : ViewModelBase
    {
        private IbdaaClient _ibdaaClient = new IbdaaClient();

        #region Properties

        private readonly Services.IbdaService.IbdaService _IbdaService = new Services.IbdaService.IbdaService();

        private ProjectArbitration _projectArbitration;
        public ProjectArbitration CurrentArbitration
        {
            get => _projectArbitration;
            set => SetProperty(ref _projectArbitration, value);
        }

        public bool IsEditEnabled
        {
            get => _isEditEnabled;
            set
            {
                SetProperty(ref _isEditEnabled, value);
            }
        }
        /// <summary>
        /// This is only the starting value, taken from the shared project's send flag;
        /// LoadArbitrationCriteria overwrites it from the stored arbitration status.
        /// </summary>
        private bool _isEditEnabled = !Statuses.Ibda.Project.IsSend;
        private List<ArbitrationGroup> _arbitrationGroups;
        public List<ArbitrationGroup> ArbitrationGroups
        {
            get => _arbitrationGroups;
            set => SetProperty(ref _arbitrationGroups, value);
        }
        /// <summary>
        /// ملاحظات المحكم
        /// </summary>
        private string _notes = null;
        public string Notes
        {
            get => _notes;
            set => SetProperty(ref _notes, value);
        }

        private List<ArbitratorProjectCriteriaResults> _criteria;
        private System.Data.DataTable _criteriaDataTable;

        #endregion

        #region Commands

        #region SaveArbitrationCommand

        public Command SaveArbitrationCommand
        {
            get
            {
                // The command parameter must convert to an integer status id, because Int32.Parse
                // throws otherwise. The steps are to validate, build the payload, call the
                // service, and have CheckApiResponse show the success or error message; only a
                // confirmed send locks editing.
                return new Command(async a =>
                {
                    int arbitrationStatusId = Int32.Parse(a.ToString());
                    if (!await IsValid(arbitrationStatusId))
                    {
                        return;
                    }
                    var arbitration = GetProjectArbitration(arbitrationStatusId);
                    var res = await _IbdaService.ArbitrateProjects(arbitration);
                    var sent = await SharedCommands.CheckApiResponse(res, "OPP00|RES00|RES-1|RES02", "Saved successfully.".Translate(), "Unable to save. An error occurred.".Translate());
                    if (sent)
                    {
                        if (arbitrationStatusId == 2) // Send Arbitration
                        {
                            IsEditEnabled = false;
                        }
                    }
                });
            }
        }

        #endregion

        #region Private Methods

        private ProjectArbitration GetProjectArbitration(int arbitrationStatusId)
        {
            // ArbitrationData is rebuilt from _criteria on every save, so edits to the criteria
            // objects are picked up. Null notes become a single space, and every entry is marked
            // required.
            CurrentArbitration.ArbitrationData = _criteria.Select(x => new CriteriaResults
            {
                CriteriaID = x.ArbitrationCriteriaID,
                Degree = x.Degree,
                CriteriaNotes = x.CriteriaNotes ?? " ",
                IsRequired = "1",
            }).ToList();
            CurrentArbitration.ArbitrationNotes = Notes ?? " ";
            CurrentArbitration.ArbitrationStatus = new ArbitratorStatusLookup()
            {
                Id = arbitrationStatusId
            };
            CurrentArbitration.Arbitrator = new SystemUser()
            {
                UserId = Statuses.Ibda.Arbitrator.UserID,
            };
            CurrentArbitration.Project = new Project()
            {
                ProjectID = Statuses.Ibda.Project.ProjectID,
            };
            // This overwrites the loaded trading flag with one derived from the nomination value,
            // which is true only when that value equals 1.
            CurrentArbitration.IsValidForTrading = CurrentArbitration.IsNominatedforIbdaFinalFair == 1;
            return CurrentArbitration;
        }
        /// <summary>
        /// Only a send (status 2) is checked; any other status passes at once. A send is blocked
        /// with an alert if any criterion has null, empty or whitespace-only notes.
        /// </summary>
        private async Task<bool> IsValid(int arbitrationStatusId)
        {
            if (arbitrationStatusId != 2) // Send Arbitration
            {
                return true;
            }
            if (_criteria.Any(x=> string.IsNullOrWhiteSpace( x.CriteriaNotes)))
            {
                await UserDialogs.Instance.NewAlertAsync("For each standard, a separate note is required.\u00a0".Translate(), "Error".Translate(), "OK".Translate());
                return false;
            }
            return true;
        }

        #endregion

        public async Task LoadArbitrationCriteria()
        {
            // When no current project is set, -1 is sent as the project id.
            var res = await _IbdaService.GetProjectArbitration(Statuses.Ibda.IbdaUser.ID, Statuses.Ibda.Project?.ProjectID ?? -1);
            if (res.ResultObject != null)
            {
                CurrentArbitration = res.ResultObject;

                // Each nullable flag defaults to false so that bound switches and checkboxes
                // always get a concrete value.
                CurrentArbitration.IsValidDomain = CurrentArbitration.IsValidDomain ?? false;
                CurrentArbitration.CanContinue = CurrentArbitration.CanContinue ?? false;
                CurrentArbitration.IsMedicalAbuse = CurrentArbitration.IsMedicalAbuse ?? false;
                CurrentArbitration.IsNoApproval = CurrentArbitration.IsNoApproval ?? false;
                CurrentArbitration.IsAnimalManipulation = CurrentArbitration.IsAnimalManipulation ?? false;
                CurrentArbitration.IsRepeatedProject = CurrentArbitration.IsRepeatedProject ?? false;
                CurrentArbitration.IsNotApplicable = CurrentArbitration.IsNotApplicable ?? false;
                CurrentArbitration.IsUnCompletedIdea = CurrentArbitration.IsUnCompletedIdea ?? false;
                CurrentArbitration.IsValidForTrading = CurrentArbitration.IsValidForTrading ?? false;

                _criteria = res.ResultObject.ArbitratorProjectCriteriaResults;
                // Editing stays enabled unless a stored status exists and equals 2; a record with
                // no status is treated as editable.
                this.IsEditEnabled = true;
                if (res.ResultObject.ArbitrationStatus != null)
                {
                    IsEditEnabled = res.ResultObject.ArbitrationStatus.Id != 2;
                }
                var criteriaOptionsAPIResult = await _ibdaaClient.GetArbitrationCriteriaOptionsAsync();
                var CriteriaOptions = Statuses.ParseResultObject<List<ArbitrationCriteriaOption>>(criteriaOptionsAPIResult);
                // For each criterion, options are filtered by matching criterion id. A criterion
                // that was never saved (result id 0) gets Degree -1, so none of its options can
                // match. For a saved criterion, the option whose Mark equals Degree is selected
                // and its Option text replaces CriteriaNotes; for example, a Degree of 3 with
                // marks 1 to 5 selects only mark 3, and the other four are cleared.
                foreach (var item in res.ResultObject.ArbitratorProjectCriteriaResults)
                {
                    if (item.ArbitratorProjectCriteriaResultID == 0)
                    {
                        item.Degree = -1;
                    }
                    item.CriteriaOptions = CriteriaOptions.Where(k => k.CriteriaId == item.ArbitrationCriteriaID).ToList();
                    foreach (var mark in item.CriteriaOptions)
                    {
                        mark.MarkAsString = Statuses.IbdaaEaluationDegrees[mark.Mark];
                        if (mark.Mark == item.Degree && item.ArbitratorProjectCriteriaResultID != 0)
                        {
                            item.CriteriaNotes = mark.Option;
                            mark.IsSelected = true;
                            continue;
                        }
                        mark.IsSelected = false;
                    }
                    // The edit state is copied onto each criterion so its own controls follow the
                    // screen's lock.
                    item.IsEditEnabled = this.IsEditEnabled;
                }

                // Criteria are grouped by their Type value, and that value becomes the group Name
                // used for display titles and event matching.
                var groups = _criteria.GroupBy(x=> x.Type);
                ArbitrationGroups = groups.Select(x => new ArbitrationGroup 
                { Name = x.Key, ArbitrationCriteria = x.ToList() }).ToList();
                ArbitrationGroups.ForEach(g =>
                {
                    g.ArbitrationCriteria.ForEach(x =>
                    {
                        // Row shading alternates by position within the group: indexes 0, 2, 4 are
                        // white and 1, 3 are light blue. GroupName is set here so that events
                        // raised from a criterion can reach the right group.
                        x.Color = g.ArbitrationCriteria.IndexOf(x) % 2 == 1 ? Xamarin.Forms.Color.FromHex("#ECf1FF") : Xamarin.Forms.Color.White;
                        x.GroupName = g.Name;
                        x.IsEditEnabled = this.IsEditEnabled;
                        // CalcTotal runs once per criterion inside the loop, so the total after
                        // the last criterion is the one that remains.
                        g.CalcTotal();
                    });
                });
                
                // Notes are loaded last, after the groups are built.
                Notes = res.ResultObject.ArbitrationNotes;
            }
            else
            {
                // On a failed load, only this alert is shown, and the earlier criteria, groups and
                // notes stay as they were.
                await UserDialogs.Instance.NewAlertAsync("Can’t load project evaluation data.".Translate(), "Error".Translate(),"Confirm".Translate());
                
            }
        }

        #endregion
    }
    /// <summary>
    /// Lists projects for assignment along with per-arbitrator counts; both lists are set from
    /// outside through their bound properties.
    /// </summary>
    public class ArbitratorProjectsVm : ViewModelBase
    {
        private List<Project> _projects;
        public List<Project> Projects
        {
            get => _projects;
            set => SetProperty(ref _projects, value);
        }

        private List<ArbitratorAssignProjectsCount> _projectsCount;
        public List<ArbitratorAssignProjectsCount> ProjectsCount
        {
            get => _projectsCount;
            set => SetProperty(ref _projectsCount, value);
        }

        public Command OpenAssignProjectsView
        {
            get
            {
                return new Command(async () =>
                {
                    // Only projects with IsChecked set are taken. With none checked, an alert is
                    // shown and no navigation happens.
                    var projects = Projects.Where(x => x.IsChecked).ToList();
                    if (projects.Count > 0)
                    {
                        // The IDs are stored as strings in shared state before the assignment view
                        // is pushed.
                        Statuses.Ibda.ProjectIds = projects.Select(x => x.ProjectID.ToString()).ToList();
                        await Statuses.NavigationService.PushAsync(new AssignProjectsView(new AssignProjectsViewVm()));
                    }
                    else
                    {
                        await UserDialogs.Instance.NewAlertAsync("Please select one or more project to assign.".Translate(), "Confirm".Translate(), "OK".Translate());
                    }
                });
            }
        }
    }
}
