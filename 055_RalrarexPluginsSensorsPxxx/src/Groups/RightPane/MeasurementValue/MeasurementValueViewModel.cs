/*
 * Shows the device's live measurement value. The constructor subscribes to the measurement signal,
 * takes the title and number format from the device model, and reads the initial unit. Each signal
 * event then pushes the scaled value and re-reads the unit into the displayed-value view model.
 * Dispose removes the event handler, so it must be called to end the subscription.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.PropertyInterfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.BaseTypes.Numeric;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Signals.Implementations.Measurement;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Measurement;
using Caliburn.Micro;
using System;

namespace Ralrarex.Plugins.Sensors.Pxxx.Groups.RightPane.MeasurementValue
{
   public class MeasurementValueViewModel : Screen, IDisposable
   {
      private readonly INumericSignal _measurementSignal;

      /// <summary>
      /// Starts with no unit and two decimals; the constructor replaces both.
      /// </summary>
      public DisplayedValueViewModel MeasurementVm { get; } = new DisplayedValueViewModel( Unit.None, NumberFormat.TwoDecimal, 1.0 );
      public string MeasurementTitle { get; set; }

      public MeasurementValueViewModel( IDeviceModel deviceModel )
      {
         _measurementSignal = deviceModel.GetSignal<IMeasurementValueSignal>();
         _measurementSignal.Signaled += MeasurementSignal_Signaled;

         // Throws InvalidCastException if the model is not a PxxxDeviceModelBase.
         var pxxxModel = ( PxxxDeviceModelBase )deviceModel;
         // For example, a measurement name of "Pressure" yields the title "Pressure:".
         MeasurementTitle = pxxxModel.MeasurementName + ":";
         MeasurementVm.NumberFormat = pxxxModel.MeasurementNumberFormat;

         UpdateUnit();
      }

      public void Dispose()
      {
         _measurementSignal.Signaled -= MeasurementSignal_Signaled;
      }

      private void MeasurementSignal_Signaled( object sender, NumericSignaledEventArgs e )
      {
         MeasurementVm.LastValue = e.ScaledValue;
         // The unit is refreshed with every value so that the display follows the signal's current
         // unit.
         UpdateUnit();
      }

      private void UpdateUnit()
      {
         // The signal must also implement IHaveUnit, or this cast throws.
         MeasurementVm.Unit = (( IHaveUnit )_measurementSignal).Unit;
      }
   }
}
