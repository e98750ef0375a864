using System;
using System.CodeDom.Compiler;
using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Behaviors;
using RenbeBex.Helpers;
using RenbeBex.MarkupExtension;
using RenbeBex.Models;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.LookupService;
using RenbeBex.Services.ShawerService.Contracts;
using RenbeBex.Services.ShawerService.Service;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace RenbeBex.Services.ShawerService
{
                                                                [GeneratedCode("NJsonSchema", "10.0.28.0 (Newtonsoft.Json v11.0.0.0)")]
    public class  Consultation : NotifyPropertyChange
    {
        [JsonProperty("Id", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int Id { get; set; }
        [JsonProperty("About", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ConsultationAbout? About { get; set; }
        
        private LookupValue _selectedAbout;

        [JsonIgnore]
        public LookupValue SelectedAbout
        {
            get => _selectedAbout;
            set => SetProperty(ref _selectedAbout, value, onChanged: () =>
            {
                About = (ConsultationAbout)(value?.Id ?? 0);
                OnPropertyChanged(nameof(IsOther));
                OnPropertyChanged(nameof(IsNotPersonal));
            });
        }

        [JsonProperty("Age", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ConsultationAge? Age { get; set; }
        
        private LookupValue _selectedAge;

        [JsonIgnore]
        public LookupValue SelectedAge
        {
            get => _selectedAge;
            set => SetProperty(ref _selectedAge, value, onChanged: () =>
            {
                Age = (ConsultationAge) (SelectedAge?.Id ?? 0);
            });
        }

        private LookupValue _nationality;

        [JsonProperty("Nationality", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public LookupValue Nationality
        {
            get => _nationality;
            set => SetProperty(ref _nationality, value);
        }

        [JsonProperty("Gender", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)] 
        public bool? Gender { get; set; }

        private LookupValue _selectedGender;

        [JsonIgnore]
        public LookupValue SelectedGender
        {
            get => _selectedGender;
            set => SetProperty(ref _selectedGender, value, onChanged: () =>
            {
                Gender = value?.Id == 1;
            });
        }

        [JsonProperty("AdditionalInfo", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AdditionalInfo { get; set; }
        
        [JsonProperty("Category", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Category Category { get; set; }
        
        private LookupValue _selectedCategory;

        [JsonIgnore]
        public LookupValue SelectedCategory
        {
            get => _selectedCategory;
            set => SetProperty(ref _selectedCategory, value, onChanged: async () =>
            {
                if (value == null)
                    return;
                
                Category = new Category{Id = value.Id};

                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var response = await new LookupsClient().GetCategoriesAsync(SelectedCategory.Id, 4);
                    if (await SharedCommands.CheckApiResponse(response))
                    {
                        SubCategories = ToLookupList(response.ResultObject);
                        SelectedSubCategory = SubCategories.FirstOrDefault(x => x.Id == SubCategory?.Id);
                    }

                    return 0;
                });
            });
        }

        private System.Collections.Generic.List<RenbeBex.Services.CommonContracts.LookupValue> _categories;

        [JsonIgnore]
        public System.Collections.Generic.List<RenbeBex.Services.CommonContracts.LookupValue> Categories
        {
            get => _categories;
            set => SetProperty(ref _categories, value);
        }

        [JsonProperty("SubCategory", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Category SubCategory { get; set; }
        
        private LookupValue _selectedSubCategory;

        [JsonIgnore]
        public LookupValue SelectedSubCategory
        {
            get => _selectedSubCategory;
            set => SetProperty(ref _selectedSubCategory, value, onChanged: async () =>
            {
                if (value == null)
                    return;

                SubCategory = new Category {Id = value.Id};
                
                await ServiceCaller.CallServiceFunction(async () =>
                {
                    var response = await  new ConsultationsClient().GetRelatedConsultationsCategoryAsync(value.Id);
                    if (await SharedCommands.CheckApiResponse(response, "RES00|RES-1"))
                    {
                        RelatedConsultations = response.ResultObject;
                        IsRelatedConsultationsExist = RelatedConsultations != null && RelatedConsultations.Any();
                    }

                    return 0;
                });
            });
        }

        private System.Collections.Generic.List<RenbeBex.Services.CommonContracts.LookupValue> _subCategories;

        [JsonIgnore]
        public System.Collections.Generic.List<RenbeBex.Services.CommonContracts.LookupValue> SubCategories
        {
            get => _subCategories;
            set => SetProperty(ref _subCategories, value);
        }

        private string _title;

        [JsonProperty("Title", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Title
        {
            get => _title;
            set => SetProperty(ref _title, value);
        }

        private string _subject;

        [JsonProperty("Subject", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string Subject
        {
            get => _subject;
            set => SetProperty(ref _subject, value);
        }

        private string _otherAbout;

        [JsonProperty("OtherAbout", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string OtherAbout
        {
            get => _otherAbout;
            set => SetProperty(ref _otherAbout, value);
        }

        [JsonProperty("OriginalConsultation", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public Consultation OriginalConsultation { get; set; }
        [JsonProperty("CreatedBy", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CounselUser CreatedBy { get; set; }
        [JsonProperty("Status", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public ConsultationStatus? Status { get; set; }
        [JsonProperty("Consultant", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CounselUser Consultant { get; set; }
        [JsonProperty("Organizer", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public CounselUser Organizer { get; set; }
        [JsonProperty("CreatedOn", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? CreatedOn { get; set; }
        [JsonProperty("Subsystem", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public SubSystem Subsystem { get; set; }
        [JsonProperty("Selected", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Selected { get; set; }
        [JsonProperty("Published", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? Published { get; set; }
        [JsonProperty("AddedToShawer", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? AddedToShawer { get; set; }
        [JsonProperty("BankReply", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string BankReply { get; set; }
        [JsonProperty("UserCanReply", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? UserCanReply { get; set; }
        [JsonProperty("CounselCanReply", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? CounselCanReply { get; set; }
        [JsonProperty("LastUpdate", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public DateTime? LastUpdate { get; set; }
        [JsonProperty("IsDeleted", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? IsDeleted { get; set; }
        [JsonProperty("ReadByUser", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ReadByUser { get; set; }
        [JsonProperty("ReadByOrg", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ReadByOrg { get; set; }
        [JsonProperty("ReadByCon", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public bool? ReadByCon { get; set; }
        [JsonProperty("StatusId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? StatusId { get; set; }
        [JsonProperty("ParentConId", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public int? ParentConId { get; set; }
        [JsonProperty("CreateOnToDisplay", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string CreateOnToDisplay { get; set; }
        [JsonProperty("LastUpdateToDisplay", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string LastUpdateToDisplay { get; set; }
        [JsonProperty("StatusToDisplay", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string StatusToDisplay { get; set; }
        [JsonProperty("IsSelected", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IsSelected { get; set; }
        [JsonProperty("IsInBank", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IsInBank { get; set; }
        [JsonProperty("IsPublished", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string IsPublished { get; set; }
        [JsonProperty("AgeGroupToDisplay", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AgeGroupToDisplay { get; set; }
        [JsonProperty("AboutToDisplay", Required = Required.Default, NullValueHandling = NullValueHandling.Ignore)]
        public string AboutToDisplay { get; set; }

        [JsonIgnore]
        public bool CanEdit => Status == ConsultationStatus.Recieved || Status == ConsultationStatus.OrganizerRequestForClarifying;
        [JsonIgnore]
        public bool CanCancel => Status == ConsultationStatus.Recieved;
        [JsonIgnore]
        public Xamarin.Forms.Color Color => ReadByUser == false ? Xamarin.Forms.Color.LightYellow : Xamarin.Forms.Color.White;

        [JsonIgnore]
        public bool IsOther => SelectedAbout?.Id == 4;

        [JsonIgnore]
        public bool IsOtherAboutExist => SelectedAbout?.Id == 4 && Validator.IsFilled(OtherAbout);

        [JsonIgnore]
        public bool IsNotPersonal => SelectedAbout?.Id != 1;


        [JsonIgnore]
        public Func<Task<LookupListResultG>> LoadNationalities => async () =>
        {
            return await ServiceCaller.CallServiceFunction(async () =>
            {
                var service = new LookupClient();

                var response = await service.GetNationalitiesAsync();

                if (response?.ResultObject != null)
                {
                    return new LookupListResultG
                    {
                        ResultCode = response.ResultCode,
                        ResultObject = response.ResultObject,
                        MoreDetails = response.MoreDetails,
                        ResultMessage = response.ResultMessage
                    };
                }

                return null;
            });
        };

        [JsonIgnore]
        public RelatedConsultation[] RelatedConsultations { get; set; }

        private bool _isRelatedConsultationsExist;

        [JsonIgnore]
        public bool IsRelatedConsultationsExist
        {
            get => _isRelatedConsultationsExist;
            set
            {
                if (value == _isRelatedConsultationsExist)
                    return;

                _isRelatedConsultationsExist = value;
                OnPropertyChanged(nameof(IsRelatedConsultationsExist));
            }
        }

        public void SetSelectedValues()
        {
            SelectedAbout = new LookupValue { Id = (int)About.GetValueOrDefault(), Name = AboutToDisplay };
            SelectedCategory = new LookupValue { Id = (int)(Category?.Id ?? 0), Name = Category?.CategoryName };
            SelectedAge = new LookupValue { Id = (int)Age.GetValueOrDefault(), Name = AgeGroupToDisplay };

            SelectedSubCategory = new LookupValue { Id = (int)(SubCategory?.Id ?? 0), Name = SubCategory?.CategoryName };

            SelectedGender = Gender == true
                ? new LookupValue { Id = 1, Name = TranslateExtension.Translate("Male") }
                : new LookupValue { Id = 2, Name = TranslateExtension.Translate("Female") };
        }

        public async Task LoadLookups()
        {
            await ServiceCaller.CallServiceFunction(async () =>
            {
                var service = new LookupsClient();

                var response = await service.GetCategoriesAsync(0, 4);

                if (await SharedCommands.CheckApiResponse(response))
                {
                    Categories = ToLookupList(response.ResultObject);
                }

                return 0;
            });
        }

        private System.Collections.Generic.List<LookupValue> ToLookupList(System.Collections.Generic.List<Category> categories)
        {
            return categories.Select(x => new LookupValue { Id = x.Id ?? 0, Name = x.CategoryName }).ToList();
        }
    }
}
