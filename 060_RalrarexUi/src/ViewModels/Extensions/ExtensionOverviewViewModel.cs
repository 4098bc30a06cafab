/*
 * Lists the injected extensions as item view models for the extensions dialog and lets an
 * activated module extension switch the app to its module. The item list is built lazily on the
 * first read of ExtensionViewModels. An item gets a callback to RequestModuleChange only when its
 * extension is a module and is activated. Opening a module publishes a selection event on the UI
 * thread and then closes this screen.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;

using Ralrarex.Common.Communication.Events;
using Ralrarex.Common.Extensions;
using Ralrarex.Common.Logging;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.Extension;

using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels.Extensions {
	public sealed class ExtensionOverviewViewModel : Screen, IExtensionsDialog {
		private readonly IEventAggregator _eventAggregator;
		private readonly IEnumerable<IExtension> _extensions;
		private readonly ObservableCollection<ExtensionViewModel> _extensionViewModels = new ObservableCollection<ExtensionViewModel>();
		private readonly IExtensionService _extensionService;

		private bool _isInitialized;

		public ExtensionOverviewViewModel(IEnumerable<IExtension> extensions, IExtensionService extensionService, IEventAggregator eventAggregator) {
			_extensions = extensions;
			_extensionService = extensionService;
			_eventAggregator = eventAggregator;
			DisplayName = "Extensions";
		}

		public ObservableCollection<ExtensionViewModel> ExtensionViewModels {
			get {
				if (!_isInitialized) {
					InitializeExtensionViewModels();
				}
				return _extensionViewModels;
			}
		}

		public async Task RequestModuleChange(string moduleId) {				
			try {				
				await _eventAggregator.PublishOnUIThreadAsync(new SelectModuleEvent(moduleId));
				// Deactivating with close set to true closes the dialog after the module switch
				// was published; a failure in either step is only logged, never rethrown.
				await ((IDeactivate)this).DeactivateAsync(true, CancellationToken.None);
			} catch {
				Logger.Error("Failed to change module to extension module: " + moduleId);
			}			
		}

		private void InitializeExtensionViewModels() {
			// The flag is set before the loop, so the list is built at most once, even if building
			// throws partway.
			_isInitialized = true;

			foreach (IExtension extension in _extensions) {
				var isActivated = _extensionService.IsActivated(extension);

				Func < Task >moduleChangeFunc = null;
				if (extension is IModule module && isActivated) {
					moduleChangeFunc = () => RequestModuleChange(module.ModuleId);
				}

				Execute.OnUIThread(() => _extensionViewModels.Add(new ExtensionViewModel(extension, isActivated, moduleChangeFunc)));
			}
		}

		private static readonly ILogger Logger = Logger<ExtensionOverviewViewModel>.Create();
	}
}
