/*
 * Builds the level correction panel, whose content switches with the chosen correction type. A
 * combo box for the type comes first, and later rows depend on its state. OnePoint shows an offset
 * row, and TwoPoint shows a two-point grid. Linear shows a table length row plus a table grid
 * whose row count follows that length. Any state but Disabled shows a Reset button. Reset restores
 * defaults from a value storage filled during initialization.
 */
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Maximum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.InputOutput.Output.Analog.Minimum;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.Teach;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Monitoring.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Docs.Parametrization.SubDocs;
using Ralrarex.Plugins.Sensors.PLPxx.Parameters;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.VisibilityConditions;
using Ralrarex.Visuals.Utils;
using MoreLinq;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Ralrarex.Plugins.Sensors.PLPxx.Groups.LeftPane.Parametrization
{
    public class LevelCorrectionGroupViewModel : PLPxxGroupViewModelBase
    {
        /// <summary>
        /// Int keys paired with default values. They are handed to the storage together with the
        /// two-point parameters, and Reset reads them back per parameter.
        /// </summary>
        private static readonly Dictionary<int, double> TwoPointCalibrationDefaultValues =
            new Dictionary<int, double> {{2, 100}, {3, 50}};

        /// <summary>
        /// Created in InitializeDeviceGroupComponents before the Reset button. Reset is only
        /// reachable through that button, so this field is set before any reset reads it.
        /// </summary>
        private NumericParameterValueStorage _defaultValueStorage;

        public LevelCorrectionGroupViewModel(IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator)
            : base(deviceModelManager)
        {
            // The help tip goes on the group as a whole rather than on sections, so no allocator
            // field is kept.
            helpTipServiceAllocator.Assign(this, "PLPxx.DataAcquisition.LevelCorrection");
        }

        public override string DisplayName => GroupTitles.LevelCorrection;

        public override int SortingIndex => 2;

        public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
        {
            return doc is DataAcquisitionMonitoringDocViewModel ||
                   doc is DataAcquisitionParametrizationDocViewModel;
        }

        protected override void InitializeDeviceGroupComponents()
        {
            _defaultValueStorage = new NumericParameterValueStorage();
            _defaultValueStorage.AddValues(TwoPointCalibrationDefaultValues, DeviceModel.TwoPointCalibrationParameters);

            ILevelCorrectionParameter levelCorrectionTypeParameter = DeviceModel.GetParameter<ILevelCorrectionParameter>();

            AddComponent(new DeviceGroupTextAndComboBoxViewModel(levelCorrectionTypeParameter));

            // True for every type except Disabled, and used only for the Reset button.
            InvertedVisibilityCondition levelCorrectionDisabledCondition =
                new InvertedVisibilityCondition(new StateVisibilityCondition(levelCorrectionTypeParameter,
                    LevelCorrectionParameter.States.Disabled));

            // Matches the OnePoint state and governs the offset row.
            StateVisibilityCondition linearCalibrationCondition =
                new StateVisibilityCondition(levelCorrectionTypeParameter,
                    LevelCorrectionParameter.States.OnePoint);

            StateVisibilityCondition twoPointCalibrationCondition =
                new StateVisibilityCondition(levelCorrectionTypeParameter,
                    LevelCorrectionParameter.States.TwoPoint);

            // Matches the Linear state, which shows both the table length row and the table grid.
            StateVisibilityCondition tableCalibrationCondition =
                new StateVisibilityCondition(levelCorrectionTypeParameter, LevelCorrectionParameter.States.Linear);

            // One point level calibration
            AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(
                        DeviceModel.GetParameter<ICalibrationOffsetParameter>()))
                .AddVisibilityCondition(linearCalibrationCondition);

            // Two point level calibration
            AddComponent(
                    CreateGrid(DeviceModel.TwoPointCalibrationParameters.Parameters))
                .WithVisibilityCondition(twoPointCalibrationCondition);

            // Table level calibration
            ILinearCalibrationTableLengthParameter calibrationTableLengthParameter =
                DeviceModel.GetParameter<ILinearCalibrationTableLengthParameter>();

            AddComponent(
                    new DeviceGroupTextAndTextBoxViewModel(
                        calibrationTableLengthParameter))
                .AddVisibilityCondition(tableCalibrationCondition);

            // Wraps the table length so the table grid takes its row count from it. The two-point
            // grid gets no such provider.
            LongParameterObservable calibrationTableLengthObservable =
                new LongParameterObservable(calibrationTableLengthParameter);

            AddComponent(
                    CreateGrid(DeviceModel.LinearCalibrationTableParameters.Parameters,
                        calibrationTableLengthObservable))
                .WithVisibilityCondition(tableCalibrationCondition);

            AddComponent(new DeviceGroupButtonViewModel("Reset", ResetCalibrationParameters))
                .AddVisibilityCondition(levelCorrectionDisabledCondition);
        }

        /// <summary>
        /// Runs the work on a thread-pool task. With OnePoint active, only the offset is set to 0.
        /// For any other state, each parameter yielded by GetVisibleNumericGridParameters gets its
        /// default from the storage.
        /// </summary>
        private Task ResetCalibrationParameters()
        {
            return Task.Run(() =>
            {
                if (DeviceModel.GetParameter<ILevelCorrectionParameter>()
                    .IsStateActive(LevelCorrectionParameter.States.OnePoint))
                {
                    DeviceModel.GetParameter<ICalibrationOffsetParameter>().ScaledValue = 0;
                }
                else
                {
                    // The lookup is done per parameter, so only parameters in the yielded grids
                    // are overwritten.
                    this.GetVisibleNumericGridParameters()
                        .ForEach(p => { p.ScaledValue = _defaultValueStorage.GetValue(p); });
                }
            });
        }

        /// <summary>
        /// Shared by both grids. It uses an empty title, the axis labels "Measured" and
        /// "Calibrated", and an optional row count source that stays null for the two-point grid.
        /// </summary>
        private DeviceGroupThreeColumnGridViewModel CreateGrid(IEnumerable<IDeviceParameter> parameters,
            Common.Interfaces.IObservable<int> rowCountProvider = null)
        {
            var axisY = "Measured";
            var axisX = "Calibrated";
            DeviceGroupThreeColumnGridViewModel grid =
                new DeviceGroupThreeColumnGridViewModel(string.Empty, axisY, axisX, rowCountProvider);
            // OfType drops any parameter that is not numeric before adding, and each value is
            // shown through ToString.
            grid.AddNumericParameters(parameters.OfType<INumericParameter>(), 2, x => x.ToString());
            return grid;
        }
    }
}
