using System.Linq;
using System.Threading.Tasks;
using RenbeBex.Services.UserProfileService.Client;
using RenbeBex.ViewModels.Registration;
using UserProfileGenService;
using Xunit;

namespace RenbeBex.Tests.Account
{
    /// <summary>The account clients reach their routes: a sign-up is read back, activated, and recovered.</summary>
    public class AccountClientsTests
    {
        [Fact]
        public async Task ASignUpIsReadBackActivatedAndItsPasswordReset()
        {
            Host.Platform.Init();
            var reg = new RegisterationClient();
            Assert.Equal("ERR01", (await reg.CheckIfUserExistByIdentityorEmailAsync("new@portal.example")).ResultCode);
            var saved = await reg.SaveRegisterationAsync(new Registeration { Username = "new@portal.example", Email = "new@portal.example", Password = "Secret#1", Mobile = "0512345678", Types = new() { 1 } });
            Assert.Equal("OPP00", saved.ResultCode);

            var read = (await reg.GetByEmailAsync("new@portal.example")).ResultObject;
            Assert.Equal(saved.ResultObject, read.ID);
            Assert.False(read.IsEmailActivated);
            var code = (await reg.SendEmailToActivateEmailAsync("new@portal.example")).ResultObject;
            Assert.Equal(code, (string)Host.Platform.Backend.Store.Table("Emails").Last()["Code"]);
            Assert.Equal("OPP00", (await reg.UpdateRegisterationEmailActivatedAsync(read.ID.Value, "new@portal.example")).ResultCode);
            Assert.StartsWith(read.ID + ",", (await reg.ActivateByMobileAsync(read.ID.Value)).ResultObject);
            Assert.True((await reg.GetByEmailAsync("new@portal.example")).ResultObject.IsEmailActivated);

            var found = (await new CannotAccessClient().TryAccessMyAccountAsync(AccessWay.Email, "new@portal.example")).ResultObject;
            Assert.Equal(read.ID, found.ID);
            Assert.Equal("OPP00", (await new RecoverUserClient().ResetPasswordAsync(found.ID.Value, "Other#2")).ResultCode);
            Assert.Equal("Other#2", (string)Host.Platform.Backend.Store.Find("Users", "ID", read.ID.Value)["Password"]);
        }
    }
}
