/*
 * Holds the form for a person registering without identity verification: four-part Arabic and
 * English names, birth date, a category lookup, nationality, and an ID number, image and expiry
 * date. Choosing a Category sets the IsGulf, IsBedon and IsVisitor flags. IsGulf then refreshes
 * three computed labels that switch between national-ID and passport wording. Two loader delegates
 * fetch nationality lists through ServiceCaller and a LookupClient. IsValid gathers every failed
 * rule into one text, shows it in a single alert and returns false, or returns true when nothing
 * failed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using RenbeBex.Behaviors;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.CommonContracts;
using RenbeBex.Services.LookupService;
using static Acr.UserDialogs.UserDialogs;

namespace RenbeBex.Models.Registration
{
 public class NoIdentityVerificationData : NotifyPropertyChange
 {
     public string FirstNameArabic
     {
         get => _firstNameArabic;
         set => SetProperty(ref _firstNameArabic, value);
     }

     public string SecondNameArabic
     {
         get => _secondNameArabic;
         set => SetProperty(ref _secondNameArabic, value);
     }

     public string ThirdNameArabic
     {
         get => _thirdNameArabic;
         set => SetProperty(ref _thirdNameArabic, value);
     }

     public string FourthNameArabic
     {
         get => _fourthNameArabic;
         set => SetProperty(ref _fourthNameArabic, value);
     }

     public string FirstNameEnglish
     {
         get => _firstNameEnglish;
         set => SetProperty(ref _firstNameEnglish, value);
     }

     public string SecondNameEnglish
     {
         get => _secondNameEnglish;
         set => SetProperty(ref _secondNameEnglish, value);
     }

     public string ThirdNameEnglish
     {
         get => _thirdNameEnglish;
         set => SetProperty(ref _thirdNameEnglish, value);
     }

     public string FourthNameEnglish
     {
         get => _fourthNameEnglish;
         set => SetProperty(ref _fourthNameEnglish, value);
     }

     public DateTime? BirthDate
     {
         get => _birthDate;
         set => SetProperty(ref _birthDate, value);
     }

     public LookupValue Category
     {
         get => _category;
         // The callback passed to SetProperty reads the new _category. A null value returns early,
         // so clearing the category keeps whichever flag was last set.
         set => SetProperty(ref _category, value, nameof(Category), () =>
         {
             if (_category is null)
                 return;

             // Each matched Id turns on one flag and clears the other two: Id 5 gives IsGulf, 4
             // gives IsBedon and 7 gives IsVisitor. Any other Id matches no case and leaves all
             // three flags as they were.
             switch (_category.Id)
             {
                 case 5:
                     IsGulf = true;
                     IsBedon = false;
                     IsVisitor = false;
                     break;

                 case 4:
                     IsGulf = false;
                     IsBedon = true;
                     IsVisitor = false;
                     break;

                 case 7:
                     IsGulf = false;
                     IsBedon = false;
                     IsVisitor = true;
                     break;
             }
         });
     }

     /// <summary>
     /// The three labels read only IsGulf, so only this flag's callback refreshes them; changes to
     /// IsBedon or IsVisitor do not affect their text.
     /// </summary>
     public bool IsGulf
     {
         get => _isGulf;
         set => SetProperty(ref _isGulf, value, nameof(IsGulf), () =>
         {
             // The labels below are computed from IsGulf, so their bindings are told to re-read.
             OnPropertyChanged(nameof(IdNumberLabel));
             OnPropertyChanged(nameof(IdImageUrlLabel));
             OnPropertyChanged(nameof(IdExpiryDateLabel));
         });
     }

     /// <summary>
     /// Nationalities and GulfNationalities are only stored here; this class never assigns them
     /// itself.
     /// </summary>
     public List<LookupValue> Nationalities
     {
         get => _nationalities;
         set => SetProperty(ref _nationalities, value);
     }

     public LookupValue Nationality
     {
         get => _nationality;
         set => SetProperty(ref _nationality, value);
     }

     public string IdNumber
     {
         get => _idNumber;
         set => SetProperty(ref _idNumber, value);
     }

     public string IdImageUrl
     {
         get => _idImageUrl;
         set => SetProperty(ref _idImageUrl, value);
     }

     public DateTime? IdExpiryDate
     {
         get => _idExpiryDate;
         set => SetProperty(ref _idExpiryDate, value);
     }

     public bool IsBedon
     {
         get => _isBedon;
         set => SetProperty(ref _isBedon, value);
     }

     public string QiyasId
     {
         get => _qiyasId;
         set => SetProperty(ref _qiyasId, value);
     }

     public bool IsVisitor
     {
         get => _isVisitor;
         set => SetProperty(ref _isVisitor, value);
     }

     /// <summary>
     /// Starts as true through its field initializer.
     /// </summary>
     public bool IsCategoryEnabled
     {
         get => _isCategoryEnabled;
         set => SetProperty(ref _isCategoryEnabled, value);
     }

     public bool IsInConfirmationPage
     {
         get => _isInConfirmationPage;
         set => SetProperty(ref _isInConfirmationPage, value);
     }

     public List<LookupValue> GulfNationalities
     {
         get => _gulfNationalities;
         set => SetProperty(ref _gulfNationalities, value);
     }

     /// <summary>
     /// Each read of this property builds a new delegate. Invoking it calls GetNationalitiesAsync
     /// inside ServiceCaller.CallServiceFunction and returns a new LookupListResultG that copies
     /// the code, list, details and message. It returns null when the response or its list is null.
     /// </summary>
     public Func<Task<LookupListResultG>> LoadNationalities =>
         async () => await ServiceCaller.CallServiceFunction(async () =>
         {
             var apiResultG = await _lookupClient.GetNationalitiesAsync();
             if (apiResultG?.ResultObject != null)
             {
                 // Drops the first entry of the response list itself before handing the list on,
                 // so consumers never see that entry.
                 apiResultG.ResultObject.RemoveAt(0);
                 var res = new LookupListResultG
                 {
                     ResultCode = apiResultG.ResultCode,
                     ResultObject = apiResultG.ResultObject,
                     MoreDetails = apiResultG.MoreDetails,
                     ResultMessage = apiResultG.ResultMessage
                 };
                 return res;
             }

             return null;
         });

     /// <summary>
     /// Follows the same flow as LoadNationalities but calls GetNationalitiesGCCAsync, and the
     /// first entry of the list is likewise removed.
     /// </summary>
     public Func<Task<LookupListResultG>> LoadGulfNationalities =>
         async () => await ServiceCaller.CallServiceFunction(async () =>
         {
             var apiResultG = await _lookupClient.GetNationalitiesGCCAsync();
             if (apiResultG?.ResultObject != null)
             {
                 apiResultG.ResultObject.RemoveAt(0);
                 var res = new LookupListResultG
                 {
                     ResultCode = apiResultG.ResultCode,
                     ResultObject = apiResultG.ResultObject,
                     MoreDetails = apiResultG.MoreDetails,
                     ResultMessage = apiResultG.ResultMessage
                 };
                 return res;
             }

             return null;
         });

     /// <summary>
     /// The three labels are read-only and depend only on IsGulf: true gives the translated
     /// national-ID wording and false gives the passport wording. IsValid also inserts them into
     /// its messages, so the errors match the labels shown.
     /// </summary>
     public string IdNumberLabel =>
         IsGulf
             ? TranslateExtension.Translate("National Identification Number")
             : TranslateExtension.Translate("Passport No.");

     public string IdImageUrlLabel =>
         IsGulf
             ? TranslateExtension.Translate("A copy of the national identity")
             : TranslateExtension.Translate("passport copy");

     public string IdExpiryDateLabel =>
         IsGulf
             ? TranslateExtension.Translate("The date of expiry of the national identity")
             : TranslateExtension.Translate("Passport Expiration Date");

     /// <summary>
     /// Runs every check without stopping at the first failure and appends one CRLF-ended line per
     /// failed rule. Example: a Gulf user with an empty IdNumber and no image gets two lines, the
     /// first built from IdNumberLabel. One alert then lists both lines and the method returns
     /// false.
     /// </summary>
     public async Task<bool> IsValid()
     {
         string errors = "";
         // The four Arabic name parts are checked together, so any failing part adds one
         // Arabic-language message, not one per field; the English block below works the same way.
         if (!Validator.CheckArabicInput(FirstNameArabic) ||
             !Validator.CheckArabicInput(SecondNameArabic) ||
             !Validator.CheckArabicInput(ThirdNameArabic) ||
             !Validator.CheckArabicInput(FourthNameArabic))
         {
             errors +=
                 "يجب إستخدام حروف عربية في خانات الاسم باللغة العربية\r\n";
         }

         if (!Validator.CheckEnglishInput(FirstNameEnglish) ||
             !Validator.CheckEnglishInput(SecondNameEnglish) ||
             !Validator.CheckEnglishInput(ThirdNameEnglish) ||
             !Validator.CheckEnglishInput(FourthNameEnglish))
         {
             errors +=
                 "يجب إستخدام حروف إنجليزية في خانات الاسم باللغة بالإنجليزية\r\n";
         }

         if (!Validator.ValidPastDate(BirthDate))
         {
             errors +=
                 $"{TranslateExtension.Translate("The date of birth must be chosen correctly.")}\r\n";
         }

         if (Category is null)
         {
             errors +=
                 $"{TranslateExtension.Translate("User type must be chosen\u00A0.\u00A0\u00A0")}\r\n";
         }

         // These branches key off the flags, not off Category itself. When the flags were set only
         // through Category's setter, at most one branch runs.
         if (IsGulf)
         {
             if (Nationality is null)
             {
                 errors +=
                     $"{TranslateExtension.Translate("Nationality must be chosen.")}\r\n";
             }

             // string.IsNullOrEmpty lets whitespace-only input pass, so an IdNumber of "  " counts
             // as entered.
             if (string.IsNullOrEmpty(IdNumber))
             {
                 errors +=
                     $"{string.Format(TranslateExtension.Translate("You must enter {0}."), IdNumberLabel)}\r\n";
             }

             if (string.IsNullOrEmpty(IdImageUrl))
             {
                 errors +=
                     $"{string.Format(TranslateExtension.Translate("{0} must be chosen."), IdImageUrlLabel)}\r\n";
             }

             if (!Validator.ValidFutureDate(IdExpiryDate))
             {
                 errors +=
                     $"{string.Format(TranslateExtension.Translate("{0} must be chosen in the future\u00A0.\u00A0"), IdExpiryDateLabel)}\r\n";
             }
         }

         // This path asks only for the image; nationality, ID number and expiry are not checked.
         if (IsBedon)
         {
             if (string.IsNullOrEmpty(IdImageUrl))
             {
                 errors +=
                     $"{TranslateExtension.Translate("You must choose\u00A0an image from the navigation card.\u00A0")}\r\n";
             }
         }

         // This path requires nationality and the image, but not the ID number or the expiry date.
         if (IsVisitor)
         {
             if (Nationality is null)
             {
                 errors +=
                     $"{TranslateExtension.Translate("Nationality must be chosen\u00A0.\u00A0")}\r\n";
             }

             if (string.IsNullOrEmpty(IdImageUrl))
             {
                 errors +=
                     $"{TranslateExtension.Translate("You must choose an image from the navigation card\u00A0.\u00A0")}\r\n";
             }
         }

         // An empty error text means success and no alert is shown. Otherwise the alert call is
         // awaited before false is returned.
         if (errors == "")
         {
             return true;
         }
         else
         {
             await Instance.NewAlertAsync(errors, TranslateExtension.Translate("Error"),
                 TranslateExtension.Translate("OK"));
             return false;
         }
     }

     private DateTime? _birthDate;
     private LookupValue _category;
     private string _firstNameArabic;
     private string _fourthNameArabic;
     private string _secondNameArabic;
     private string _thirdNameArabic;
     private string _firstNameEnglish;
     private string _fourthNameEnglish;
     private string _secondNameEnglish;
     private string _thirdNameEnglish;
     private List<LookupValue> _gulfNationalities;
     private DateTime? _idExpiryDate;
     private string _idImageUrl;
     private string _idNumber;
     private bool _isBedon;
     private bool _isGulf;
     private bool _isInConfirmationPage;
     private bool _isVisitor;
     private List<LookupValue> _nationalities;
     private LookupValue _nationality;
     private string _qiyasId;
     /// <summary>
     /// Each instance creates its own LookupClient, which only the two loader delegates use.
     /// </summary>
     private readonly LookupClient _lookupClient = new LookupClient();
     private bool _isCategoryEnabled = true;
 }
}
