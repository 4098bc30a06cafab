/*
 * Builds indicator view models for a tile content source by choosing an indicator type and passing
 * a bundle of shared services to the typed factory registered for that type. The typed factories
 * arrive through the constructor and are keyed by the indicator type each one reports. The list of
 * types that suit a source is derived from those keys for the source's value type and cached per
 * value type. Create with an explicit type falls back to the first suitable type, and Create
 * without a type reads it from persisted data, warning and using the default when it is unknown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources;
using Ralrarex.Visuals.ChartArea.PersistentStorage;
using Ralrarex.Visuals.HelpTip.Service;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator
{
    public class IndicatorViewModelFactory : IIndicatorViewModelFactory
    {
        private readonly Ralrarex.Visuals.ChartArea.PersistentStorage.IChartDataStorage _chartDataStorage;
        private readonly Ralrarex.Common.Utils.IClipboard _clipboard;
        private readonly Ralrarex.Common.Interfaces.ICoreServices _coreServices;
        private readonly Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources.IDashboardColors _dashboardColors;
        private readonly Ralrarex.Visuals.HelpTip.Service.IHelpTipServiceAllocator _helpTipServiceAllocator;
        private readonly Ralrarex.Common.Interfaces.ILastUsedPathsService _lastUsedPathsService;
        /// <summary>
        /// Keyed by each factory's IndicatorType and fixed after construction, so the indicator
        /// types known here are exactly those of the injected factories.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<System.Type, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.ITypedIndicatorFactory> _registeredTypedFactories;
        private readonly Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData.ISignalMetaDataFactory _signalMetaDataFactory;
        /// <summary>
        /// Lazily filled cache of suitable indicator types per value type, built from the
        /// registered keys; entries are never removed or rebuilt.
        /// </summary>
        private readonly System.Collections.Generic.Dictionary<System.Type, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorForValueTypeCollection> _indicatorsByValueType =
            new System.Collections.Generic.Dictionary<System.Type, Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorForValueTypeCollection>();
        public IndicatorViewModelFactory(
            Ralrarex.Common.Interfaces.ICoreServices coreServices,
            Ralrarex.Visuals.ChartArea.PersistentStorage.IChartDataStorage chartDataStorage,
            Ralrarex.Visuals.HelpTip.Service.IHelpTipServiceAllocator helpTipServiceAllocator,
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicators.Shared.SignalMetaData.ISignalMetaDataFactory signalMetaDataFactory,
            Ralrarex.Common.Interfaces.ILastUsedPathsService lastUsedPathsService,
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Resources.IDashboardColors dashboardColors,
            Ralrarex.Common.Utils.IClipboard clipboard,
            System.Collections.Generic.IEnumerable<Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.ITypedIndicatorFactory> typedFactories)
        {
            _coreServices = coreServices;
            _chartDataStorage = chartDataStorage;
            _helpTipServiceAllocator = helpTipServiceAllocator;
            _signalMetaDataFactory = signalMetaDataFactory;
            _lastUsedPathsService = lastUsedPathsService;
            _dashboardColors = dashboardColors;
            _clipboard = clipboard;
            // Only typedFactories is checked; the other services are stored as passed in.
            if (typedFactories == null)
            {
                throw new System.ArgumentNullException("typedFactories");
            }

            // ToDictionary throws ArgumentException when two factories report the same
            // IndicatorType, so each indicator type can have only one factory.
            this._registeredTypedFactories = typedFactories.ToDictionary(
                x => x.IndicatorType,
                x => x);
        }

        public Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel Create(
            System.Type type,
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource source,
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorPersistentData data = null)
        {
            // A fresh parameter bundle is built on every call; data may be null for a new
            // indicator.
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorConstructionParameters constructionParameters = new Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorConstructionParameters(_coreServices, _chartDataStorage, _helpTipServiceAllocator, _signalMetaDataFactory, _lastUsedPathsService, _dashboardColors, _clipboard, source, data);
            System.Collections.Generic.ICollection<System.Type> orderedTypes = ResolveViableIndicatorTypes(source);
            // A requested type that does not suit the source is replaced by the first suitable
            // one, which is the default. For example, asking for type X when only B (the default)
            // and A suit gives B. With no suitable types the result is null, and the dictionary
            // lookup below then throws ArgumentNullException.
            System.Type createForType = orderedTypes.Contains(type) ? type : orderedTypes.FirstOrDefault();
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.ITypedIndicatorFactory ctor = GetRegisteredTypedFactory(createForType);
            return ctor.Create(constructionParameters);
        }

        public Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel Create(
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource source,
            Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorPersistentData data = null)
        {
            // The type comes from the persisted ViewModelType name when it resolves to a
            // registered type, otherwise from the value type's default. Create then checks again
            // that the type suits the source.
            Type type = ResolveIndicatorType(data, source);
            return Create(type, source, data);
        }

        public System.Collections.Generic.Dictionary<System.Type, System.Func<Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel>> GetCreatorsForSource(Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource source)
        {
            // Each suitable type maps to a deferred creator, so callers can list the options and
            // build only the one that is picked.
            return ResolveViableIndicatorTypes(source)
                .ToDictionary(t => t, t =>
                                      {
                                                // The factory lookup runs while the dictionary is
                                                // being built, not when the creator is invoked.
                                                Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.ITypedIndicatorFactory ctor = GetRegisteredTypedFactory(t);
                                                // One parameter bundle without persisted data is
                                                // captured per type and reused for every call of
                                                // that creator.
                                                Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorConstructionParameters parameters = new IndicatorConstructionParameters(_coreServices, _chartDataStorage, _helpTipServiceAllocator, _signalMetaDataFactory, _lastUsedPathsService, _dashboardColors, _clipboard, source, null);
                                                 return new System.Func<Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.IIndicatorViewModel>(() =>
                                                                                                                                                {
                                                     return  ctor.Create(parameters);
                                                });});
        }

        private Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Interfaces.ITypedIndicatorFactory GetRegisteredTypedFactory(System.Type type)
        {
            // A type without a registered factory throws TypeInitializationException naming that
            // type; a null type makes ContainsKey throw ArgumentNullException instead.
            if (!_registeredTypedFactories.ContainsKey(type))
            {
                throw new System.TypeInitializationException(type.ToString(), null);
            }
            return _registeredTypedFactories[type];
        }

        private System.Type ResolveIndicatorType(Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator.IndicatorPersistentData data,
                                                 Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources.ITileContentSource source)
        {
            // Missing data or a missing ViewModelType falls into the same path as a name that does
            // not resolve, and that path uses the default without a warning.
            Type type = Type.GetType(data?.ViewModelType ?? string.Empty);

            if (type is null)
            {
                // source.ValueType must not be null on this path, because the collection lookup
                // returns null for a null value type.
                return GetIndicatorTypeCollectionFor(source.ValueType).DefaultIndicatorType;
            }

            // The name resolved to a real type, but no factory is registered for it, so the user
            // sees a 30-second warning and the default is used instead.
            if (!_registeredTypedFactories.ContainsKey(type))
            {
                Type defaultFactory = GetIndicatorTypeCollectionFor(source.ValueType).DefaultIndicatorType;
                var message = "Unknown Indicator type \"" 
                              + IndicatorTypes.GetIndicatorName(data?.ViewModelType) 
                              + "\" referenced in Dashboard configuration. Using \"" 
                              + IndicatorTypes.GetIndicatorName(defaultFactory) 
                              + "\" instead.";
                _coreServices.NotificationService.NotifyWarning("Unknown indicator type", message, new DisplayOptions(DisplayDuration.For30Seconds));
                return defaultFactory;
            }

            return type;
        }

        private ICollection<System.Type> ResolveViableIndicatorTypes(ITileContentSource source)
        {
            return GetOrderedIndicatorTypesFor(source.ValueType);
        }

        private ICollection<System.Type> GetOrderedIndicatorTypesFor(System.Type valueType)
        {
            if (valueType == null)
            {
                // A source without a value type has no suitable indicators, so Create would
                // receive null as the type to build.
                return Array.Empty<Type>();
            }

            IndicatorForValueTypeCollection indicatorCollection = GetIndicatorTypeCollectionFor(valueType);

            // Sorting on the boolean descending puts the default type first, and the rest follow
            // by simple type name. For example, types C, A and B with B as default come out as B,
            // A, C.
            return indicatorCollection
                   .OrderByDescending(x => x == indicatorCollection.DefaultIndicatorType)
                   .ThenBy(x => x.Name)
                   .ToArray();
        }

        private IndicatorForValueTypeCollection GetIndicatorTypeCollectionFor(System.Type valueType)
        {
            if (valueType == null)
            {
                return null;
            }

            if (!_indicatorsByValueType.TryGetValue(valueType, out IndicatorForValueTypeCollection indicator))
            {
                // Computed once per value type from every registered indicator type and then
                // stored, so later calls return the same collection object.
                indicator = IndicatorForValueTypeCollection.GetForValueType(_registeredTypedFactories.Keys, valueType);
                _indicatorsByValueType.Add(valueType, indicator);
            }

            return indicator;
        }
    }
}
