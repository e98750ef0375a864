/*
 * Holds the state behind a verification-code confirmation screen: the typed account service, the
 * login type, the entered code and two bindable commands. Each property setter raises a change
 * notification, so views bound to them refresh.
 */
using RenbeBex.Helpers;
using RenbeBex.Interfaces;
using RenbeBex.Services;
using RenbeBex.Validators;
using RenbeBex.Views.Account;
using RenbeBex.Views.Registration;
using Microsoft.AppCenter.Crashes;
using PubSub;
using Rg.Plugins.Popup.Services;
using System.Runtime.CompilerServices;
using Xamarin.Forms;

namespace RenbeBex.ViewModels.Account
{
    public class ConfirmDataVm : BaseVm
    {
        #region Fields
        private ConfirmationValidator confirmationValidator = new ConfirmationValidator();
        #endregion


        #region Properties 
        /// <summary>
        /// Hides the base Service with an account-typed version. The getter casts the stored base
        /// value, so a non-null base service of another type throws InvalidCastException when read.
        /// </summary>
        public new IAccountService Service
        {
            get
            {
                return (IAccountService)base.Service;
            }
            set
            {
                base.Service = value;
                OnPropertyChanged();
            }
        }

        /// <summary>
        /// Starts at the enum's default value until it is assigned.
        /// </summary>
        private Enums.IDLoginType _idLoginType;

        public Enums.IDLoginType IDLoginType
        {
            get { return _idLoginType; }
            set { _idLoginType = value; OnPropertyChanged(); }
        }

        private string _verificationCode;
        public string VerificationCode
        {
            get { return _verificationCode; }
            set { _verificationCode = value; OnPropertyChanged(); }
        }

        #endregion

        #region Commands
        public Command ConfirmCommand { get; set; }
        public Command ResendCodeCommand { get; set; }
        #endregion
    }
}
