/*
 * Popup page that acts on the FilePicker it is given: its title shows the picker's change-value
 * text, one command clears the picker's uploaded image URL and closes the popup, and another opens
 * that image under a fixed host prefix.
 */
using RenbeBex.Common;
using RenbeBex.Helpers;
using RenbeBex.Services;
using Rg.Plugins.Popup.Extensions;
using Rg.Plugins.Popup.Pages;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace RenbeBex.UserControls
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class FilePickerPopup : PopupPage
    {
        private readonly FilePicker _filePicker;

        public FilePickerPopup(FilePicker filePicker)
        {
            _filePicker = filePicker;

            InitializeComponent();

            TitleLabel.Text = filePicker.ChangeValueText;
        }

        /// <summary>
        /// The URL is cleared before the popup is popped. Each read of this property builds a new
        /// command.
        /// </summary>
        public IAsyncCommand RemoveCommand => new AsyncCommand(async () =>
        {
            _filePicker.UploadedImageUrl = null;

            await SharedStatuses.NavigationService.PopPopupAsync();
        });

        public IAsyncCommand ViewCommand => new AsyncCommand(async () =>
        {
            // The uploaded URL is appended as a path; if it is null, the concatenation yields only
            // the prefix.
            await LinkLauncher.OpenAsync("https://files.example" + _filePicker.UploadedImageUrl, string.Empty);
        });
    }
}
