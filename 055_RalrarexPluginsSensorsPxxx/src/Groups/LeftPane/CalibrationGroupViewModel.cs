/*
 * Builds the left-pane sensor calibration group, which is associated only with the calibration
 * document. InitializeDeviceGroupComponents reads parameters and commands from the device model
 * supplied by the base class and adds, in order, a combo box for custom calibration settings and a
 * text box for calibrated values. It then adds a preset-position button for pressure sensors only,
 * and finally a reset-calibration button.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Misc;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Implementations.Reset.FactorySettings;
using Ralrarex.Plugins.Sensors.Pxxx.Docs;
using Ralrarex.Plugins.Sensors.Pxxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;

namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.LeftPane
{
   public class CalibrationGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
   {
      public CalibrationGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
      {
      }
      public override string DisplayName => GroupTitles.SensorCalibration;
      public override int SortingIndex => 1;

      public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
      {
         // The item argument is ignored, so association depends solely on the document type.
         return doc is CalibrationDocViewModel;
      }

      protected override void InitializeDeviceGroupComponents()
      {
         AddComponent<DeviceGroupTextAndComboBoxViewModel>(
            new DeviceGroupTextAndComboBoxViewModel( DeviceModel.GetParameter<ICustomCalibrationSettingsParameter>() ) );
         AddComponent<DeviceGroupTextAndTextBoxViewModel>(
            new DeviceGroupTextAndTextBoxViewModel( DeviceModel.GetParameter<ICustomCalibrationCalibratedValuesParameter>() ) );

         // Non-pressure devices skip this button and end up with three components instead of four.
         if ( DeviceModel.IsPressureSensor )
         {
            AddComponent<DeviceGroupButtonViewModel>( new DeviceGroupButtonViewModel( DeviceModel.GetCommand<IPresetPositionCommand>() ) );
         }
         // This button gets an explicit caption, unlike the preset button, which is built from its
         // command alone.
         AddComponent<DeviceGroupButtonViewModel>( new DeviceGroupButtonViewModel( "Reset calibration", DeviceModel.GetCommand<IFactoryAdjustmentsResetCommand>() ) );
      }
   }
}
