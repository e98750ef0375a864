using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Acr.UserDialogs;
using RenbeBex.MarkupExtension;
using RenbeBex.Services;
using RenbeBex.Services.General;
using Rg.Plugins.Popup.Extensions;
using Xamarin.Forms;

namespace RenbeBex.UserControls
{
    /// <summary>
    /// Picks a file of FileType, uploads it to the document library (SiteCollection,
    /// DocumentLibrary, WebUrl) and keeps the address the upload gives in UploadedImageUrl. Once a
    /// file is there, a tap offers to view or remove it.
    /// </summary>
    public class FilePicker : SelectionControl
    {
        /// <summary>Largest file accepted when FileSize is not given: 5 MB.</summary>
        public const long DefaultMaxFileSize = 5000000;

        public static readonly BindableProperty UploadedImageUrlProperty =
            BindableProperty.Create(nameof(UploadedImageUrl), typeof(string), typeof(FilePicker), null, BindingMode.TwoWay,
                propertyChanged: (b, o, n) => ((FilePicker)b).UploadedImageUrlChanged());

        public static readonly BindableProperty SiteCollectionProperty =
            BindableProperty.Create(nameof(SiteCollection), typeof(string), typeof(FilePicker));

        public static readonly BindableProperty DocumentLibraryProperty =
            BindableProperty.Create(nameof(DocumentLibrary), typeof(string), typeof(FilePicker));

        public static readonly BindableProperty WebUrlProperty =
            BindableProperty.Create(nameof(WebUrl), typeof(string), typeof(FilePicker));

        public static readonly BindableProperty FileTypeProperty =
            BindableProperty.Create(nameof(FileType), typeof(FileType), typeof(FilePicker), FileType.All);

        /// <summary>
        /// The default is 5 000 000 bytes, the same limit ValidateSelectedFileDefault uses.
        /// </summary>
        public static readonly BindableProperty FileSizeProperty =
            BindableProperty.Create(nameof(FileSize), typeof(long), typeof(FilePicker), DefaultMaxFileSize);

        public static readonly BindableProperty FileSelectedProperty =
            BindableProperty.Create(nameof(FileSelected), typeof(ICommand), typeof(FilePicker));

        public FilePicker()
        {
            SelectedValueHintText = TranslateExtension.Translate("Choose File");
        }

        public override event Action SelectedItemChanged;

        /// <summary>
        /// A file counts as selected only by the stored address, not by what the label shows.
        /// </summary>
        public override bool IsItemSelected => !string.IsNullOrEmpty(UploadedImageUrl);

        public string UploadedImageUrl
        {
            get => (string)GetValue(UploadedImageUrlProperty);
            set => SetValue(UploadedImageUrlProperty, value);
        }

        public string SiteCollection
        {
            get => (string)GetValue(SiteCollectionProperty);
            set => SetValue(SiteCollectionProperty, value);
        }

        public string DocumentLibrary
        {
            get => (string)GetValue(DocumentLibraryProperty);
            set => SetValue(DocumentLibraryProperty, value);
        }

        public string WebUrl
        {
            get => (string)GetValue(WebUrlProperty);
            set => SetValue(WebUrlProperty, value);
        }

        public FileType FileType
        {
            get => (FileType)GetValue(FileTypeProperty);
            set => SetValue(FileTypeProperty, value);
        }

        /// <summary>Largest file accepted, in bytes.</summary>
        public long FileSize
        {
            get => (long)GetValue(FileSizeProperty);
            set => SetValue(FileSizeProperty, value);
        }

        /// <summary>Runs with the control's BindingContext after a file is uploaded.</summary>
        public ICommand FileSelected
        {
            get => (ICommand)GetValue(FileSelectedProperty);
            set => SetValue(FileSelectedProperty, value);
        }

        /// <summary>A file was picked and is within the default size; otherwise says why not.</summary>
        public static Task<bool> ValidateSelectedFileDefault(CustomFileData file) => ValidateSelectedFile(file, DefaultMaxFileSize);

        private static async Task<bool> ValidateSelectedFile(CustomFileData file, long maxSize)
        {
            // With no file, this returns false without showing any message.
            if (file == null) return false;
            // A file exactly at the limit is accepted.
            if (file.Length <= maxSize) return true;
            // The limit is shown in decimal megabytes: 5 000 000 shows as 5 and 2 500 000 as 2.5.
            await UserDialogs.Instance.NewAlertAsync(string.Format(TranslateExtension.Translate("The file size should not exceed {0} MB"), maxSize / 1000000d),
                TranslateExtension.Translate("Error"), TranslateExtension.Translate("OK"));
            return false;
        }

        protected override async void OpenSelectionPopup()
        {
            // When a file is already attached, a tap opens the view-or-remove popup instead of
            // picking a new one.
            if (IsItemSelected)
            {
                await SharedStatuses.NavigationService.PushPopupAsync(new FilePickerPopup(this));
                return;
            }

            var service = new UploadDocumentService();
            var file = await service.PickFile(FileType);
            if (!await ValidateSelectedFile(file, FileSize)) return;
            // The file is disposed after the upload, also when the upload fails or throws.
            using (file)
            {
                await LoadingPopup.Show(TranslateExtension.Translate("Uploading file..."));
                try
                {
                    var (uploaded, url) = await service.UploadFileAndGetUrl(file.FileName, file.DataArray, SiteCollection, DocumentLibrary, WebUrl);
                    // A failed upload leaves the address and label unchanged. The finally block
                    // still hides the loading popup, and FileSelected does not run.
                    if (!uploaded) return;
                    // Setting the address writes "File attached" through UploadedImageUrlChanged;
                    // the next line then replaces that with the file name, so this order matters.
                    UploadedImageUrl = url;
                    SelectedValueLabel.Text = file.FileName;
                }
                finally
                {
                    await LoadingPopup.Hide();
                }
            }
            // This runs only after a successful upload, and it is passed the BindingContext, not
            // the address.
            if (FileSelected?.CanExecute(BindingContext) == true) FileSelected.Execute(BindingContext);
        }

        private void UploadedImageUrlChanged()
        {
            // Clearing the address from outside restores the hint text and the grey colour.
            SelectedValueLabel.Text = IsItemSelected ? TranslateExtension.Translate("File attached") : SelectedValueHintText;
            SelectedValueLabel.TextColor = IsItemSelected ? Color.Black : Color.LightGray;
            SelectedItemChanged?.Invoke();
        }
    }
}
