/*
 * Offers a radio-button choice of which event category's histogram to show, for event documents.
 * When the base class calls InitializeComponents, the group builds a UI-only long parameter with
 * four category states, wraps it in a radio-button component and subscribes to its value changes.
 * Each change raises HistogramSelectionChanged with the active state's flag cast to EventCategory.
 * SetupRelevantParameterCollection names the device's EventHistogramParameter as the parameter
 * this group depends on, and Dispose removes the subscription.
 */
#region Using Directives

using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Collection;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Plugins.Sensors.HOGxxx.Docs.Events.SubDocs;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events;
using Ralrarex.Plugins.Sensors.HOGxxx.Utils.Events.Enums;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using System;
using System.Collections.Generic;

#endregion

namespace Ralrarex.Plugins.Sensors.HOGxxx.Groups.LeftPane.Events
{
    public class HistogramSelectionGroupViewModel : ShowWhenAllReadGroupViewModelBase<HOGxxxDeviceModelBase>, ISelectHogHistogram
    {
        #region fields

        /// <summary>
        /// A local parameter made by GetSelectionParameter, not one read from the device model. It
        /// is replaced on each InitializeComponents call.
        /// </summary>
        private ILongParameter _selectionParam;

        #endregion



        #region events

        /// <summary>
        /// Raised only from SelectionParam_ValueChanged; a call with no subscribers does nothing.
        /// </summary>
        public event EventHandler<HistogramSelectedEventArgs> HistogramSelectionChanged;

        #endregion
        #region Ctors

        public HistogramSelectionGroupViewModel(IDeviceModelManager deviceModelManager)
            : base(deviceModelManager)
        {
        }

        #endregion

        #region overrides of GroupContentViewModelBase

        public override string DisplayName => GroupTitles.EventHistogramDisplaySettings;
        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is EventDocViewModel;
        }


        #endregion

        #region overrides of DeviceGroupBaseViewModel<ParameterGroupDeviceModelBase>

        /// <summary>
        /// If InitializeComponents has not run, _selectionParam is null, which
        /// UnsubscribeValueChanged passes over.
        /// </summary>
        public override void Dispose()
        {
            _selectionParam.UnsubscribeValueChanged(SelectionParam_ValueChanged);
        }
        #endregion

        #region overrides of ShowWhenAllReadGroupViewModelBase<ParameterGroupDeviceModelBase>

        protected override void InitializeComponents()
        {
            // Detaches the handler from the previous parameter, so a repeated initialization
            // leaves only one subscription.
            _selectionParam?.UnsubscribeValueChanged(SelectionParam_ValueChanged); //Just in case.
            _selectionParam = GetSelectionParameter();
            AddComponent(new DeviceGroupRadioButtonsViewModel(_selectionParam));
            // The subscription is made after the parameter is fully built, so setting Position0 as
            // the start state in GetSelectionParameter raises no event.
            _selectionParam.SubscribeValueChanged(SelectionParam_ValueChanged);
        }

        protected override void SetupRelevantParameterCollection()
        {
            var relevantParameters = new List<IDeviceParameter>
            {
                DeviceModel.GetParameter<EventHistogramParameter>()
            };
            // Only the event histogram parameter goes into the base collection.
            _parameterCollection = new ParameterCollection(relevantParameters);
        }

        #endregion
        #region Event Handlers

        private void SelectionParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The state flags registered in GetSelectionParameter are EventCategory values, so the
            // cast turns the active flag back into a category. For example, picking the third
            // radio button yields EventCategory.Environment.
            HistogramSelectionChanged?.Invoke(this,
                new HistogramSelectedEventArgs((EventCategory) _selectionParam.ActualStateFlag));
        }

        #endregion

        #region Setups
        /// <summary>
        /// Adds four states numbered 0 to 3 in the order Position0, Position1, Environment, Info,
        /// and makes Position0 active, so the first option starts selected.
        /// </summary>
        private static ILongParameter GetSelectionParameter()
        {
            var param = new LongUiParameter();
            param.AddState(new DeviceState(0, EventCategory.Position0, null));
            param.AddState(new DeviceState(1, EventCategory.Position1, null));
            param.AddState(new DeviceState(2, EventCategory.Environment, null));
            param.AddState(new DeviceState(3, EventCategory.Info, null));
            param.SetActiveState(EventCategory.Position0);
            return param;
        }

        #endregion
    }
}
