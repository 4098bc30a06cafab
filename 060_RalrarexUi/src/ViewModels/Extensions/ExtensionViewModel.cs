/*
 * Presents one extension in the extensions list: its description texts, an image, whether it is
 * activated, and whether it can be registered or opened as a module. Everything but the image is
 * fixed in the constructor. Registration is offered only when the extension is not activated and
 * has a registration strategy. Opening works only when a module-change callback was passed.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Media.Imaging;

using Ralrarex.Common.Extensions;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels.Extensions {
	public class ExtensionViewModel : PropertyChangedBase {
		private const string DefaultImage = "pack://application:,,,/Ralrarex.Resources;component/Images/Extensions/default.png";
		private readonly IExtension _extension;
		private readonly Func<Task> _requestModuleChange;
		private BitmapImage _imageSource;

		public ExtensionViewModel(IExtension extension, bool isActivated, Func<Task> requestModuleChange) {
			_extension = extension ?? throw new ArgumentNullException(nameof(extension));
			_requestModuleChange = requestModuleChange;
			// An extension without a registration strategy shows "Not available"; every other one
			// shows an empty info text.
			InfoText = extension.RegistrationStrategy == null ? "Not available" : string.Empty;

			ExtensionActivated = isActivated;

			SetExtensionImage();
			InitializeRegistration(isActivated);
		}

		public bool ExtensionActivated { get; }

		public bool ModuleCanBeOpened => _requestModuleChange != null;

		public string InfoText { get; }

		public string Name => _extension.ExtensionDescription.Name;

		public string Description => _extension.ExtensionDescription.Description;

		public string Cost => _extension.ExtensionDescription.Cost;

		public bool CanRegister { get; private set; }

		public string RegisterLabel { get; private set; }
		
		public BitmapImage ImageSource {
			get => _imageSource;
			set => Set(ref _imageSource, value);
		}

		public void Register() {
			_extension.RegistrationStrategy?.Register();
		}

		public async Task OpenModule() {
			if (_requestModuleChange != null) {
				await _requestModuleChange();
			}
		}

		private void InitializeRegistration(bool isActivated) {
			if (isActivated || _extension.RegistrationStrategy == null) {
				return;
			}

			CanRegister = true;
			RegisterLabel = _extension.RegistrationStrategy.DisplayName;
		}

		private void SetExtensionImage() {
			// A null or empty image path falls back to the packaged default image; any other path
			// must be an absolute URI, or the Uri constructor throws.
			var extensionImagePath = string.IsNullOrEmpty(_extension.ExtensionDescription.ImagePath) ? DefaultImage
				: _extension.ExtensionDescription.ImagePath;
			ImageSource = new BitmapImage(new Uri(extensionImagePath));
		}
	}
}
