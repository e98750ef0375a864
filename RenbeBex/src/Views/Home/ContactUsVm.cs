using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models.General;
using RenbeBex.Services;
using RenbeBex.Services.Client.ContentsService;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.ContactUs;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Home
{
    /// <summary>The contact-us form: a signed-in user sends type, service and message; an anonymous
    /// one also gives name, contact data and organisation.</summary>
    public class ContactUsVm : ViewModelBase
    {
        private LookupValue _type, _selectedService, _supportType;
        private List<LookupValue> _services;
        private string _fileUrl, _name, _specialization, _country, _city, _organization, _mobileNumber, _faxNumber, _email, _message;

        /// <summary>
        /// IsSupportRequest is derived from Type, so it must be raised here as well.
        /// </summary>
        public LookupValue Type { get => _type; set { SetProperty(ref _type, value); OnPropertyChanged(nameof(IsSupportRequest)); } }
        public List<LookupValue> Services { get => _services; set => SetProperty(ref _services, value); }
        public LookupValue SelectedService { get => _selectedService; set => SetProperty(ref _selectedService, value); }
        /// <summary>
        /// True only for Id 1. A null Type gives false.
        /// </summary>
        public bool IsSupportRequest => Type?.Id == 1;
        public List<LookupValue> SupportTypes => new List<LookupValue>
        {
            new LookupValue { Id = 1, Name = "Technical support".Translate() },
            new LookupValue { Id = 2, Name = "Account support".Translate() }
        };
        public LookupValue SupportType { get => _supportType; set => SetProperty(ref _supportType, value); }
        public string FileUrl { get => _fileUrl; set => SetProperty(ref _fileUrl, value); }
        /// <summary>
        /// Computed on each read and never raised, so it reflects IbdaUser at the time of reading.
        /// </summary>
        public bool IsAnonymousUser => SharedStatuses.Ibda.IbdaUser == null;
        public string Name { get => _name; set => SetProperty(ref _name, value); }
        public string Specialization { get => _specialization; set => SetProperty(ref _specialization, value); }
        public string Country { get => _country; set => SetProperty(ref _country, value); }
        public string City { get => _city; set => SetProperty(ref _city, value); }
        public string Organization { get => _organization; set => SetProperty(ref _organization, value); }
        public string MobileNumber { get => _mobileNumber; set => SetProperty(ref _mobileNumber, value); }
        public string FaxNumber { get => _faxNumber; set => SetProperty(ref _faxNumber, value); }
        public string Email { get => _email; set => SetProperty(ref _email, value); }
        public string Message { get => _message; set => SetProperty(ref _message, value); }

        public async Task LoadInitials()
        {
            var user = SharedStatuses.Ibda.IbdaUser;
            // For an anonymous user, Email keeps whatever it already holds.
            if (user != null) Email = user.Email;
            var services = await new ServicesClient().GetServicesAsync();
            // A failed call or a null ResultObject leaves Services null, not empty.
            Services = services?.ResultObject?.Select(s => new LookupValue { Id = s.Id, Name = s.ServiceName }).ToList();
        }

        /// <summary>
        /// Each read of the property builds a new AsyncCommand.
        /// </summary>
        public ICommand SubmitContactUsCommand => new AsyncCommand(async () =>
        {
            // && binds tighter than ||, so Name is required only for anonymous users. Type,
            // Message and a valid Email are required for everyone.
            if (Type == null || string.IsNullOrWhiteSpace(Message) || !Validator.ValidEmailAddress(Email) || IsAnonymousUser && string.IsNullOrWhiteSpace(Name))
            {
                await Application.Current.MainPage.DisplayAlert("Error".Translate(), "Please fill in the required fields.".Translate(), "OK".Translate());
                return;
            }
            var result = await new ContactUsClient().SendAsync(new ContactUsData
            {
                UserId = SharedStatuses.Ibda.IbdaUser?.ID ?? 0, MessageType = Type.Id, ContactUsSystems = SelectedService?.Id ?? 0, SupportTypeId = SupportType?.Id ?? 0,
                AttachmentUrl = FileUrl, Name = Name, Specialist = Specialization, Country = Country, City = City, Department = Organization,
                PhoneNumber = MobileNumber, FaxNumber = FaxNumber, Email = Email, MessageBody = Message
            });
            // Pops the page only when CheckApiResponse returns true. Otherwise the form stays
            // filled in for another try.
            if (await SharedCommands.CheckApiResponse(result, "OPP00", "Your message has been sent.".Translate()))
                await SharedStatuses.NavigationService.PopAsync();
        });
    }
}

namespace RenbeBex.Services.ContactUs
{
    public class ContactUsClient : ClientBase
    {
        public Task<ApiResultG<long>> SendAsync(ContactUsData message)
            => PostAsync<long>("/api/ContactUs/Send", message, CancellationToken.None);
    }
}
