using Xunit;

namespace RenbeBex.Tests.Profile
{
    /// <summary>The grade announcement (its banner, the contact data confirmed by SMS before it), the dashboard's other tiles, and the rules.</summary>
    public partial class ProfileJobsTests
    {
        [Fact]
        public void ContactDataIsConfirmedBySmsBeforeTheGrade()
        {
            Open();
            Do("tap نتيجة مقياس موهبة");
            Shows("Mohammed Abdullah Saad Alqahtani", "الإدارة العامة للتعليم بمنطقة الرياض (بنين)", "ثانوي", "الأول الثانوي", "ثانوية الملك فهد");
            Do("tap Next", "type Mobile Number: 0555555555", "tap تعديل");
            // Taken from the last SMS sent, so it must be read after "tap تعديل" has sent the
            // code.
            var code = System.Text.RegularExpressions.Regex.Match(S.Backend.Sent.Last().Text, @"\d+").Value; // the SMS the phone received
            Do("type Code: " + code, "tap تأكيد");
            Shows("1850", "البرنامج الإثرائي الصيفي");
            Do("tap الرابط");
            Assert.Contains(Xamarin.Essentials.DeviceRequests.All, u => u.Contains("programs/summer"));
            Do("back", "answer Yeah", "tick 3", "tap Qualifying programs");
            Shows("البرنامج الإثرائي الصيفي", "مؤهل");
        }

        [Fact]
        public void DashboardOpensContactDataAndDependants()
        {
            Open();
            Do("tick 3", "tap Manage communication data");
            Shows("0114444444");
            Do("tick 3", "tap Dependants");
            Shows("سارة محمد القحطاني", "2020202020");
        }

        [Fact]
        public void WrongSmsCodeLeavesTheGradeUnconfirmed()
        {
            Open();
            // "0" is a wrong code, so AnnouncementConfirm stays false on the only result row.
            Do("tap 5", "tap Next", "type Mobile Number: 0555555555", "tap تعديل", "type Code: 0", "tap تأكيد");
            Assert.False((bool)Rows("DegreeResults").Single()["AnnouncementConfirm"]);
        }

        [Fact]
        public void EducationWithoutCountryIsNotSent()
        {
            Open();
            // Saved without a country: the message shows and no row is written.
            Do("tap Educational and Career info Follow ups", "tap Follow up on educational data", "tap Add educational follow-up", "tap على رأس الدراسة", "tap save");
            Shows("The country must be chosen");
            Assert.Empty(Rows("ProfileSchoolEducation"));
        }
    }
}
