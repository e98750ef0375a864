/*
 * A StackLayout view that lists, adds and deletes university admissions for one prerequisite. The
 * constructor stores the prerequisite and edit flag, builds the XAML, then starts two loads
 * without awaiting them: the admissions already saved for this prerequisite and the current user,
 * and the university lookup list. Adding validates the inputs, then saves an admission built from
 * the selected university, the optional specialization and the acceptance notice URL; on success
 * it clears those inputs and reloads Items. Deleting also reloads Items on success. Choosing a
 * university clears the specialization, whose options LoadSpecializationsFunction fetches by the
 * selected university's Id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Acr.UserDialogs;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.Scholarship.Client;
using RenbeBex.Services.Scholarship.Contracts;
using static RenbeBex.Services.SharedStatuses.Ibda;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.Views.Scholarship.Requirements {
[XamlCompilation(XamlCompilationOptions.Compile)]
public partial class _UniversityAdmission : StackLayout {
    string _acceptanceNoticeUrl;

    PrerequisitUniversitiesAdmission[] _items;

    Prerequisite _prerequisite;

    LookupValue _specialization;

    List<LookupValue> _universities;

    LookupValue _university;

    public _UniversityAdmission(Prerequisite prerequisite,
        bool isEditEnabled) {
        IsEditEnabled = isEditEnabled;
        Prerequisite = prerequisite;
        InitializeComponent();
        // Neither load is awaited, so Items and Universities stay null until their service calls
        // complete.
        LoadUniversitiesAddedBefore(prerequisite.Id);
        LoadUniversitiesLookup();
    }

    public bool
        IsEditEnabled { get; set; }

    public PrerequisitUniversitiesAdmission[] Items {

        get => _items;
        set {
            // The comparison is by reference, so assigning the same array instance raises no
            // notification. IsEmptyList is derived from Items, so it is notified too.
            if (value == _items) return;
            _items = value;
            OnPropertyChanged();
            OnPropertyChanged(nameof(IsEmptyList));
        }
    }

    public Prerequisite Prerequisite {
        get => _prerequisite;
        set {
            if (value == _prerequisite) return;
            _prerequisite = value;
            OnPropertyChanged();
        }
    }

    /// <summary>
    /// Each read of this property builds a new AsyncCommand.
    /// </summary>
    public IAsyncCommand AddUniversityCommand =>
        new AsyncCommand(async () => {
            if (await IsInputsValid()) {
                await ServiceCaller.CallServiceFunction(async () => {
                    PrerequistsClient client = new PrerequistsClient();
                    PrerequisitUniversitiesAdmission admittion =
                        new PrerequisitUniversitiesAdmission() {
                            AdmissionFilePath = AcceptanceNoticeUrl,
                            PrerequisitId = Prerequisite.Id,
                            SpecializationName = Specialization ?? new LookupValue() { Id = -1 },
                            UniversityName = University,
                            UserId = IbdaUser.ID
                        };
                    // Only when CheckApiResponse accepts the save response, given the codes OPP00,
                    // RES00, RES-1 and RES02, are the inputs cleared and the list reloaded.
                    if (await SharedCommands.CheckApiResponse(
                            await client.SaveUniversityAdmissionAsync(admittion), "OPP00|RES00|RES-1|RES02")) {
                        AcceptanceNoticeUrl = null;
                        Specialization = null;
                        University = null;
                        await LoadUniversitiesAddedBefore(Prerequisite.Id);
                    }

                    // The 0 is not used by this command.
                    return 0;
                });
            }
        });


    /// <summary>
    /// True only once a list has loaded and it has no entries. A null Items, before loading or
    /// after a rejected response, gives false.
    /// </summary>
    public bool IsEmptyList => Items != null &&
        !Enumerable.Any(Items);

    public LookupValue University {
        get => _university;
        set {
            if (value == _university) return;
            _university = value;
            // Specializations are fetched per university Id, so a new university invalidates the
            // previous specialization. An unchanged value returns early and keeps it.
            Specialization = null;
            OnPropertyChanged();
        }
    }

    public LookupValue Specialization {
        get => _specialization;
        set {
            if (value == _specialization) return;
            _specialization = value;
            OnPropertyChanged();
        }
    }

    public string AcceptanceNoticeUrl {
        get => _acceptanceNoticeUrl;
        set {
            if (value == _acceptanceNoticeUrl) return;
            _acceptanceNoticeUrl = value;
            OnPropertyChanged();
        }
    }

    public List<LookupValue> Universities {
        get => _universities;
        set {
            if (value == _universities) return;
            _universities = value;
            OnPropertyChanged();
        }
    }

    public Func<Task<LookupListResultG>> LoadSpecializationsFunction =>
        async () => {
            // Without a university, the user is alerted and the result is empty, with a null
            // ResultObject.
            if (University == null) {
                 await UserDialogs.Instance.NewAlertAsync(
                    TranslateExtension.Translate("You must select a university before selecting a specialization."),
                    TranslateExtension.Translate("Error"),TranslateExtension.Translate("OK"));
                 return new LookupListResultG();
            }
            return await ServiceCaller.CallServiceFunction(async () => {
                LookupsClient client = new LookupsClient();
                var specializationResponse =
                    await client.GetUniversitiesSpecialitiesAsync(University.Id);
                if (await SharedCommands.CheckApiResponse(specializationResponse,"RES00|RES-1")) {
                    // RES-1 is accepted by CheckApiResponse but is handled as "no
                    // specializations": the user is alerted and an empty result is returned.
                    if (specializationResponse.ResultCode == "RES-1") {
                        await UserDialogs.Instance.NewAlertAsync(
                            TranslateExtension.Translate("No specialization to select"),
                            TranslateExtension.Translate("No specializations available"),
                            TranslateExtension.Translate("OK"));
                        return new LookupListResultG();
                    }
                    return new LookupListResultG() {
                        ResultObject = specializationResponse?.ResultObject?.Select(x =>
                            new LookupValue() {
                                Id = x.Id, Name = x.Specialization.LookupValue
                            }).ToList()
                    };
                }

                // A rejected response yields null rather than an empty result.
                return null;
            });
        };

    public IAsyncCommand<PrerequisitUniversitiesAdmission> DeleteUniversityCommand =>
        new AsyncCommand<PrerequisitUniversitiesAdmission>(async university => {
            await ServiceCaller.CallServiceFunction(async () => {
                PrerequistsClient client = new PrerequistsClient();

                if (await SharedCommands.CheckApiResponse(
                    await client.DeletePrerequisitsUniversityAsync(university.Id), "OPP00|RES00|RES-1|RES02")) {
                    await LoadUniversitiesAddedBefore(Prerequisite.Id);
                }

                return 0;
            });
        });

    private async Task LoadUniversitiesLookup() {
        await ServiceCaller.CallServiceFunction(async () => {
            LookupsClient client = new LookupsClient();
            var universitesReponse = await client.GetUniversitiesAsync(-1, -1);
            // Only RES00 is accepted here. On any other code, Universities keeps its previous
            // value.
            if (await SharedCommands.CheckApiResponse(universitesReponse, "RES00")) {
                Universities = ToLookupList(universitesReponse.ResultObject);
            }

            return 0;
        });
    }

    /// <summary>
    /// A null array yields null rather than an empty list.
    /// </summary>
    private List<LookupValue> ToLookupList(UniversityLookup[] universityLookups) {
        if (universityLookups == null)
            return null;
        return universityLookups.Select(x =>
            new LookupValue() {
                Id = x.Id, Name = x.UniversityEnglishName
            }).ToList();
    }

    private async Task<bool> IsInputsValid() {
        StringBuilder errorMessageBuilder = new StringBuilder();
        // This counts only the items already loaded, before the new one is saved. With 10 items
        // the check passes; with 11 it fails.
        if (Items != null && Items.Length > 10) {
            errorMessageBuilder.AppendLine(
                TranslateExtension.Translate("* No more than ten items can be added"));
        }

        if (University == null) {
            errorMessageBuilder.AppendLine(
                TranslateExtension.Translate("* University must be chosen"));
        }

        // Only null is rejected, so an empty string passes. Specialization is not checked because
        // it is optional.
        if (AcceptanceNoticeUrl == null) {
            errorMessageBuilder.AppendLine(
                TranslateExtension.Translate("* The acceptance notice file must be filed"));
        }

        string errorMessage = errorMessageBuilder.ToString();
        // Each failed check appends one line, so any text means at least one failure. All the
        // messages are shown together in a single alert.
        if (!string.IsNullOrWhiteSpace(errorMessage)) {
            await UserDialogs.Instance.NewAlertAsync(
                errorMessage,
                TranslateExtension.Translate("Error"),
                TranslateExtension.Translate("OK"));
            return false;
        }

        return true;
    }

    private async Task LoadUniversitiesAddedBefore(int prerequisiteId) {
        await ServiceCaller.CallServiceFunction(async () => {
            PrerequistsClient client = new PrerequistsClient();

            var itemResponse =
                await client.GetPrerequisitUniversitiesAdmissionAsync(prerequisiteId,
                    IbdaUser.ID);
            if (await SharedCommands.CheckApiResponse(itemResponse, "RES00|RES-1")) {
                // RES-1 becomes a new empty array, so IsEmptyList turns true. A fresh array
                // instance always passes the reference check in the Items setter.
                Items = itemResponse.ResultCode == "RES-1"
                    ? new PrerequisitUniversitiesAdmission[0]
                    : itemResponse.ResultObject;
            }

            return 0;
        });
    }
}
}
