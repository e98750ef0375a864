/*
 * Names the keys used to look up app-wide variables, as in AfterConfirmationIbdaRegVm's
 * `AppSettings.GetAppVariableValue(AppVariableEnum.IbdaaStaticConditions, 0)`. Each value is its
 * own field name spelled as a string.
 */
using RenbeBex.Common;

namespace RenbeBex.Models
{
    public static class AppVariableEnum
    {
        /// <summary>
        /// These are plain static fields, not const or readonly, so any code can reassign a key at
        /// run time.
        /// </summary>
        public static string LandingPageHeaderHeight = "LandingPageHeaderHeight";
        public static string LandingPageHeaderStripHeight = "LandingPageHeaderStripHeight";
        public static string IbdaaStaticConditions = "IbdaaStaticConditions";
        public static string DeleteAccountVisable = "DeleteAccountVisable";
        public static string IOSStoreURL = "IOSStoreURL";



    }
}
