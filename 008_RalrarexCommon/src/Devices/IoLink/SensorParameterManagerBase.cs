using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Numerics;
using Ralrarex.Common.Devices.IoLink.Variables;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Services.BackgroundTasks;
using Ralrarex.Common.SensorPlugin.DeviceLayer;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Exceptions;

namespace Ralrarex.Common.Devices.IoLink
{
    /// <summary>
    /// Exports, checks and restores the parameter set of an IO-Link sensor as a map of variable id
    /// to value. The set holds the plain variables that are both readable and writable, plus one
    /// DeviceCompatibilityInformation entry. Byte arrays and time spans are kept as the strings
    /// JSON stores them as.
    /// </summary>
    public abstract class SensorParameterManagerBase : ISensorParameterManager
    {
        protected const string CompatibilityInfoKey = nameof(DeviceCompatibilityInformation);

        /// <summary>
        /// The whole set with the device's current values.
        /// </summary>
        public virtual Dictionary<string, object> ExportParameters(IIoLinkSensor sensor)
        {
            if (sensor == null)
                throw new ArgumentNullException(nameof(sensor));

            return GetParameterIdAndValueDict(sensor, DataHandlingPurpose.TransferToJson);
        }

        /// <summary>
        /// Keeps the entries the sensor has a parameter for. Returns null when no parameter is
        /// left.
        /// </summary>
        public virtual Dictionary<string, object> ValidateImportParameters(IIoLinkSensor sensor, Dictionary<string, object> parameters)
        {
            if (sensor == null)
                throw new ArgumentNullException(nameof(sensor));

            var sensorParameters = GetParameterIdAndValueDict(sensor, DataHandlingPurpose.TransferFromJson);
            var validParameters = parameters
                .Where(p => sensorParameters.ContainsKey(p.Key))
                .ToDictionary(p => p.Key, p => p.Value);

            return validParameters.Keys.Any(k => k != CompatibilityInfoKey) ? validParameters : null;
        }

        /// <summary>
        /// Checks the compatibility entry, sets every value and only then writes them one by one,
        /// so a value that does not fit stops the restore before anything reaches the device.
        /// Ids the sensor does not have are skipped. Throws when a write fails.
        /// </summary>
        public void ImportParameters(Dictionary<string, object> parameters, IIoLinkSensor sensor, CountProgress progress = null)
        {
            if (sensor == null)
                throw new ArgumentNullException(nameof(sensor));

            if (parameters == null || !parameters.TryGetValue(CompatibilityInfoKey, out var info))
                throw new DeviceCompatibilityException();
            if ((info as DeviceCompatibilityInformation)?.CompatibilityId != sensor.CompatibilityId)
                throw new DeviceCompatibilityException(sensor.CompatibilityId);

            var variables = GetParameterVariables(sensor).ToDictionary(v => v.Id);
            var valuesToWrite = new List<(ISensorVariable Variable, object Value)>();
            foreach (var parameter in parameters)
            {
                if (!variables.TryGetValue(parameter.Key, out var variable))
                    continue;

                var value = FromJsonValue(variable, parameter.Value);
                if (!variable.SetValue(value))
                    throw new ArgumentException($"Value [{parameter.Value}] does not fit variable {variable.Id}.");
                valuesToWrite.Add((variable, value));
            }

            for (var i = 0; i < valuesToWrite.Count; i++)
            {
                progress?.Report(Tuple.Create(i, valuesToWrite.Count));
                // Set again right before the write, since the sync engine may have read the
                // device's value into the variable meanwhile.
                valuesToWrite[i].Variable.SetValue(valuesToWrite[i].Value);
                valuesToWrite[i].Variable.WriteToDevice();
            }
            progress?.Report(Tuple.Create(valuesToWrite.Count, valuesToWrite.Count));

            // A failed write leaves the variable in an error state instead of throwing.
            var failedIds = valuesToWrite.Where(v => v.Variable.State.Type == VariableState.Error).Select(v => v.Variable.Id).ToList();
            if (failedIds.Any())
                throw new InvalidOperationException($"Parameters not written: {string.Join(", ", failedIds)}.");
        }

        /// <summary>
        /// Reads every readable plain variable from the device, read-only ones included.
        /// </summary>
        public SnapshotParameterInfo[] GetDataSnapshot(IIoLinkSensor sensor)
        {
            if (sensor == null)
                throw new ArgumentNullException(nameof(sensor));

            return sensor.Variables.ExtractCompositeAndPlainVariables().plainVariables
                .Where(v => v.IsReadable)
                .Select(v =>
                {
                    v.ReadFromDevice();
                    return new SnapshotParameterInfo
                    {
                        Index = v.Item.Index,
                        Id = v.Id,
                        Name = v.Item.Name,
                        Value = v.State.Type == VariableState.SyncWithDevice ? v.GetValue() : null
                    };
                })
                .ToArray();
        }

        /// <summary>
        /// Maps the id of every parameter to its value, plus the compatibility entry. For JSON the
        /// values come from the device: a parameter not read yet is read first, and one whose
        /// value is not in sync with the device is left out. Otherwise the local values are taken
        /// and nothing is read.
        /// </summary>
        protected Dictionary<string, object> GetParameterIdAndValueDict(IIoLinkSensor sensor, DataHandlingPurpose purpose)
        {
            var parameters = new Dictionary<string, object>();
            foreach (var variable in GetParameterVariables(sensor))
            {
                if (purpose == DataHandlingPurpose.TransferFromJson)
                {
                    parameters.Add(variable.Id, variable.GetValue());
                    continue;
                }

                if (variable.State.Type == VariableState.Unknown || variable.State.Type == VariableState.DefaultValue)
                {
                    variable.ReadFromDevice();
                }

                if (variable.State.Type == VariableState.SyncWithDevice)
                {
                    parameters.Add(variable.Id, ToJsonValue(variable.GetValue()));
                }
            }

            parameters.Add(CompatibilityInfoKey, new DeviceCompatibilityInformation(sensor.CompatibilityId));
            return parameters;
        }

        private static IEnumerable<ISensorVariable> GetParameterVariables(IIoLinkSensor sensor)
        {
            return sensor.Variables.ExtractCompositeAndPlainVariables().plainVariables
                .Where(v => v.IsReadable && v.IsWritable)
                .DistinctBy(v => v.Id);
        }

        private static object ToJsonValue(object value)
        {
            return value switch
            {
                byte[] bytes => Convert.ToBase64String(bytes),
                TimeSpan timeSpan => timeSpan.ToString("c", CultureInfo.InvariantCulture),
                _ => value
            };
        }

        /// <summary>
        /// JSON gives back numbers as long, double or BigInteger (above long.MaxValue) and byte
        /// arrays and time spans as strings.
        /// </summary>
        private static object FromJsonValue(ISensorVariable variable, object value)
        {
            return value switch
            {
                string text when variable is ISensorVariable<byte[]> => Convert.FromBase64String(text),
                string text when variable is ISensorVariable<TimeSpan?> => TimeSpan.Parse(text, CultureInfo.InvariantCulture),
                BigInteger number => (ulong)number,
                _ => value
            };
        }
    }
}
