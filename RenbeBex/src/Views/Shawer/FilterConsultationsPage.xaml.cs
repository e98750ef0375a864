/*
 * Lets the user filter consultations by number and status. FilterCommand, called with DisplayAll
 * or Search, reads the two bound properties and queries ConsultationsClient for the current user's
 * consultations through ServiceCaller. It passes the returned array to SearchDone subscribers.
 * Both property setters raise change notification only when the value differs, and DisplayAll
 * clears both before the query runs.
 */
using System;
using System.Collections.Generic;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ShawerService;
using Newtonsoft.Json;

namespace RenbeBex.Views.Shawer
{
    [XamlCompilation(XamlCompilationOptions.Skip)]
    public partial class FilterConsultationsPage
    {

        /// <summary>
        /// Command parameter values for FilterCommand: DisplayAll resets both filters before
        /// querying, while any other value, Search included, keeps them.
        /// </summary>
        public const int DisplayAll = 1;
        public const int Search = 2;

        string _consultationNumber;

        LookupValue _selectedStatus;
        public FilterConsultationsPage()
        {
            InitializeComponent();
        }

        public event Action<Consultation[]> SearchDone;

        public string ConsultationNumber
        {
            get => _consultationNumber;
            set
            {
                if (value == _consultationNumber)
                    return;
                _consultationNumber = value;
                OnPropertyChanged(nameof(ConsultationNumber));
            }
        }

        public LookupValue SelectedStatus
        {
            get => _selectedStatus;
            set
            {
                if (value == _selectedStatus)
                    return;
                _selectedStatus = value;
                OnPropertyChanged(nameof(SelectedStatus));
            }
        }


        public IAsyncCommand<int> FilterCommand => new AsyncCommand<int>(async (type) =>
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                ConsultationsClient c=new ConsultationsClient();
                if (type == DisplayAll)
                {
                    ConsultationNumber = null;
                    SelectedStatus = null;
                }

                // The parse result is ignored, so a null, empty or non-numeric number such as
                // "12a" leaves cnum at 0, which is then sent as the number filter.
                int.TryParse(ConsultationNumber, out var cnum);
                // A null SelectedStatus sends a null status, while choosing "All" sends "0".
                var result = await c.GetConsultationsAsync(null, SharedStatuses.Ibda.IbdaUser.ID,
                    null, null, null, null, null, null, cnum, null, null, 4, SelectedStatus?.Id.ToString());
                // SearchDone is raised only when this check passes; otherwise subscribers get no
                // call.
                if (await result.CheckApiResponse())
                {
                    OnSearchDone(result.ResultObject);
                }

                return 0;
            });
        });

        public List<LookupValue> StatusList => new List<LookupValue>
        {
            new LookupValue{Id=0,Name=TranslateExtension.Translate("All")},

            new LookupValue{Id=1,Name=TranslateExtension.Translate("New")},
            new LookupValue{Id=5,Name=TranslateExtension.Translate("Under consideration")},
            new LookupValue{Id=6,Name=TranslateExtension.Translate("Answered")},
            new LookupValue{Id=4,Name=TranslateExtension.Translate("Explained")},
            new LookupValue{Id=3,Name=TranslateExtension.Translate("Needs Clarification")},
            new LookupValue{Id=2,Name=TranslateExtension.Translate("Rejected")}
        };

        protected virtual void OnSearchDone(Consultation[] obj)
        {
            SearchDone?.Invoke(obj);
        }
    }
}
