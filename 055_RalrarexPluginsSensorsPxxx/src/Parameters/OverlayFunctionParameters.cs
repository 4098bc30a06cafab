/*
 * Declares three switch-output parameters, each as an interface that serves as the device-model
 * key and a decorator class wrapping a long parameter. Each class's static GetBuilder describes
 * where the value lives: all three use the same variable "V_Switch_Output_Settings" at different
 * sub-indices (5, 12 and 15). Each builder also binds the value to a named state set. Builders and
 * decorators are paired through the builder's generic type argument.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes.Long;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Builders.Extensions;

namespace Ralrarex.Plugins.Sensors.Pxxx.Parameters
{
   /// <summary>
   /// Device model key and typed access for <see cref="Sw1Output1OverlayFunctionParameter"/>.
   /// </summary>
   public interface ISw1Output1OverlayFunctionParameter : ILongParameter
   {
   }

   /// <summary>
   /// The constructor accepts any ILongParameter, whereas the two classes below require the
   /// concrete LongParameter.
   /// </summary>
   public class Sw1Output1OverlayFunctionParameter : LongParameterDecoratorBase, ISw1Output1OverlayFunctionParameter
   {
      public Sw1Output1OverlayFunctionParameter( ILongParameter parameter ) : base( parameter )
      {
      }
      public static IDeviceParameterBuilder GetBuilder()
      {
         // Sub-index 5 of the shared settings variable, with states from OverlayFunctionStates.
         return new LongParameterBuilder<Sw1Output1OverlayFunctionParameter>().WithVariableId( "V_Switch_Output_Settings" ).WithSubIndex( 5 ).WithTitle( "Output 1 overlay function" ).WithStates<OverlayFunctionStates>();
      }
   }
   /// <summary>
   /// Device model key and typed access for <see cref="Sw2Output1FunctionParameter"/>.
   /// </summary>
   public interface ISw2Output1FunctionParameter : ILongParameter
   {
   }

   public class Sw2Output1FunctionParameter : LongParameterDecoratorBase, ISw2Output1FunctionParameter
   {
      public Sw2Output1FunctionParameter( LongParameter parameter ) : base( parameter )
      {
      }
      public static IDeviceParameterBuilder GetBuilder()
      {
         // Sub-index 12; this is the only parameter here with its own state set.
         return new LongParameterBuilder<Sw2Output1FunctionParameter>().WithTitle( "Output 2 function" ).WithVariableId( "V_Switch_Output_Settings" ).WithSubIndex( 12 ).WithStates<Sw2Output1FunctionStates>();
      }
   }
   /// <summary>
   /// Device model key and typed access for <see cref="Sw2Output2OverlayFunctionParameter"/>.
   /// </summary>
   public interface ISw2Output2OverlayFunctionParameter : ILongParameter
   {
   }

   public class Sw2Output2OverlayFunctionParameter : LongParameterDecoratorBase, ISw2Output2OverlayFunctionParameter
   {
      public Sw2Output2OverlayFunctionParameter( LongParameter parameter ) : base( parameter )
      {
      }
      public static IDeviceParameterBuilder GetBuilder()
      {
         // Sub-index 15 uses the same OverlayFunctionStates as sub-index 5, so both overlay
         // parameters offer identical choices.
         return new LongParameterBuilder<Sw2Output2OverlayFunctionParameter>().WithTitle( "Output 2 overlay/function" ).WithVariableId( "V_Switch_Output_Settings" ).WithSubIndex( 15 ).WithStates<OverlayFunctionStates>();
      }
   }
}
