/*
 * Group panel beside the CANopen table that shows a device's EDS file info and exports the device
 * as a DCF file. UpdateCurrentItem stores the CANopen device that ExportDcf later uses, so
 * ExportDcf returns at once until a device has been stored. An export asks for a path, disables
 * the export command, builds and serializes the DCF on a worker thread, posts a notification with
 * a show-in-folder action on success, re-enables the command, and only then shows an error dialog
 * if the worker caught an exception.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Import.CanOpen;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.CanOpen;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.CanOpen
{
	public class EdsInfoViewModel : GroupContentViewModelBase
	{
		private static readonly ILogger Logger = Logger<EdsInfoViewModel>.Create();

		private readonly IDcfFactory _dcfFactory;
		private readonly IDcfParser _dcfParser;
		private readonly INotificationService _notificationService;
		private readonly IWindowManager _windowManager;
		private ICanOpenDevice _device;
		private IDescriptionFileInfo _edsInfo;
		/// <summary>
		/// Starts true so the export command is enabled; ExportDcf clears it for the duration of
		/// one export.
		/// </summary>
		private bool _canExportDcf = true;

		public EdsInfoViewModel(IDcfParser dcfParser, IDcfFactory dcfFactory, IWindowManager windowManager, INotificationService notificationService)
		{
			_dcfParser = dcfParser;
			_dcfFactory = dcfFactory;
			_windowManager = windowManager;
			_notificationService = notificationService;
		}

		public override string DisplayName => "EDS Info";

		public IDescriptionFileInfo EdsInfo
		{
			get => _edsInfo;
			set => Set(ref _edsInfo, value);
		}

		public bool CanExportDcf
		{
			get => _canExportDcf;
			set => Set(ref _canExportDcf, value);
		}

		public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
			=> doc is CanOpenTableViewModel;

		public override void UpdateCurrentItem(IItemModelContainer item)
		{
			base.UpdateCurrentItem(item);
			if (item.ItemModel is ICanOpenDevice canOpenDevice)
			{
				// A device without an EDS yields null here, so EdsInfo is cleared rather than kept
				// from a previous device.
				EdsInfo = canOpenDevice.Eds?.DescriptionFileInfo;
				_device = canOpenDevice;
			}

			Refresh();
		}

		public async Task ExportDcf()
		{
			if (_device == null)
			{
				return;
			}

			var fsDialog = new Visuals.Dialogs.FileSystemDialog();
			if (!fsDialog.OpenSelectOrCreateFile("*.dcf", "DCF file (*.dcf)|*.dcf", GetDefaultFileName(_device.Eds)))
			{
				return;
			}

			var filePath = fsDialog.Result;
			var fileName = Path.GetFileName(filePath);

			CanExportDcf = false;
			Exception exportError = null;
			await Task.Run(() =>
			{
				try
				{
					// The chosen file is removed before serializing, so a failure after this point
					// leaves no earlier file at that path.
					if (File.Exists(filePath))
					{
						File.Delete(filePath);
					}

					var dcf = _dcfFactory.Create(_device);
					dcf.DescriptionFileInfo.FileName = fileName;
					_dcfParser.Serialize(dcf, filePath);

					var action = new NotificationAction(
						() =>
						{
							SystemApps.OpenInWindowsExplorer(Path.GetDirectoryName(filePath), fileName);
						},
						"Show in folder");
					_notificationService.NotifyInfo("DCF saved", $"Click to show in folder\n\"{filePath}\"", new DisplayOptions(DisplayDuration.For30Seconds), action);
				}
				catch (Exception exception)
				{
					exportError = exception;
					Logger.Error(exception, "Error during DCF export.");
				}
			});
			// Restored whether or not the export failed, because the worker catches every
			// exception itself.
			CanExportDcf = true;
			if (exportError != null)
			{
				var errVm = new DialogViewModel("Error during DCF export", $"Could not export to \"{filePath}\":\n{exportError.Message}");
				await _windowManager.ShowDialogAsync(errVm);
			}
		}

		private string GetDefaultFileName(IDeviceDescription eds)
		{
			// Example: product number 26 formats as 0x001A, so the name is the date prefix,
			// product name and 0x001A joined by underscores; with no EDS only the date prefix is
			// used, and either result goes through CreateValidFileName.
			var dateTime = DateTime.Now.FormatAsFileNamePrefix();
			var filename = eds == null
				? dateTime
				: $"{dateTime}_{eds.DeviceInfo.ProductName}_0x{eds.DeviceInfo.ProductNumber:X4}";
			return PresentationEx.CreateValidFileName(filename);
		}
	}
}
