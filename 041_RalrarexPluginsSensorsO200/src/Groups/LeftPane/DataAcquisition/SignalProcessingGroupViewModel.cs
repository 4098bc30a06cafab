/*
 * Builds the signal processing group for O200 data acquisition documents. IsGroupAssociatedWith
 * admits the group only for an O200 device document that is a DataAcquisitionDocViewModelBase and
 * whose model has a measurement-mode or detection-mode parameter. InitializeDeviceGroupComponents
 * then probes the model with HasParameter and adds a section for each parameter family found:
 * measurement mode, filter options, detection mode, tracking and auto teach. Each section wraps
 * its parameters in radio-button, text-box or combo-box components. Only the measurement-mode
 * section gets a help tip, through the injected allocator.
 */
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Time;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Teach.Misc;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.ProcessValue;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Misc;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Plugins.Sensors.O200.Docs.Monitoring;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameter.SignalProcessing;
using DetectionModeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Mode.DetectionModeParameter;
using AutoTeachModeParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Auto.AutoTeachModeParameter;
using ModeAShortTermBShortTermParameter = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach.Auto.ModeAShortTermBShortTermParameter;

namespace Ralrarex.Plugins.Sensors.O200.Groups.LeftPane.DataAcquisition
{
    public class SignalProcessingGroupViewModel : DeviceGroupBaseViewModel<O200DeviceModelBase>
    {
        #region Fields

        /// <summary>
        /// Assigns help-tip keys to sections; it is used only in the measurement-mode block.
        /// </summary>
        private readonly IHelpTipServiceAllocator _helpTipServiceAllocator;
        
        #endregion

        #region Construction
        public SignalProcessingGroupViewModel(IDeviceModelManager deviceModelManager, IHelpTipServiceAllocator helpTipServiceAllocator) : base(deviceModelManager)
        {
            _helpTipServiceAllocator = helpTipServiceAllocator;
        }
        #endregion

        #region Overrides
        //------------------------------------------------------------------------------
        public override string DisplayName => GroupTitles.SignalProcessing;
        //------------------------------------------------------------------------------        
        public override int SortingIndex => 1;
        //------------------------------------------------------------------------------

        //------------------------------------------------------------------------------
        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            // `as` yields null for any document not built on the O200 device document base, and
            // also for a null doc, so the method returns false instead of throwing.
            var deviceDoc = doc as DeviceDocBaseViewModel<O200DeviceModelBase>;

            if (deviceDoc == null)
            {
                return false;
            }

            // Either parameter is enough; a model with only DetectionModeParameter still
            // qualifies. The document's DeviceModel is dereferenced directly, so it must already
            // be set when this is called.
            bool hasDataAcquisitionParameter = deviceDoc.DeviceModel.HasParameter<MeasurementModeParameter>() || deviceDoc.DeviceModel.HasParameter<DetectionModeParameter>();
            // The type test comes after the lookups, so both HasParameter calls run even for other
            // document types.
            return hasDataAcquisitionParameter && doc is Docs.Bases.DataAcquisitionDocViewModelBase;
        }

        //------------------------------------------------------------------------------
        protected override void InitializeDeviceGroupComponents()
        {
            // Each block checks its own anchor parameter, so a model yields between zero and five
            // sections, always in this order.
            if (DeviceModel.HasParameter<MeasurementModeParameter>())
            {
                var section = AddSection(new DeviceGroupSectionViewModel("Measurement mode"));
                // The explicit cast throws InvalidCastException if the returned parameter does not
                // implement ILongParameter.
                var measurementMode = new DeviceGroupRadioButtonsViewModel((ILongParameter)DeviceModel.GetParameter<MeasurementModeParameter>());
                section.AddComponent(measurementMode);
                // The type test matches O200DeviceModel239 and anything derived from it, which get
                // the WithRaw key. Every other model gets the plain key.
                if (DeviceModel is O200DeviceModel239)
                {
                    _helpTipServiceAllocator.Assign(section, "O200.MeasurementModeWithRaw");
                }
                else
                {
                    _helpTipServiceAllocator.Assign(section, "O200.MeasurementMode");
                }
            }
            
            // Only PerturbationTimeParameter is checked. A model that has it is expected to also
            // provide ProcessValueFilterModeParameter, which is fetched in the same block.
            if (DeviceModel.HasParameter<PerturbationTimeParameter>())
            {
                var section = AddSection(new DeviceGroupSectionViewModel("Filter options"));
                section.AddComponent(new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<PerturbationTimeParameter>()));
                // Same section, so the filter mode combo box appears under the perturbation time
                // text box.
                section.AddComponent(new DeviceGroupTextAndComboBoxViewModel(DeviceModel.GetParameter<ProcessValueFilterModeParameter>()));
            }

            //------------------------------------------------------------------------------
            // Detection Mode
            //------------------------------------------------------------------------------
            if (DeviceModel.HasParameter<DetectionModeParameter>())
            {
                // Same radio-button pattern as measurement mode, but no help tip is assigned.
                var section = AddSection(new DeviceGroupSectionViewModel("Detection mode"));
                var detectionMode = new DeviceGroupRadioButtonsViewModel((ILongParameter)DeviceModel.GetParameter<DetectionModeParameter>());
                section.AddComponent(detectionMode);

            }
            //------------------------------------------------------------------------------
            // Tracking Mode
            //------------------------------------------------------------------------------
            if (DeviceModel.HasParameter<ModeAShortTermBShortTermParameter>())
            {
                // One check guards four fetched parameters and two sections. A model with the
                // tracking parameter must also provide the tracking time, the auto teach mode and
                // the auto teach time.
                var section = AddSection(new DeviceGroupSectionViewModel("Tracking mode A:short-term, B:long-term"));
                var trackingMode = new DeviceGroupRadioButtonsViewModel((ILongParameter)DeviceModel.GetParameter<ModeAShortTermBShortTermParameter>());
                section.AddComponent(trackingMode);

                // Fetched by the interface IBackgroundTrackingTimeParameter, while the mode
                // parameters above are fetched by concrete type.
                var backgroundTrackingTime = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IBackgroundTrackingTimeParameter>());
                section.AddComponent(backgroundTrackingTime);

                // Auto teach exists only inside the tracking block. A model without the tracking
                // parameter gets no auto teach section even if it has AutoTeachModeParameter.
                var section2 = AddSection(new DeviceGroupSectionViewModel("Auto teach mode"));
                var autoTeachMode = new DeviceGroupRadioButtonsViewModel((ILongParameter)DeviceModel.GetParameter<AutoTeachModeParameter>());
                section2.AddComponent(autoTeachMode);

                var autoTeachTime = new DeviceGroupTextAndTextBoxViewModel(DeviceModel.GetParameter<IAutoTeachTimeParameter>());
                section2.AddComponent(autoTeachTime);
            }
        }
        #endregion
    }
}
