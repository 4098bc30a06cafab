/*
 * Keeps the list of indicator choices for a tile's content source and the current choice, with
 * each indicator created lazily only when its value is first read. Init rebuilds the list from the
 * factory's creators for a source and can swap in an existing indicator instance so it survives
 * the rebuild. It then selects that instance or the first item. Changing the selection carries
 * settings across: the outgoing indicator's shared settings go into a dictionary and are applied
 * to the incoming one. Indicators that declare a shared configuration type reuse the first
 * configuration registered for that type. Both dictionaries are cleared whenever the list is
 * rebuilt.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.OverTimeChart;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Visuals.Dialogs;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;
using Nito.AsyncEx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
	public class IndicatorSelectionViewModel : PropertyChangedBase, IIndicatorSelectionViewModel
	{
		/// <summary>
		/// Keyed by SharedConfigurationType: the first selected indicator of a given type registers
		/// its own Configuration, and later ones of that type receive that same instance.
		/// </summary>
		private readonly Dictionary<Type, IIndicatorConfigurationViewModel> _sharedConfigurations = new Dictionary<Type, IIndicatorConfigurationViewModel>();
		/// <summary>
		/// Gathers setting values by key from each indicator as it is deselected; a later value
		/// under the same key overwrites the earlier one.
		/// </summary>
		private readonly Dictionary<string, object> _sharedSettings = new Dictionary<string, object>();
		private readonly IDashboardActions _dashboardActions;
		private readonly TileConfigurationData _data;
		private readonly IIndicatorViewModelFactory _indicatorFactory;
		private readonly IWindowManager _windowManager;
		/// <summary>
		/// Null until Init selects something; reading its Value creates the indicator if it has not
		/// been created yet.
		/// </summary>
		private Lazy<IIndicatorViewModel> _selectedIndicatorItem;

		public IndicatorSelectionViewModel(IIndicatorViewModelFactory indicatorFactory, TileConfigurationData data, 
			IDashboardActions dashboardActions, IWindowManager windowManager)
		{
			_indicatorFactory = indicatorFactory ?? throw new ArgumentNullException(nameof(indicatorFactory));
			_data = data ?? throw new ArgumentNullException(nameof(data));
			_dashboardActions = dashboardActions ?? throw new ArgumentNullException(nameof(dashboardActions));
			_windowManager = windowManager ?? throw new ArgumentNullException(nameof(windowManager));
			IndicatorItems = new ObservableCollection<KeyValuePair<string, Lazy<IIndicatorViewModel>>>();
		}

		public ICollection<KeyValuePair<string, Lazy<IIndicatorViewModel>>> IndicatorItems { get; }

		public Lazy<IIndicatorViewModel> SelectedIndicatorItem
		{
			get => _selectedIndicatorItem;
			set
			{
				// A live chart needs the tile to grow to ExtraLarge. If that is not possible, the
				// value is rejected and the old item kept, and the change notice lets a bound view
				// snap back to the old item.
				if (HasNoSpaceForLiveChartIndicator(value?.Value))
				{
					NotifyOfPropertyChange(nameof(SelectedIndicatorItem));
					return;
				}

				// Must run before Set replaces the field, because SelectedIndicator still reads
				// the outgoing item here; reading it also creates that item's indicator if it was
				// not yet created.
				StoreSharedConfigSettings(SelectedIndicator);

				// Set returns false for an unchanged value, so choosing the same item again
				// neither re-shares configuration nor raises SelectedIndicator.
				if (Set(ref _selectedIndicatorItem, value))
				{
					ShareConfigInstance(SelectedIndicator);
					UseSharedConfigSettings(SelectedIndicator);
					NotifyOfPropertyChange(nameof(SelectedIndicator));
				}
			}
		}

		public IIndicatorViewModel SelectedIndicator => SelectedIndicatorItem?.Value;

		public string DisplayName => "Indicator";

		/// <summary>
		/// Leaves the selected indicator undisposed, and entries whose indicator was never created
		/// are not created just to be disposed.
		/// </summary>
		public void Dispose()
		{
			DisposeAllIndicatorInstancesExceptSelected();
		}

		/// <summary>
		/// Passing null clears everything. The preselected indicator is reused only if it was built
		/// for this same source object (reference equality) and its type's name matches one of the
		/// factory's entries. Its entry then replaces the factory entry of that name, so the
		/// existing instance is kept instead of a new one.
		/// </summary>
		public void Init(ITileContentSource source, IIndicatorViewModel preselectedIndicator = null)
		{
			string preselectedIndicatorName;
			if (source is null)
			{
				DisposePreviousIndicators();
				return;
			}

			var indicators = _indicatorFactory.GetCreatorsForSource(source).Select(GetIndicatorItem).ToList();
			bool isPreselectedIndicatorUsed = false;

			if (preselectedIndicator != null && ReferenceEquals(source, preselectedIndicator.TileContentSource))
			{
				preselectedIndicatorName = IndicatorTypes.GetIndicatorName(preselectedIndicator.GetType());
				if (preselectedIndicatorName != null && indicators.Any(kvp => kvp.Key == preselectedIndicatorName))
				{
					// Spares created items carrying the preselected name, since the old entry with
					// that name may hold the very instance being reused.
					DisposePreviousIndicators(preselectedIndicatorName);
					var preselectedIndicatorItem = GetIndicatorItem(preselectedIndicator);
					indicators.ReplaceFirst(kvp => kvp.Key == preselectedIndicatorName, preselectedIndicatorItem);
					SelectedIndicatorItem = preselectedIndicatorItem.Value;
					isPreselectedIndicatorUsed = true;
				}
			}

			if (!isPreselectedIndicatorUsed)
				DisposePreviousIndicators();

			IndicatorItems.AddValidRange(indicators);
			// Keeps a preselected item, otherwise takes the first. On an empty list FirstOrDefault
			// yields a default pair whose Value is null, so the selection stays null.
			SelectedIndicatorItem = SelectedIndicatorItem ?? IndicatorItems.FirstOrDefault().Value;
		}

		private void DisposePreviousIndicators(string exceptWithName = null)
		{
			// Going through the setter stores the outgoing settings, but the next two lines clear
			// them, so nothing carries over into the rebuilt list.
			SelectedIndicatorItem = null;
			_sharedConfigurations.Clear();
			_sharedSettings.Clear();
			GetInstantiatedIndicatorItems().Where(kvp => kvp.Key != exceptWithName).Apply(x => x.Value.Value.Dispose());
			IndicatorItems.Clear();
		}

		private void DisposeAllIndicatorInstancesExceptSelected()
		{
			foreach (var item in GetInstantiatedIndicatorItems().Select(x => x.Value))
			{
				// Compares the Lazy wrappers, not the indicators they hold.
				if (!ReferenceEquals(item, _selectedIndicatorItem))
					item.Value.Dispose();
			}
		}

		private IEnumerable<KeyValuePair<string, Lazy<IIndicatorViewModel>>> GetInstantiatedIndicatorItems()
		{
			return IndicatorItems.Where(x => x.Value.IsValueCreated);
		}

		private KeyValuePair<string, Lazy<IIndicatorViewModel>> GetIndicatorItem(KeyValuePair<Type, Func<IIndicatorViewModel>> kvp)
		{
			return new KeyValuePair<string, Lazy<IIndicatorViewModel>>(GetName(kvp.Key), new Lazy<IIndicatorViewModel>(kvp.Value));
		}

		private KeyValuePair<string, Lazy<IIndicatorViewModel>> GetIndicatorItem(IIndicatorViewModel indicatorViewModel)
		{
			return new KeyValuePair<string, Lazy<IIndicatorViewModel>>(GetName(indicatorViewModel), new Lazy<IIndicatorViewModel>(() => indicatorViewModel));
		}

		private string GetName(Type type)
		{
			return type.GetIndicatorName();
		}

		private string GetName(IIndicatorViewModel indicatorViewModel)
		{
			return GetName(indicatorViewModel.GetType());
		}

		private bool HasNoSpaceForLiveChartIndicator(IIndicatorViewModel indicator)
		{
			// Matches only the exact ChartIndicatorViewModel type, not subclasses. The dialog is
			// shown on the UI thread and AsyncContext.Run blocks that call until the dialog
			// finishes.
			if (indicator?.GetType() == typeof(ChartIndicatorViewModel)
				&& !_dashboardActions.CanResizeTile(_data.Row, _data.Column, TileSize.ExtraLarge))
			{
				Execute.OnUIThread(() =>
				{
					var messageDialogVm = new DialogViewModel("Attention", "There is not enough space for a live chart at this location!", DialogSize.Medium, DefaultButtons.None);
					AsyncContext.Run(() => _windowManager.ShowDialogAsync(messageDialogVm));
				});
				return true;
			}
			return false;
		}

		private void ShareConfigInstance(IIndicatorViewModel selectedIndicator)
		{
			// Indicators without ICanUseSharedConfiguration neither register nor receive a shared
			// configuration.
			if (!(selectedIndicator is ICanUseSharedConfiguration sharedConfigIndicator))
				return;

			if (_sharedConfigurations.ContainsKey(sharedConfigIndicator.SharedConfigurationType))
			{
				sharedConfigIndicator.UseSharedConfiguration(_sharedConfigurations[sharedConfigIndicator.SharedConfigurationType]);
			}
			else
			{
				_sharedConfigurations.Add(sharedConfigIndicator.SharedConfigurationType, selectedIndicator.Configuration);
			}
		}

		private void UseSharedConfigSettings(IIndicatorViewModel indicator)
		{
			indicator?.SharedSettings.UseValues(_sharedSettings);
		}

		private void StoreSharedConfigSettings(IIndicatorViewModel indicator)
		{
			// Writes through the indexer, so a key that already exists is overwritten rather than
			// throwing.
			indicator?.SharedSettings.GetValues().Apply(kvp => _sharedSettings[kvp.Key] = kvp.Value);
		}
	}
}
