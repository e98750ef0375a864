/*
 * Carries a research support request's id, status, type and title as properties whose setters pass
 * through SetProperty; it holds no loading or validation logic.
 */
using RenbeBex.Services.CommonContracts;

namespace RenbeBex.ViewModels.ResearchSupport
{
    public class ResearchSupportRequestVm:ViewModelBase
    {
        int _id;

        public int Id
        {
            get => _id;
            set => SetProperty(ref _id, value);
        }

        LookupValue _status;


        public LookupValue Status
        {
            get => _status;
            set => SetProperty(ref _status, value);
        }

        LookupValue _requestType;

        public LookupValue RequestType
        {
            get => _requestType;
            set => SetProperty(ref _requestType, value);
        }

        string _researchTitle;

        public string ResearchTitle
        {
            get => _researchTitle;
            set => SetProperty(ref _researchTitle, value);
        }
    }
}
