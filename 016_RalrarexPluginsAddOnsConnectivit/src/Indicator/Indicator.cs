/*
 * Defines the building blocks of dashboard indicators: a parameter bundle, base view models for
 * configurations and indicators, persisted data shapes, and reflection-based lookup of indicator
 * classes by value type. IndicatorManager creates indicators through a factory, and can resolve
 * the source by the id stored in persisted data. An indicator builds its configuration from the
 * same parameters and restores it from persisted data. On activation it subscribes to a sampled
 * signal from its source once the source is online, and pushes each sample into Content.
 * Deactivation and disposal tear down the subscription and the online watcher.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using Ralrarex.Common.EventHandling;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Persistance;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Utils;
using Ralrarex.Common.ViewModels;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.UserControls.ViewModels;
using Caliburn.Micro;
using DevExpress.Xpf.LayoutControl;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

/// <summary>
/// Bundles the services an indicator and its configuration view model need; Data carries persisted
/// state to restore, or null for a new indicator.
/// </summary>
public class IndicatorConstructionParameters
{
	public IResourceManager ResourceManager { get; }

	public IWindowManager WindowManager { get; }

	public INotificationService NotificationService { get; }

	public IHelpTipServiceAllocator HelpTipServiceAllocator { get; }

	public ISignalMetaDataFactory SignalMetaDataFactory { get; }

	public IChartDataStorage ChartDataStorage { get; }

	public Common.Interfaces.ILastUsedPathsService LastUsedPathsService { get; set; }

	public ITileContentSource TileContentSource { get; }

	public Common.Utils.IClipboard Clipboard { get; }

	public IndicatorPersistentData Data { get; }

	public IDashboardColors DashboardColors { get; set; }

	public IndicatorConstructionParameters(Common.Interfaces.ICoreServices coreServices, IChartDataStorage chartDataStorage, IHelpTipServiceAllocator helpTipServiceAllocator, ISignalMetaDataFactory signalMetaDataFactory, Common.Interfaces.ILastUsedPathsService lastUsedPathsService, IDashboardColors dashboardColors, Common.Utils.IClipboard clipboard, ITileContentSource tileContentSource, IndicatorPersistentData data = null)
	{
		// Window manager, resource manager and notification service come from the core services
		// object; the rest are stored as given.
		WindowManager = coreServices.WindowManager;
		ResourceManager = coreServices.ResourceManager;
		NotificationService = coreServices.NotificationService;
		ChartDataStorage = chartDataStorage;
		HelpTipServiceAllocator = helpTipServiceAllocator;
		SignalMetaDataFactory = signalMetaDataFactory;
		LastUsedPathsService = lastUsedPathsService;
		DashboardColors = dashboardColors;
		Clipboard = clipboard;
		TileContentSource = tileContentSource;
		Data = data;
	}
}
public class IndicatorConfigurationData : PersistentData
{
	public IndicatorConfigurationData()
	{
	}

	public IndicatorConfigurationData(Type viewModelType)
		: base(viewModelType)
	{
	}
}
/// <summary>
/// Base for one configuration section shown in a group; each section supplies its display name and
/// handles its own persistence.
/// </summary>
public abstract class IndicatorSubConfigurationItemBase : PropertyChangedBase, IPersistentObjectViewModel, IHavePersistentData
{
	public abstract string Name { get; }

	public abstract PersistentData GetPersistentData();

	public abstract void FillPersistentData(PersistentData data);

	public abstract void ReadPersistentData(PersistentData data);
}
public abstract class IndicatorConfigurationViewModel : PersistentObjectViewModel, IIndicatorConfigurationViewModel, IPersistentObjectViewModel, IHavePersistentData, INotifyPropertyChanged, ICanHaveCyclicUpdateConfiguration
{
	protected readonly IDashboardColors DashboardColors;

	protected readonly IHelpTipServiceAllocator HelpTipServiceAllocator;

	protected readonly ISignalMetaDataFactory SignalMetaDataFactory;

	/// <summary>
	/// Configuration sections, each wrapped in a group; derived classes fill this list.
	/// </summary>
	public ObservableCollection<GroupViewModel<IndicatorSubConfigurationItemBase>> Items { get; } = new ObservableCollection<GroupViewModel<IndicatorSubConfigurationItemBase>>();

	public ObservableCollection<NoteViewModel> Notes { get; } = new ObservableCollection<NoteViewModel>();

	/// <summary>
	/// Looks through the group contents for a section that is ICanHaveCyclicUpdateConfiguration and
	/// forwards its configuration; the result is null when no section qualifies.
	/// </summary>
	public ICyclicUpdateConfiguration CyclicUpdateConfiguration => Items.Select((GroupViewModel<IndicatorSubConfigurationItemBase> x) => x.Content).FirstOfType<ICanHaveCyclicUpdateConfiguration>()?.CyclicUpdateConfiguration;

	protected IndicatorConfigurationViewModel(IndicatorConstructionParameters parameters)
	{
		DashboardColors = parameters.DashboardColors;
		HelpTipServiceAllocator = parameters.HelpTipServiceAllocator;
		SignalMetaDataFactory = parameters.SignalMetaDataFactory;
	}

	protected override void FillPersistentData(PersistentData data)
	{
		// Stores the full runtime type name so the concrete configuration type can be identified
		// when loading.
		data.ViewModelType = GetType().FullName;
	}

	protected Indicators.Shared.ScaleConfigurationViewModel CreateScaleConfiguration(ITileContentSource source, Indicators.Shared.ScaleConfigurationData data, bool hasScaleAndUnit = false, bool hasXAxis = false)
	{
		// The scale configuration needs signal metadata built from an observable source, so any
		// other kind of source is rejected with ArgumentException.
		IObservableContentSource observableSource = source as IObservableContentSource ?? throw new ArgumentException($"Source has to implement {typeof(IObservableContentSource)}");
		Indicators.Shared.ScaleConfigurationViewModel scaleConfigurationViewModel = new Indicators.Shared.ScaleConfigurationViewModel(SignalMetaDataFactory.Create(observableSource), data, hasScaleAndUnit, hasXAxis);
		HelpTipServiceAllocator.AssignService(scaleConfigurationViewModel);
		return scaleConfigurationViewModel;
	}

	protected Indicators.Shared.RangeConfigurationViewModel CreateRangeConfiguration(Indicators.Shared.RangeConfigurationData data, double initialMin, double initialMax)
	{
		Indicators.Shared.RangeConfigurationViewModel rangeConfigurationViewModel = new Indicators.Shared.RangeConfigurationViewModel(DashboardColors, data);
		// Seeds the range with the given bounds after it is constructed from the stored data.
		rangeConfigurationViewModel.SetMinMax(initialMin, initialMax);
		return rangeConfigurationViewModel;
	}

	protected void AddMandatoryCyclicUpdateNoteIfNecessary(ITileContentSource source, IDashboardColors dashboardColors)
	{
		// The note is added only for sources that are both parameter sources and observable
		// sources.
		if (source is IParameterContentSource && source is IObservableContentSource)
		{
			Notes.Add(new NoteViewModel("Cyclic updating is mandatory for this indicator", new IconSource("GSync", dashboardColors.LorsavoBlueBrush, null).GetImageSource()));
		}
	}
}
public class IndicatorPersistentData : PersistentData
{
	public PersistentData Configuration;

	public string SourceId;
}
/// <summary>
/// Set of indicator classes that can display one value type, plus the class marked as that type's
/// default; Count is fixed at construction.
/// </summary>
public class IndicatorForValueTypeCollection : IReadOnlyCollection<Type>, IEnumerable<Type>, System.Collections.IEnumerable
{
	private readonly HashSet<Type> _indicatorTypes;

	public Type ValueType { get; }

	public Type DefaultIndicatorType { get; private set; }

	public int Count { get; }

	private IndicatorForValueTypeCollection(Type valueType, IEnumerable<Type> indicatorTypes)
	{
		ValueType = valueType;
		_indicatorTypes = new HashSet<Type>(indicatorTypes);
		Count = _indicatorTypes.Count;
	}

	public IEnumerator<Type> GetEnumerator()
	{
		return _indicatorTypes.GetEnumerator();
	}

	System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
	{
		return _indicatorTypes.GetEnumerator();
	}

	public static IndicatorForValueTypeCollection GetForValueType(IEnumerable<Type> indicatorTypes, Type valueType)
	{
		// Maps every candidate class to its first IndicatorAttribute whose Type equals valueType
		// and keeps only the matches; ToDictionary throws if indicatorTypes repeats a class.
		// Example: A has [Indicator(typeof(double), true)], B has [Indicator(typeof(double))] and
		// [Indicator(typeof(bool))], and C has only bool. For double this yields A and B, with A
		// as the default.
		KeyValuePair<Type, IndicatorAttribute>[] matchingIndicators = (from kvp in indicatorTypes.ToDictionary((Type x) => x, (Type x) => x.GetCustomAttributes<IndicatorAttribute>().FirstOrDefault((IndicatorAttribute a) => a.Type == valueType))
			where kvp.Value != null
			select kvp).ToArray();
		KeyValuePair<Type, IndicatorAttribute>[] defaultIndicators = (from kvp in matchingIndicators
			where kvp.Value.IsDefaultForValueType
			select kvp).ToArray();
		// At most one default per value type is allowed; when there is none, DefaultIndicatorType
		// stays null.
		if (defaultIndicators.Length > 1)
		{
			throw new Exception($"Multiple default indicators for value type {valueType}");
		}
		return new IndicatorForValueTypeCollection(valueType, from x in matchingIndicators
			select x.Key)
		{
			DefaultIndicatorType = (defaultIndicators.Any() ? defaultIndicators[0].Key : null)
		};
	}
}
/// <summary>
/// AllowMultiple lets one indicator class declare several value types, each with its own default
/// flag.
/// </summary>
[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class IndicatorAttribute : Attribute
{
	public Type Type { get; }

	public bool IsDefaultForValueType { get; }

	public IndicatorAttribute(Type type, bool isDefaultForValueType = false)
	{
		Type = type;
		IsDefaultForValueType = isDefaultForValueType;
	}
}
public class IndicatorManager : IIndicatorManager
{
	private readonly IIndicatorSelectionViewModelFactory _indicatorSelectionViewModelFactory;

	private readonly IIndicatorViewModelFactory _indicatorViewModelFactory;

	public IndicatorManager(IIndicatorViewModelFactory indicatorViewModelFactory, IIndicatorSelectionViewModelFactory indicatorSelectionViewModelFactory)
	{
		_indicatorViewModelFactory = indicatorViewModelFactory;
		_indicatorSelectionViewModelFactory = indicatorSelectionViewModelFactory;
	}

	public IIndicatorViewModel CreateIndicator(ITileContentSource source, IndicatorPersistentData data = null)
	{
		return _indicatorViewModelFactory.Create(source, data);
	}

	/// <summary>
	/// Restores an indicator from persisted data. Both arguments and a non-blank SourceId are
	/// required, and the id must resolve to a source in the collection; otherwise
	/// SourceNotFoundException is thrown.
	/// </summary>
	public IIndicatorViewModel CreateIndicator(IContentSourceCollection sourceCollection, IndicatorPersistentData data)
	{
		if (sourceCollection == null)
		{
			throw new ArgumentNullException("sourceCollection");
		}
		if (data == null)
		{
			throw new ArgumentNullException("data");
		}
		if (string.IsNullOrWhiteSpace(data.SourceId))
		{
			throw new ArgumentNullException("SourceId");
		}
		ITileContentSource sourceById = sourceCollection.GetSourceById(data.SourceId);
		if (sourceById == null)
		{
			throw new SourceNotFoundException(data.SourceId);
		}
		return _indicatorViewModelFactory.Create(sourceById, data);
	}

	public IIndicatorSelectionViewModel CreateIndicatorSelectionViewModel(Tiles.Configuration.TileConfigurationData data, IDashboardActions dashboardActions, IWindowManager windowManager)
	{
		return _indicatorSelectionViewModelFactory.Create(data, dashboardActions, windowManager);
	}
}
/// <summary>
/// Non-generic indicator base: holds the services and the source, tracks activation, persists
/// itself with its source id and configuration, and offers WhenOnline for work that waits for the
/// source to come online.
/// </summary>
public abstract class IndicatorViewModel : PersistentObjectViewModel, IIndicatorViewModel, INotifyPropertyChanged, IPersistentObjectViewModel, IHavePersistentData, IDisposable, Common.Interfaces.IActivatable
{
	protected readonly INotificationService NotificationService;

	protected readonly IResourceManager ResourceManager;

	protected readonly System.Windows.Media.SolidColorBrush ValueBrush;

	protected readonly SourceValueHandler ValueHandler;

	private readonly PropertyChangedDistributor _propertyChangedDistributor;

	private IIndicatorConfigurationViewModel _configuration;

	private bool _hasReducedSampleRate;

	private PropertyChangedDistributor _onlineStatePcd;

	private string _stringFormat;

	private TileSize _tileSize;

	public SharedSettings SharedSettings { get; } = new SharedSettings();

	public string StringFormat
	{
		get
		{
			return _stringFormat;
		}
		protected set
		{
			Set(ref _stringFormat, value, "StringFormat");
		}
	}

	public ITileContentSource TileContentSource { get; }

	public IIndicatorConfigurationViewModel Configuration
	{
		get
		{
			return _configuration;
		}
		protected set
		{
			Set(ref _configuration, value, "Configuration");
		}
	}

	public TileSize TileSize
	{
		get
		{
			return _tileSize;
		}
		set
		{
			Set(ref _tileSize, value, "TileSize");
		}
	}

	public bool HasReducedSamplingRate
	{
		get
		{
			return _hasReducedSampleRate;
		}
		protected set
		{
			Set(ref _hasReducedSampleRate, value, "HasReducedSamplingRate");
		}
	}

	public bool IsActive { get; protected set; }

	protected IndicatorViewModel(IndicatorConstructionParameters parameters)
	{
		if (parameters == null)
		{
			throw new ArgumentNullException("parameters");
		}
		ResourceManager = parameters.ResourceManager;
		NotificationService = parameters.NotificationService;
		TileContentSource = parameters.TileContentSource;
		// DashboardColors must be set in the parameters, since its indicator brush is read here.
		ValueBrush = parameters.DashboardColors.IndicatorBrush;
		// The default format shows no decimals until a derived class sets another one.
		StringFormat = GetNumericValueStringFormat(0);
		// Routes changes of the Configuration property to OnConfigurationChanged, which derived
		// classes override.
		_propertyChangedDistributor = new PropertyChangedDistributor(this);
		_propertyChangedDistributor.Add("Configuration", OnConfigurationChanged);
		ValueHandler = new SourceValueHandler(TileContentSource);
	}

	public virtual void Dispose()
	{
		_onlineStatePcd?.Dispose();
		_propertyChangedDistributor?.Dispose();
	}

	public virtual void Activate()
	{
		IsActive = true;
	}

	public virtual void Deactivate()
	{
		// Dropping the online watcher unregisters every WhenOnline callback; the next activation
		// registers fresh ones.
		_onlineStatePcd?.Dispose();
		_onlineStatePcd = null;
		IsActive = false;
	}

	protected virtual void OnConfigurationChanged()
	{
	}

	protected string GetNumericValueStringFormat(int decimals)
	{
		return CultureUtils.GetNumberFormat(decimals);
	}

	protected override PersistentData CreatePersistentData()
	{
		return new IndicatorPersistentData();
	}

	protected override void FillPersistentData(PersistentData data)
	{
		// Only IndicatorPersistentData is filled; other data objects are left unchanged. SourceId
		// is null when there is no source.
		if (data is IndicatorPersistentData indicatorPersistentData)
		{
			indicatorPersistentData.ViewModelType = GetType().FullName;
			indicatorPersistentData.SourceId = TileContentSource?.Id;
			indicatorPersistentData.Configuration = ((IHavePersistentData)Configuration).GetPersistentData();
		}
	}

	protected override void ReadPersistentData(PersistentData data)
	{
		// Expects the type produced by CreatePersistentData; any other data type makes this cast
		// throw.
		IndicatorPersistentData indicatorPersistentData = (IndicatorPersistentData)data;
		((IPersistentObjectViewModel)Configuration).ReadPersistentData(indicatorPersistentData.Configuration);
	}

	/// <summary>
	/// Runs the action now if the source is online, and again each time its IsOnline property
	/// changes while online. Each call adds another handler to the shared watcher, so Activate
	/// invokes it once per activation.
	/// </summary>
	protected void WhenOnline(Action action)
	{
		if (TileContentSource.IsOnline)
		{
			action();
		}
		if (_onlineStatePcd == null)
		{
			_onlineStatePcd = new PropertyChangedDistributor(TileContentSource);
		}
		_onlineStatePcd.Add("IsOnline", delegate
		{
			if (TileContentSource.IsOnline)
			{
				action();
			}
		});
	}
}
/// <summary>
/// Generic indicator that observes samples of TContent from its source and exposes the latest
/// value, with a strongly typed TConfiguration created from the construction parameters.
/// </summary>
public abstract class IndicatorViewModel<TContent, TConfiguration> : IndicatorViewModel, System.IObserver<Common.Signals.Sample<TContent>> where TConfiguration : IIndicatorConfigurationViewModel
{
	private TContent _content;

	private ISampledObservable<Common.Signals.Sample<TContent>> _signalObservable;

	private IDisposable _signalSubscription;

	public TContent Content
	{
		get
		{
			return _content;
		}
		protected set
		{
			try
			{
				// OnSourceValueChanged runs for every sample, with valueChanged false when the new
				// value equals the old one; a TaskCanceledException from either step is swallowed.
				bool valueChanged = Set(ref _content, value, "Content");
				OnSourceValueChanged(valueChanged);
			}
			catch (System.Threading.Tasks.TaskCanceledException)
			{
			}
		}
	}

	/// <summary>
	/// Hides the base property with the typed configuration; the getter's cast relies on
	/// base.Configuration holding a TConfiguration.
	/// </summary>
	public TConfiguration Configuration
	{
		get
		{
			return (TConfiguration)base.Configuration;
		}
		protected set
		{
			base.Configuration = value;
			NotifyOfPropertyChange("Configuration");
		}
	}

	protected virtual bool InitSourceObservationOnActivate => true;

	protected IndicatorViewModel(IndicatorConstructionParameters parameters)
		: base(parameters)
	{
		// TConfiguration needs a public constructor taking IndicatorConstructionParameters, or
		// Activator throws MissingMethodException; any stored configuration is then read into it.
		Configuration = (TConfiguration)Activator.CreateInstance(typeof(TConfiguration), parameters);
		if (parameters.Data?.Configuration != null)
		{
			Configuration.ReadPersistentData(parameters.Data.Configuration);
		}
	}

	void System.IObserver<Common.Signals.Sample<TContent>>.OnNext(Common.Signals.Sample<TContent> value)
	{
		Content = value.Value;
	}

	void System.IObserver<Common.Signals.Sample<TContent>>.OnError(Exception error)
	{
	}

	void System.IObserver<Common.Signals.Sample<TContent>>.OnCompleted()
	{
	}

	public override void Activate()
	{
		// The IsActive guard keeps repeated Activate calls from subscribing again.
		if (!IsActive)
		{
			base.Activate();
			if (InitSourceObservationOnActivate)
			{
				WhenOnline(InitSourceObservation);
			}
		}
	}

	public override void Deactivate()
	{
		if (IsActive)
		{
			DisposeSourceObservation();
			base.Deactivate();
		}
	}

	public override void Dispose()
	{
		// Base disposal drops the property and online watchers before the signal subscription and
		// a disposable configuration are released.
		base.Dispose();
		DisposeSourceObservation();
		(Configuration as IDisposable)?.Dispose();
	}

	private void InitSourceObservation()
	{
		if (TileContentSource is IObservableContentSource observableContentSource)
		{
			// Any earlier subscription is released first, because the online callback can run this
			// again after the source reconnects.
			DisposeSourceObservation();
			_signalObservable = observableContentSource.Sample<TContent>();
			ISampledObservable<Common.Signals.Sample<TContent>> signalObservable = _signalObservable;
			// Sampling slower than every 200 ms counts as reduced: an interval of 500 ms sets the
			// flag, and 100 ms clears it.
			HasReducedSamplingRate = (signalObservable != null && signalObservable.SamplingInterval.TotalMilliseconds > 200.0);
			_signalSubscription = _signalObservable?.Subscribe(this);
		}
	}

	private void DisposeSourceObservation()
	{
		_signalSubscription?.Dispose();
		(_signalObservable as IDisposable)?.Dispose();
	}

	protected abstract void OnSourceValueChanged(bool valueChanged);
}
