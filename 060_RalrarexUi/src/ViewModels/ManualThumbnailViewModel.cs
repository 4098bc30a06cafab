/*
 * Backs one manual's thumbnail tile: its title and an image fetched from the manual service on
 * each read, plus a command that starts the manual's Url through a process runner. If the Url is
 * missing, or starting it throws, the failure is logged and the user sees an error notification.
 */
using System;
using System.Windows.Input;
using System.Windows.Media;
using Ralrarex.Common.Communication.Commands;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.Services.ManualService;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.Utils;

namespace Ralrarex.Ui.ViewModels
{
    public class ManualThumbnailViewModel : GroupContentViewModelBase
    {
        private static readonly ILogger Logger = Common.Logging.Logger<ManualThumbnailViewModel>.Create();
        private readonly ICoreServices _coreServices;
        private readonly ManualItem _manual;
        private readonly IManualService _manualService;
        private readonly IProcessRunner _processRunner;

        public ManualThumbnailViewModel(ICoreServices coreServices, IManualService manualService, ManualItem manual)
        {
            _coreServices = coreServices;
            _manualService = manualService;
            _manual = manual;
            // The runner is created here rather than injected.
            _processRunner = new ProcessRunner();
            OpenDocumentCommand = new DelegateCommand(OpenDocument);
        }

        public ICommand OpenDocumentCommand { get; }

        public string Title => _manual.Title;

        public ImageSource ThumbnailImage
        {
            // Not cached: each binding read calls the service again.
            get { return _manualService.GetThumbnailImage(_manual); }
        }

        private void OpenDocument()
        {
            var filePath = string.Empty;
            try
            {
                if (!string.IsNullOrEmpty(_manual.Url))
                {
                    filePath = _manual.Url;
                    _processRunner.RunProcess(_manual.Url, null);
                }
                else
                {
                    // Thrown inside the try, so a missing Url takes the same path as a failed
                    // start: the catch below logs it and shows the error notification.
                    throw new Exception("Can not open document because no url or document defined");
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex, $"Unable to open {filePath}");
                _coreServices.NotificationService.NotifyError("Unable to open selected document", "Please visit https://www.manuals.example to get the latest documents.", null, null);
            }
        }
    }
}
