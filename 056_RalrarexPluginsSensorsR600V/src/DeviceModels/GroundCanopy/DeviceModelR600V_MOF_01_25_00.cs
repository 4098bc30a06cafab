/*
 * Describes one concrete ground/canopy device model. It inherits the ground and canopy signals,
 * adds reversible and irreversible error code and info signals, supplies address and baud-rate
 * additions, and attaches its parameters with device-specific limits and tables that map raw
 * values to states. Both the signal and parameter overrides call the base first, so their entries
 * extend what the base classes set up rather than replace it. Parameters are configured through
 * fluent calls chained onto AttachParameter.
 */
using System.Collections.Generic;
using Autofac.Core;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.States;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;
using Ralrarex.Plugins.Sensors.R600V.DeviceModels.Bases;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Algo;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Can;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Led;
using Ralrarex.Plugins.Sensors.R600V.Signals;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.GroundCanopy
{
    public class DeviceModelR600V_MOF_01_25_00 : DeviceModelR600VGroundCanopyBase
    {
        public DeviceModelR600V_MOF_01_25_00(ISensor sensor
            , IVariableSyncManager variableSyncManager
            , IDeviceCommandFactory deviceCommandFactory
            , IBuilderContainer builderContainer
            ) : base(sensor, variableSyncManager, deviceCommandFactory, builderContainer)
        {
        }
        
        /// <summary>
        /// The returned array replaces the base result rather than extending it, because
        /// base.CreateModelAdditions is not called; it holds just the address and baud-rate
        /// additions.
        /// </summary>
        protected override IEnumerable<IDeviceModelAddition> CreateModelAdditions()
        {
            return new IDeviceModelAddition[]
            {
                new AddressAddition(),
                new BaudRateAddition(),
                
            };
        }

        protected override void AttachSignals()
        {
            base.AttachSignals();
            // The error signals follow the base set, so the model ends up with the base signals,
            // then the four ground/canopy signals, then these four.
            AttachSignal<ReversibleErrorCodeSignal>();
            AttachSignal<ReversibleErrorInfoSignal>();
            AttachSignal<IrreversibleErrorCodeSignal>();
            AttachSignal<IrreversibleErrorInfoSignal>();
        }

        protected override void AttachParameters()
        {
            // The limits below bound each distance parameter: maximum distance may range from 0.2
            // to 6 and minimum distance from 0 to 6, so both share the same upper bound but only
            // the maximum has a nonzero floor.
            base.AttachParameters();
            
            //max distance
            this.AttachParameter<MaxDistanceParameter>()
                .WithMaxLimit(6)
                .WithMinLimit(0.2);
            //min distance
            this.AttachParameter<MinDistanceParameter>()
                .WithMaxLimit(6)
                .WithMinLimit(0);
            
            //Main Message output mode
            this.AttachParameter<MainMessageOutputMode>()
                .WithOverwritingStates(new DeviceState[]
                {
                    new(0, MainMessageOutputMode.GeneralStates.Off),
                    new(1, MainMessageOutputMode.GeneralStates.On),
                    new(11, MainMessageOutputMode.States.ReversibleErrMsg),
                    new(12, MainMessageOutputMode.States.IrreversibleErrMsg),
                });

            //display mode
            this.AttachParameter<LedDisplayModeParameter>();
            
            // Each DeviceState pairs a raw device value with a state, so a raw 2 reads as
            // FillLevel and a raw 3 as CloseGravel; the output-mode table above works the same
            // way, mapping 11 and 12 to the reversible and irreversible error messages.
            this.AttachParameter<DetectionModeParameter>()
                .WithOverwritingStates(new DeviceState[]
                {
                    new(0, DetectionModeParameter.States.GroundCrop),
                    new(1, DetectionModeParameter.States.Calibration),
                    new(2, DetectionModeParameter.States.FillLevel),
                    new(3, DetectionModeParameter.States.CloseGravel),
                });
            //SENS Ground/Crop
            this.AttachParameter<SensitivityCropParameter>();
            
            //Filtering modes
            this.AttachParameter<FilterModeGroundParameter>();
            this.AttachParameter<FilterModeCanopyParameter>();
            this.AttachParameter<SensitivityGroundParameter>();
            
            
            //PDU1 Dest Addr
            this.AttachParameter<Pdu1DestinationAddressParameter>()
                .WithMaxLimit(0xFF)
                .WithMinLimit(0)
                .WithNumberFormat(NumberFormat.HexaDecimal);
        }
    }
}
