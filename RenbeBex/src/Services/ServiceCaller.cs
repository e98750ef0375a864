/*
 * Wraps an asynchronous remote call so that failures become user dialogs instead of exceptions.
 * Both methods follow the same path: they check connectivity, optionally show a loading popup, and
 * await the delegate. On an error they report it to App Center Crashes, hide the popup, and then
 * either offer a retry or show an alert. A failure that is not retried ends in default(T), and an
 * accepted retry re-enters CallServiceFunction recursively.
 */
using Flurl.Http;
using RenbeBex.MarkupExtension;
using RenbeBex.UserControls;

using System;
using System.Threading.Tasks;

using Acr.UserDialogs;
using Xamarin.Essentials;
using Microsoft.AppCenter.Crashes;

namespace RenbeBex.Services
{
    public class ServiceCaller
    {
        /// <summary>
        /// Each accepted retry nests another call, so the call depth grows with the number of times
        /// the user taps Try.
        /// </summary>
        public static async Task<T> CallServiceFunction<T>(Func<Task<T>> apiCall, bool isShowLoading = true, string loadingMessage = null, string serviceUnavailableMsg = null, bool askForRetry = true)
        {
            try
            {
                loadingMessage = string.Empty;

                // Constrained internet counts as offline here, so apiCall is never invoked and no
                // popup appears. The result is default(T): null for a reference type, 0 for an
                // int.
                if (Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet)
                {
                    await UserDialogs.Instance.NewAlertAsync("Please, Check Internet Connection!!".Translate(), "Error".Translate(), "OK".Translate());
                    return default(T);
                }

                // The default applies only to null; any text the caller passes is shown unchanged
                // in the error dialogs below.
                if (serviceUnavailableMsg == null)
                {
                    serviceUnavailableMsg = "Service Unavailable, Please try again later".Translate();
                }

                if (isShowLoading)
                {
                    await LoadingPopup.Show(loadingMessage);
                }

                // If apiCall throws, the popup is left for the catch and finally blocks to hide.
                var result = await apiCall();

                if (isShowLoading)
                {
                    await LoadingPopup.Hide();
                }

                return result;
            }
            catch (FlurlHttpTimeoutException flurlTimeoutEx)
            {
                // Flurl's timeout exception derives from FlurlHttpException, so this handler must
                // come before the general one below or timeouts would be routed there.
                Crashes.TrackError(flurlTimeoutEx);

                if (isShowLoading)
                {
                    await LoadingPopup.Hide();
                }

                // Overwriting the caller's message means a timeout always shows this fixed text,
                // whatever serviceUnavailableMsg held.
                serviceUnavailableMsg = "الرجاء التأكد من الاتصال بشبكة الانترنت و اعادة المحاولة";

                if (askForRetry)
                {
                    bool isDoTry = await UserDialogs.Instance.ConfirmAsync(serviceUnavailableMsg, "خطأ في الإتصال", "Try".Translate(), "Close".Translate());

                    // The retry passes only the first three arguments. It therefore runs with
                    // askForRetry true and the default unavailable message.
                    return isDoTry ? await ServiceCaller.CallServiceFunction<T>(apiCall, isShowLoading, loadingMessage) : default(T);
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(serviceUnavailableMsg, "There was a problem accessing the service and getting a correct result.".Translate(), "OK".Translate());

                    return default(T);
                }
            }
            catch (FlurlHttpException flurlEx)
            {
                Crashes.TrackError(flurlEx);

                if (isShowLoading)
                {
                    await LoadingPopup.Hide();
                }

                if (askForRetry)
                {
                    bool isDoTry = await UserDialogs.Instance.ConfirmAsync(serviceUnavailableMsg, "Error".Translate(), "Try".Translate(), "Close".Translate());

                    return isDoTry ? await ServiceCaller.CallServiceFunction<T>(apiCall, isShowLoading, loadingMessage) : default(T);
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(serviceUnavailableMsg, "There was a problem accessing the service and getting a correct result.".Translate(), "OK".Translate());

                    return default(T);
                }
            }
            catch (Exception ex)
            {
                // Any exception that is not a Flurl HTTP exception gets an alert with no retry.
                // Here the popup is hidden only by the finally block.
                Crashes.TrackError(ex);

                await UserDialogs.Instance.NewAlertAsync("There was a problem accessing the service and getting a correct result.".Translate(), "خطأ في الإتصال", "OK".Translate());

                return default(T);
            }
            finally
            {
                // This runs after every path, including after a nested retry returns, so Hide can
                // be called more than once for one call.
                if (isShowLoading)
                {
                    await LoadingPopup.Hide();
                }
            }
        }

        /// <summary>
        /// The flow matches CallServiceFunction except that there is no separate timeout branch.
        /// Timeouts land in the FlurlHttpException handler and show serviceUnavailableMsg.
        /// </summary>
        public static async Task<T> CallWithLoading<T>(Func<Task<T>> apiCall, bool isShowLoading = true, string loadingMessage = null, string serviceUnavailableMsg = null, bool askForRetry = true)
        {
            try
            {
                if (Connectivity.NetworkAccess == NetworkAccess.None || Connectivity.NetworkAccess == NetworkAccess.ConstrainedInternet)
                {
                    await UserDialogs.Instance.NewAlertAsync("Please, Check Internet Connection!!".Translate(), "Error".Translate(), "OK".Translate());

                    return default(T);
                }

                if (serviceUnavailableMsg == null)
                {
                    serviceUnavailableMsg = "Service Unavailable, Please try again later".Translate();
                }

                if (isShowLoading)
                {
                    await LoadingPopup.Show(loadingMessage);
                }

                var result = await apiCall();

                await LoadingPopup.Hide();

                return result;
            }
            catch (FlurlHttpException flurlEx)
            {
                Crashes.TrackError(flurlEx);

                if (isShowLoading)
                {
                    await LoadingPopup.Hide();
                }

                if (askForRetry)
                {
                    bool isDoTry = await UserDialogs.Instance.ConfirmAsync(serviceUnavailableMsg, "Error".Translate(), "Try".Translate(), "Close".Translate());

                    // The retry goes to CallServiceFunction rather than this method, so a second
                    // failure gets that method's timeout handling and messages.
                    return isDoTry ? await ServiceCaller.CallServiceFunction<T>(apiCall, isShowLoading, loadingMessage) : default(T);
                }
                else
                {
                    await UserDialogs.Instance.NewAlertAsync(serviceUnavailableMsg, "There was a problem accessing the service and getting a correct result.".Translate(), "OK".Translate());

                    return default(T);
                }
            }
            catch (Exception ex)
            {
                Crashes.TrackError(ex);

                // The raw exception message becomes the body of the alert.
                await UserDialogs.Instance.NewAlertAsync(ex.Message, "Error".Translate(), "Error".Translate());

                return default(T);
            }
            finally
            {
                if (isShowLoading)
                {
                    await LoadingPopup.Hide();
                }
            }
        }
    }
}
