/*
 * Provides the measurement group on the alternative pane, holding a single live measurement
 * display. The group is associated with every device document of this device-model type.
 */
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.Pxxx.Groups.RightPane.MeasurementValue;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups;

namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.RightPane
{
   public class MeasurementGroupViewModel : DeviceGroupBaseViewModel<PxxxDeviceModelBase>
   {
      public MeasurementGroupViewModel( IDeviceModelManager deviceModelManager ) : base( deviceModelManager )
      {
      }

      public override string DisplayName => GroupTitles.Measurement;
      public override int SortingIndex => 0;
      public override bool IsOnAlternativePane => true;

      public override bool IsGroupAssociatedWith( IItemModelContainer item, IDocViewModel doc )
      {
         // The item is ignored; any document deriving from DeviceDocBaseViewModel for this model
         // type matches.
         return doc is DeviceDocBaseViewModel<PxxxDeviceModelBase>;
      }

      protected override void InitializeDeviceGroupComponents()
      {
         // The whole device model is passed so that the component can look up the measurement
         // signal itself.
         AddComponent<MeasurementValueViewModel>( new MeasurementValueViewModel( DeviceModel ) );
      }
   }
}
