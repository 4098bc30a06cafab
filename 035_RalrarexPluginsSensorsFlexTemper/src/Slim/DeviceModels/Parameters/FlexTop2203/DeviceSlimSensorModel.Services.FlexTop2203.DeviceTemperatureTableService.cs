/*
 * Writes linearization tables into a SlimSensor's table variables and reads them back from the
 * device. AssignDevice must run first, because both table methods use the sensor it stores.
 * UpdateTables fills the TC table, and for thermocouple input also the CJC table, using values
 * computed by TableCalculator. UploadTable then reads the TC entries back from the device and
 * leaves locally changed entries alone.
 */
using System;
using Ralrarex.Common.Flex.Devices.Slim;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Commands.Builders;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Services.Builders;
using Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203.Tables;

namespace Ralrarex.Plugins.Sensors.Flex.Temperature.Slim.DeviceModels.Parameters.FlexTop2203;

public class DeviceTemperatureTableService : IDeviceService
{

    /// <summary>
    /// Set only by AssignDevice; null until then.
    /// </summary>
    private SlimSensor _slimSensor;

    public bool IsDeviceAssigned { get; private set; }
    public string Title { get; set; }
    public string TitleToolTip { get; set; }
    public void Dispose()
    {
    }

    /// <summary>
    /// Accepts only a SlimSensor. Any other sensor, or null, raises ArgumentException and leaves
    /// the earlier assignment in place.
    /// </summary>
    public void AssignDevice(ISensor sensor)
    {
        if (sensor as SlimSensor != null)
        {
            _slimSensor = (SlimSensor)sensor;
            IsDeviceAssigned = true;
        }
        else
        {
            throw new ArgumentException("sensor must be of type SlimSensor");
        }
    }
    
    public void UnAssignDevice()
    {
    }

    /// <summary>
    /// Creates the builder for this service, displayed with the title Measurement.
    /// </summary>
    public static IDeviceServiceBuilder GetBuilder()
    {
        return new DeviceServiceBuilder<DeviceTemperatureTableService>()
        {
            Title = "Measurement"
        };
    }

    /// <summary>
    /// Each table is written as a length variable followed by indexed In and Out variables. Only
    /// indices below the new length are written, so higher indices keep whatever they held.
    /// </summary>
    public void UpdateTables(InputSignalParameter.States inputSignal, SensorTypeParameter.States sensorType, float lrv, float urv, bool fahrenheit)
    {
        if (inputSignal == InputSignalParameter.States.ThermoCouple)
        {
            // The thermocouple characteristic comes from a data file chosen by sensor type, and
            // both tables are derived from it. The LRV, URV and Fahrenheit flag affect only the TC
            // table.
            var tcSpec = DatFileLoader.LoadFile(SensorTypeTable.GetSensorTable(sensorType)); // get sensor type from fle
            var resultTable = TableCalculator.CalculateTCTable(tcSpec, lrv, urv, fahrenheit); // tn values
            var cjcResult = TableCalculator.CalculetCJCTable(tcSpec);
            _slimSensor.GetVariable<IUIntegerSensorVariable>("TC_Table_Length").Value = (uint) resultTable.Input.Length;
            for (int i = 0; i < resultTable.Input.Length; i++)
            {
                _slimSensor.GetVariable<IUIntegerSensorVariable>($"TC_Table_In[{i}]").Value = resultTable.Input[i]; // tn input value
                _slimSensor.GetVariable<IUIntegerSensorVariable>($"TC_Table_Out[{i}]").Value = resultTable.Output[i]; // tn output value
            }
            
            _slimSensor.GetVariable<IUIntegerSensorVariable>("CJC_Table_Length").Value = (uint) cjcResult.Input.Length;
            for (int i = 0; i < cjcResult.Input.Length; i++)
            {
                _slimSensor.GetVariable<IUIntegerSensorVariable>($"CJC_Table_In[{i}]").Value = cjcResult.Input[i];
                _slimSensor.GetVariable<IUIntegerSensorVariable>($"CJC_Table_Out[{i}]").Value = cjcResult.Output[i];
            }
        }
        else
        {
            // Non-thermocouple input gets a two-point linearization between LRV and URV in the TC
            // table, and the CJC variables are not touched.
            var resultTable = TableCalculator.Calculate2PointLinearization((float) lrv, (float) urv);
            _slimSensor.GetVariable<IUIntegerSensorVariable>("TC_Table_Length").Value = (uint) resultTable.Input.Length;
            for (int i = 0; i < resultTable.Input.Length; i++)
            {
                _slimSensor.GetVariable<IUIntegerSensorVariable>($"TC_Table_In[{i}]").Value = resultTable.Input[i]; // tn input value
                _slimSensor.GetVariable<IUIntegerSensorVariable>($"TC_Table_Out[{i}]").Value = resultTable.Output[i]; // tn output value
            }
        }

    }

    /// <summary>
    /// Takes the entry count from the local TC_Table_Length variable, so it reflects the last
    /// UpdateTables call or read. When that variable has no value, nothing is read, and the CJC
    /// table is never read here.
    /// </summary>
    public void UploadTable()
    {
        var value = _slimSensor.GetVariable<IUIntegerSensorVariable>("TC_Table_Length").Value;
        if (value != null)
        {
            var length = (long) value;


            for (int i = 0; i < length; i++)
            {
              
                 var inputVariable =
                     _slimSensor.GetVariable<IUIntegerSensorVariable>($"TC_Table_In[{i}]");
                 var ouputVariable =
                    _slimSensor.GetVariable<IUIntegerSensorVariable>($"TC_Table_Out[{i}]");
                    // Entries changed locally and not yet written to the device are skipped, so the
                    // read does not overwrite them; such an entry is not re-read on this call.
                    if (inputVariable.State.Type != VariableState.LocallyChanged)
                    {
                        inputVariable.ReadFromDevice();
                    }
                    if (ouputVariable.State.Type != VariableState.LocallyChanged)
                    {
                        ouputVariable.ReadFromDevice();
                    }
                    
               
            }
        }
    }
}
