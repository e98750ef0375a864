/*
 * Supplies fixed placeholder data and lookup option lists, with display names passed through
 * TranslateExtension.Translate. Members declared with => build a fresh list and translate again on
 * every read. Members declared with = are static fields filled once when the class is first
 * initialized, so their names keep the translation of that moment, and every caller shares the
 * same list and LookupValue objects. Ids, not list positions, identify each option.
 */
using RenbeBex.MarkupExtension;
using RenbeBex.Services.General.Contracts;
using System.Collections.Generic;

namespace RenbeBex.Services.CommonContracts
{
    public class DummyData
    {
        /// <summary>
        /// Wraps one placeholder announcement in a result whose ResultCode and ResultMessage stay
        /// at their defaults; a new result is built on each read.
        /// </summary>
        public static ApiResultG<List<Announcement>> Announcements =>
            new ApiResultG<List<Announcement>> { ResultObject = new List<Announcement> { new Announcement() { Title = TranslateExtension.Translate("There are currently no ads"), Image = "App_Icon" } } };


        /// <summary>
        /// Pairs each translated form title, as the key, with the address of its PDF; callers
        /// receive the entries in the order written here.
        /// </summary>
        public static List<KeyValuePair<string, string>> IbdaPdfModels => new List<KeyValuePair<string, string>>()
        {
            new KeyValuePair<string,string>(TranslateExtension.Translate("Project Supervisor Review Form (1)"),"http://forms.example/Lists/OlympicTemplate/Attachments/32/Form%201.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Participant Review Form (A1)"),"http://forms.example/Lists/OlympicTemplate/Attachments/33/Form%201A.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Approval form (B1)"),"http://forms.example/Lists/OlympicTemplate/Attachments/34/Form%201B.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Supported Search Destination Form (C1)"),"http://forms.example/Lists/OlympicTemplate/Attachments/35/Form%201C.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Academic Supervisor Model (2)"),"http://forms.example/Lists/OlympicTemplate/Attachments/36/Form%202.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Risk Assessment Model (3)"),"http://forms.example/Lists/OlympicTemplate/Attachments/37/Form%203.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Human element model (4)"),"http://forms.example/Lists/OlympicTemplate/Attachments/38/Form%204.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Vertebrate animal model (5A)"),"http://forms.example/Lists/OlympicTemplate/Attachments/40/Form%205A.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Vertebrate animal model (5B)"),"http://forms.example/Lists/OlympicTemplate/Attachments/41/Form%205B.pdf"),
            new KeyValuePair<string,string>(TranslateExtension.Translate("Risk assessment model for high-risk biological agents (6A)"),"http://forms.example/Lists/OlympicTemplate/Attachments/42/Form%206A.pdf")
        };

        /// <summary>
        /// Ids run 1 to 6 in display order; being a field, its names are translated only once.
        /// </summary>
        public static List<LookupValue> HowKnowAboutOptions = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Radio and television"),Id = 1},
            new LookupValue(){Name=TranslateExtension.Translate("News"),Id = 2},
            new LookupValue(){Name=TranslateExtension.Translate("Internet and Social Media"),Id = 3},
            new LookupValue(){Name=TranslateExtension.Translate("Friend"),Id = 4},
            new LookupValue(){Name=TranslateExtension.Translate("School"),Id = 5},
            new LookupValue(){Name = TranslateExtension.Translate("Electronic Evvalix Portal Notifications"),Id = 6}
        };

        /// <summary>
        /// Male is 1 and Female is -1, so a zero Id matches neither entry.
        /// </summary>
        public static List<LookupValue> Genders => new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Male"),Id=1},
            new LookupValue(){Name=TranslateExtension.Translate("Female"),Id=-1},
        };

        /// <summary>
        /// The first entry has Id 0 and the second Id 1, so Id 0 is a valid choice here.
        /// </summary>
        public static List<LookupValue> Languages = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Arabic"),Id=0},
            new LookupValue(){Name=TranslateExtension.Translate("Einglish"),Id=1}
        };

        /// <summary>
        /// The affirmative entry has Id 0 and the negative Id 1, so the Id cannot be read as a
        /// true-or-false flag.
        /// </summary>
        public static List<LookupValue> YesNoAnswers = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Yeah"),Id=0},
            new LookupValue(){Name=TranslateExtension.Translate("No"),Id=1},
        };

        /// <summary>
        /// Ids are 1, 3 and 4, with no entry for Id 2.
        /// </summary>
        public static List<LookupValue> SchoolTypes = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Governmental"),Id=1},
            new LookupValue(){Name=TranslateExtension.Translate("National"),Id=3},
            new LookupValue(){Name=TranslateExtension.Translate("International"),Id=4}
        };

        /// <summary>
        /// Each Id equals its grade number, e.g. Grade 9 has Id 9, so grades 5, 7 and 8 have no
        /// entry.
        /// </summary>
        public static List<LookupValue> Classes = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Grade 3"),Id=3},
            new LookupValue(){Name=TranslateExtension.Translate("Grade 4"),Id=4},
            new LookupValue(){Name=TranslateExtension.Translate("Grade  6"),Id=6},
            new LookupValue(){Name=TranslateExtension.Translate("Grade 9"),Id=9},
        };

        /// <summary>
        /// Ids 1 to 3 run from primary to secondary.
        /// </summary>
        public static List<LookupValue> EducationalLevels = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Primary"),Id=1},
            new LookupValue(){Name=TranslateExtension.Translate("Intermediate"),Id=2},
            new LookupValue(){Name=TranslateExtension.Translate("Secondary"),Id=3},
        };
        /// <summary>
        /// Holds the same names and Ids as EducationalLevels without Primary, so an Id chosen here
        /// also resolves in that list.
        /// </summary>
        public static List<LookupValue> EducationalLevelsForSofraa = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Intermediate"),Id=2},
            new LookupValue(){Name=TranslateExtension.Translate("Secondary"),Id=3},
        };


        /// <summary>
        /// Ids 0 to 5, with Student as 0.
        /// </summary>
        public static List<LookupValue> UserTypes = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("Student"),Id=0},
            new LookupValue(){Name=TranslateExtension.Translate("In loco parentis"),Id=1},
            new LookupValue(){Name=TranslateExtension.Translate("Teacher"),Id=2},
            new LookupValue(){Name=TranslateExtension.Translate("specialized"),Id=3},
            new LookupValue(){Name=TranslateExtension.Translate("Inventor"),Id=4},
            new LookupValue(){Name=TranslateExtension.Translate("Other"),Id=5}
        };

        /// <summary>
        /// Holds UserTypes without Student (Id 0), keeping the same Ids, but these are separate
        /// objects, so IsSelected set on one list does not show in the other.
        /// </summary>
        public static List<LookupValue> UserTypesWithoutStudent = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("In loco parentis"),Id=1},
            new LookupValue(){Name=TranslateExtension.Translate("Teacher"),Id=2},
            new LookupValue(){Name=TranslateExtension.Translate("specialized"),Id=3},
            new LookupValue(){Name=TranslateExtension.Translate("Inventor"),Id=4},
            new LookupValue(){Name=TranslateExtension.Translate("Other"),Id=5}
        };

        /// <summary>
        /// Ids 5, 4 and 7 are the values IdentityTypes uses for Gulf, without nationality and
        /// visitor, so a choice here maps straight to an identity type.
        /// </summary>
        public static List<LookupValue> GulfBedonVisitor = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("From the Gulf Cooperation Council"),Id=5},
            new LookupValue(){Name=TranslateExtension.Translate("Without (I do not carry an ID card)"),Id=4},
            new LookupValue(){Name=TranslateExtension.Translate("A visitor to the Kingdom"),Id=7},
        };

        /// <summary>
        /// Ids start at 2 and skip 6: citizen 2, resident 3, without nationality 4, Gulf 5, visitor
        /// 7.
        /// </summary>
        public static List<LookupValue> IdentityTypes = new List<LookupValue>()
        {
            new LookupValue(){Name=TranslateExtension.Translate("citizen"),Id=2},
            new LookupValue(){Name=TranslateExtension.Translate("resident"),Id=3},
            new LookupValue(){Name=TranslateExtension.Translate("Without nationality"),Id=4},
            new LookupValue(){Name=TranslateExtension.Translate("Gulf"),Id=5},
            new LookupValue(){Name=TranslateExtension.Translate("visitor"),Id=7},

        };

        /// <summary>
        /// Names here are literal and never translated, so they read the same in every language; a
        /// new list is built on each read.
        /// </summary>
        public static List<LookupValue> IbdaProjectFileTypes => new List<LookupValue>()
        {
            new LookupValue(){Name="PDF",Id=1},
            new LookupValue(){Name="MP4",Id=2},
            new LookupValue(){Name="رابط",Id=3},
        };
    }

}
