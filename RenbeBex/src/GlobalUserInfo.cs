/*
 * Wraps the user profile service so that screens get a plain result instead of an exception. Each
 * static method makes one UsersClient call and treats one specific result code as success. On any
 * other code it shows the service's message in an alert and logs it. On an exception it reports
 * the error to crash tracking and shows a fixed generic alert. Callers then get a failure value:
 * null, false or an empty string. Fetching and validation use the stored Ibda user's ID, while
 * updates read IDs from the profile passed in.
 */
using Acr.UserDialogs;
using RenbeBex.Common;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.UserProfileService.Client;
using Microsoft.AppCenter.Crashes;
using System;
using System.Threading.Tasks;

namespace RenbeBex
{
    public static class GlobalUserInfo
    {
        /// <summary>
        /// One client instance, created when the class is first used, serves every method here.
        /// </summary>
        static readonly UsersClient _usersClient = new UsersClient();
        /// <summary>
        /// A null SharedStatuses.Ibda.IbdaUser throws inside the try, so it ends in the generic
        /// alert and a null result rather than an exception.
        /// </summary>
        public static async Task<UserFullInfoParentAndBank> GetUserInfoAsync()
        {
            try
            {
                var result = await _usersClient.GetFullDetailsForServicesByUserIdAsync(SharedStatuses.Ibda.IbdaUser.ID);
                // Success here is judged by UsersCodesEnum.UserFound, not by
                // GenericAPIResultEnum.Succeeded as in every other method of this class.
                if (result.ResultCode == Models.UsersCodesEnum.UserFound.ResultCode)
                    return result.ResultObject as UserFullInfoParentAndBank;
                else
                {
                    // The service's own message is shown and then logged under
                    // ConfirmationPageEditError, the event name that every method here reuses for
                    // failures.
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                // The error is tracked before the alert is awaited, so it is recorded even if
                // showing the alert throws.
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", "Error".Translate(), null);
            }
            // Null is the only failure signal; callers must check for it before using the profile.
            return null;
        }

        /// <summary>
        /// Asks the service whether the current user's confirmation check passes; a non-success
        /// code or an exception gives false, each after an alert.
        /// </summary>
        public static async Task<bool> ValidateUserInfoAsync()
        {
            try
            {
                var result = await _usersClient.CheckConfirmationAsync(SharedStatuses.Ibda.IbdaUser.ID);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }

        /// <summary>
        /// Saves only the guardian section of the profile; the other sections go through their own
        /// methods below.
        /// </summary>
        public static async Task<bool> UpdateParentInfo(UserFullInfoParentAndBank profile)
        {
            try
            {
                // A guardian record without a positive UserID takes the profile's ID, e.g. 0 with
                // profile.UserID 42 becomes 42, which changes the caller's object before the
                // request. A null profile or userGuardian throws here and ends as false via the
                // catch.
                if (profile.userGuardian.UserID <= 0)
                    profile.userGuardian.UserID = profile.UserID;
                var result = await _usersClient.UpdateUsersSocialInformationsAsync(profile.userGuardian);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }
        /// <summary>
        /// Same flow as UpdateParentInfo, applied to the UserContact section, including the UserID
        /// fallback.
        /// </summary>
        public static async Task<bool> UpdateContactInfo(UserFullInfoParentAndBank profile)
        {
            try
            {
                if (profile.UserContact.UserID <= 0)
                    profile.UserContact.UserID = profile.UserID;
                var result = await _usersClient.UpdateUserContactsAsync(profile.UserContact);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }
        /// <summary>
        /// Same flow again, for the userEducation section.
        /// </summary>
        public static async Task<bool> UpdateEducationInfo(UserFullInfoParentAndBank profile)
        {
            try
            {
                if (profile.userEducation.UserID <= 0)
                    profile.userEducation.UserID = profile.UserID;
                var result = await _usersClient.UpdateUserEducationalInformationAsync(profile.userEducation);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }
        /// <summary>
        /// Same flow again, for the userBankAccount section.
        /// </summary>
        public static async Task<bool> UpdateBankInfo(UserFullInfoParentAndBank profile)
        {
            try
            {
                if (profile.userBankAccount.UserID <= 0)
                    profile.userBankAccount.UserID = profile.UserID;
                var result = await _usersClient.UpdateUserBankInfoAsync(profile.userBankAccount);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }
        /// <summary>
        /// Requests confirmation of the address currently in UserContact.Email. On success it
        /// returns the result of Decrypt on the string form of MoreDetails, otherwise an empty
        /// string, so callers should test for empty.
        /// </summary>
        public static async Task<string> SendEmailConfirmation(UserFullInfoParentAndBank profile)
        {
            try
            {
                var result = await _usersClient.RequestConfirmEmailAddressWithoutCodeAsync(profile.UserID, profile.UserContact.Email);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return result.MoreDetails.ToString().Decrypt();
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return "";
        }
        public static async Task<string> SendMobileConfirmation(UserFullInfoParentAndBank profile, string countryCode)
        {
            try
            {
                // Arguments go as ID, country code, mobile; the update call in UpdateUserMobile
                // takes mobile before country code.
                var result = await _usersClient.RequestConfirmMobileNumberWithoutCodeAsync(profile.UserID, countryCode, profile.UserContact.Mobile);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return result.MoreDetails.ToString().Decrypt();
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return "";
        }
        /// <summary>
        /// Writes UserContact.Email as the user's address; nothing here checks that
        /// SendEmailConfirmation ran first.
        /// </summary>
        public static async Task<bool> UpdateUserEmail(UserFullInfoParentAndBank profile)
        {
            try
            {
                var result = await _usersClient.UpdateEmailAddressAsync(profile.UserID, profile.UserContact.Email);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }
        public static async Task<bool> UpdateUserMobile(UserFullInfoParentAndBank profile, string countryCode)
        {
            try
            {
                // Note the order mobile, then countryCode, unlike the confirmation request.
                var result = await _usersClient.UpdateMobileWithSepratedCodeAsync(profile.UserID, profile.UserContact.Mobile, countryCode);
                if (result.ResultCode == Models.GenericAPIResultEnum.Succeeded.ResultCode)
                    return true;
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(result.ResultMessage, null, "Error".Translate());
                    App.LogEvent(LoginEventsNames.ConfirmationPageEditError, result.ResultMessage);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);
                await UserDialogs.Instance.NewAlertAsync("حدث خطأ أثناء تنفيذ العملية المطلوبة .... نرجو إعادة المحاولة لاحقاً", null, "Error".Translate());
            }
            return false;
        }
    }
}
