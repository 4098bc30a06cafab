/*
 * Builds the essential "Device Cockpit" module, with id "CONNECTIVITY" and sort index 4. It keeps
 * the services it is constructed with, and when OnInitializeItemSelector runs it passes all five
 * to a new ItemSelectorBuilder, which supplies the module's item selector. The icon is fetched
 * from the resource set keyed "ConnectivityPlugin", the same key under which
 * ConnectivityPlugin.GetResources registers its dictionary.
 */
using System;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.Pages;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Common.App;
using Ralrarex.Plugins.AddOns.Connectivity.ItemSelector;
using Ralrarex.Plugins.AddOns.Connectivity.Pages;

namespace Ralrarex.Plugins.AddOns.Connectivity
{
	public class ConnectivityModule : ModuleWithItemSelectorBase
	{
		public override string ModuleDisplayName { get; } = "Device Cockpit";

		public override string ModuleId { get; } = "CONNECTIVITY";

		public override int SortingIndex { get; } = 4;

		public override bool IsEssentialModule { get; } = true;

		readonly ICoreServices _coreServices;
		readonly IDeviceManager _deviceManager;
		readonly IConnectionHistoryService _historyStorageService;
		readonly IPageManager _pageManager;
		readonly IDeviceItemSelectorViewModelFactory _deviceItemSelectorViewModelFactory;

		/// <summary>
		/// A null device manager, history service or page manager throws ArgumentNullException.
		/// coreServices and the factory are stored as given, and coreServices is read at once to
		/// fetch the icon.
		/// </summary>
		public ConnectivityModule(ICoreServices coreServices, IDeviceManager deviceManager, IConnectionHistoryService historyStorageService, IPageManager pageManager, IDeviceItemSelectorViewModelFactory deviceItemSelectorViewModelFactory)
		{
			_coreServices = coreServices;
			_deviceManager = deviceManager ?? throw new ArgumentNullException(nameof(deviceManager));
			_historyStorageService = historyStorageService ?? throw new ArgumentNullException(nameof(historyStorageService));
			_pageManager = pageManager ?? throw new ArgumentNullException(nameof(pageManager));
			_deviceItemSelectorViewModelFactory = deviceItemSelectorViewModelFactory;
			ModuleIcon = _coreServices.ResourceManager.GetResource<Common.Resources.IconSource>("ConnectivityPlugin", "Icon_Connectivity");
		}

		public override void OnInitializeItemSelector()
		{
			// Each call replaces ItemSelectorBuilder with a new builder over the same stored
			// services.
			ItemSelectorBuilder = new ItemSelectorBuilder(_coreServices, _deviceManager, _historyStorageService, _pageManager, _deviceItemSelectorViewModelFactory);
		}
	}
}
