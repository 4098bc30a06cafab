/*
 * Supplies the shared steps that concrete flex sensor factories use inside ConnectFlexSensor:
 * retrying a connection, turning a flex description into sensor variables through factories picked
 * by the selector, reading identification variables from the device into a DeviceInfo, and
 * wrapping power cycles and accessors. CreateSensorVariables builds the list that GetDeviceInfo
 * then stores in _variables. All private lookups and identity reads work on that stored list.
 * Because each GetDeviceInfo call overwrites the field, those helpers only see the most recent
 * list and must not run before GetDeviceInfo has set it.
 */
using Ralrarex.Common.Devices.IoLink.Variables;
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.Flex.DeviceDescription;
using Ralrarex.Common.Flex.Import;
using Ralrarex.Common.Flex.Import.Accessors;
using Ralrarex.Common.Flex.Protocol.Application;
using Ralrarex.Common.Import.IoLink.DataItem;
using Ralrarex.Common.Logging;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;

namespace Ralrarex.Common.Flex.Devices
{
    public abstract class FlexSensorFactoryBase : IFlexSensorFactory
    {
        private readonly ILogger _logger = Logger<FlexSensorFactoryBase>.Create();
        private readonly IFlexFactorySelector _flexFactorySelector;
        protected readonly INameService _nameService;
        /// <summary>
        /// Set only by GetDeviceInfo and read by GetVariable; until then it is null and the foreach
        /// in GetVariable would throw.
        /// </summary>
        private System.Collections.Generic.List<ISensorVariable> _variables;

        protected FlexSensorFactoryBase(INameService nameService, IFlexFactorySelector flexFactorySelector)
        {
            _nameService = nameService;
            _flexFactorySelector = flexFactorySelector;
        }

        public abstract FlexProtocolType ProtocolType { get; }

        public abstract Task<IFlexSensor> ConnectFlexSensor(
            System.Collections.Generic.IReadOnlyCollection<FlexDescription> deviceDescriptions,
            IFlexApi flexApi,
            Func<Task> doPowerCycle,
            CancellationToken cancellationToken);

        /// <summary>
        /// Connects the sensor, trying up to five times.
        /// Will check for cancellation status before each try.
        /// </summary>
        /// <param name="canConnect">Sensor that is to be connected.</param>
        /// <param name="timeout">Timeout of a single connection try in milliseconds.</param>
        /// <param name="cancellationToken">Cancellation token, to cancel process of connecting.</param>
        /// <returns>True for success in connection, false, for failure in connection. </returns>
        protected bool ConnectSensor(ICanConnect canConnect, int timeout, CancellationToken cancellationToken)
        {
            // Up to five attempts in total. A cancelled token ends with false before the next
            // attempt. A false result from Connect moves straight to the next attempt, and after
            // five unsuccessful attempts the method returns false.
            for (var i = 0; i < 5; i++)
            {
                try
                {
                    // Check if canceled
                    if (cancellationToken.IsCancellationRequested)
                    {
                        return false;
                    }
                    // Connect at first available baudrate
                    if (canConnect.Connect(0, timeout))
                    {
                        return true;
                    }
                }
                catch
                {
                    // Exceptions from Connect are swallowed; the 500 ms pause only follows a
                    // throw, never a plain false result.
                    System.Threading.Thread.Sleep(500);
                }
            }

            return false;
        }

        protected System.Collections.Generic.List<ISensorVariable> CreateSensorVariables(
            FlexDescription flexDescription,
            IFlexAccessor flexAccessor)
        {
            // Both factories are chosen by the selector from the same device description.
            var dataItemFactory = _flexFactorySelector.GetDataItemFactory(flexDescription.DeviceDescription);
            var flexSensorVariableFactory = _flexFactorySelector.GetSensorVariableFactory(flexDescription.DeviceDescription);

            var variables = new System.Collections.Generic.List<ISensorVariable>();

            // Variables are added first and commands after them, each in description order. Null
            // results from the variable factory are dropped, so the list can be shorter than the
            // description.
            foreach (IFlexVariable flexVariable in flexDescription.DeviceDescription.Variables)
            {
                IDataItem di = dataItemFactory.CreateDataItem(flexVariable, flexDescription.DeviceDescription);
                ISensorVariable sensorVariable = flexSensorVariableFactory.Create(di, flexAccessor);
                if (sensorVariable != null)
                {
                    variables.Add(sensorVariable);
                }
            }

            var commands = flexDescription.DeviceDescription.Commands;
            // A description without commands yields only the variables; an empty command
            // collection gives the same result after an empty second loop.
            if (commands == null)
                return variables;

            foreach (var command in commands)
            {
                IDataItem di = dataItemFactory.CreateCommandItem(command);
                ISensorVariable sensorVariable = flexSensorVariableFactory.Create(di, flexAccessor);
                if (sensorVariable != null)
                {
                    variables.Add(sensorVariable);
                }
            }

            return variables;
        }

        protected DeviceInfo GetDeviceInfo(
            FlexDeviceDescription flexDeviceDescription,
            System.Collections.Generic.List<ISensorVariable> variables)
        {
            // Stores the list for the private lookups below; each call replaces what an earlier
            // call stored.
            _variables = variables;
            var deviceInfo = new DeviceInfo
            {
                Name = flexDeviceDescription.Name,
                ProtocolType = flexDeviceDescription.ProtocolType.ToString()
            };

            // Any lookup may return null; InitializeVariable ignores null, and the
            // null-conditional reads below turn a missing variable into a null or empty field.
            var productIdVariable = GetVariable("ProductId");
            InitializeVariable(productIdVariable);

            var serialNumberVariable = GetVariable("SerialNumber");
            InitializeVariable(serialNumberVariable);
            // A serial number that is still null or empty after one more read throws
            // ArgumentException, so no DeviceInfo is returned for such a device.
            EnsureSerialNumberIsRead(deviceInfo.Name, serialNumberVariable);

            var hardwareVersionVariable = GetVariable("HwVersion");
            InitializeVariable(hardwareVersionVariable);

            var applicationTagVariable = GetVariable("ApplicationTag");
            InitializeVariable(applicationTagVariable);

            // TrimNullCharacter cuts at the first '\0', so "ABC\0\0" becomes "ABC", and turns null
            // or empty input into an empty string.
            deviceInfo.ProductId = TrimNullCharacter(productIdVariable?.GetValue()?.ToString());
            // These helpers look up and read their own variables and fall back to split variables
            // when no combined one exists.
            deviceInfo.ProductionDate = GetProductionDate();
            deviceInfo.SerialNumber = TrimNullCharacter(serialNumberVariable?.GetValue().ToString());
            deviceInfo.HardwareVersion = hardwareVersionVariable?.GetValue()?.ToString();
            deviceInfo.FirmwareVersion = GetFirmwareVersion();
            deviceInfo.ApplicationTag = applicationTagVariable?.GetValue()?.ToString();
            return deviceInfo;
        }

        /// <summary>
        /// The value cached by the earlier read is checked first; only if it is null or its text is
        /// empty is the variable read again once more.
        /// </summary>
        private void EnsureSerialNumberIsRead(string name, ISensorVariable serialNumber)
        {
            var serialNumberValue = serialNumber.GetValue();
            if (serialNumberValue == null || serialNumberValue.ToString().IsNullOrEmpty())
            {
                InitializeVariable(serialNumber);
                serialNumberValue = serialNumber.GetValue();
            }

            if (serialNumberValue == null || serialNumberValue.ToString().IsNullOrEmpty())
            {
                var message = $"Could not get serial number of device {name} after retry.";
                _logger.Warning(message);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// A ProductionDate variable wins, and then the day, month and year variables are never
        /// read. Otherwise all three are needed; if any is missing the result is an empty string.
        /// </summary>
        private string GetProductionDate()
        {
            var productionDateVariable = GetVariable("ProductionDate");
            InitializeVariable(productionDateVariable);

            if (productionDateVariable != null)
                return FormatProductionDate(productionDateVariable.GetValue()?.ToString());

            var productionYearVariable = GetVariable("ProductionYear");
            InitializeVariable(productionYearVariable);

            var productionMonthVariable = GetVariable("ProductionMonth");
            InitializeVariable(productionMonthVariable);

            var productionDayVariable = GetVariable("ProductionDay");
            InitializeVariable(productionDayVariable);

            if (productionYearVariable == null || productionMonthVariable == null || productionDayVariable == null)
                return string.Empty;

            var year = ConsolidateProductionYear(productionYearVariable);
            // D2 pads integer day and month, so day 5, month 3 and year 24 give "05.03.2024".
            return $"{productionDayVariable.GetValue():D2}.{productionMonthVariable.GetValue():D2}.{year}";
        }

        /// <summary>
        /// Convert.ToInt32 accepts numeric values and numeric strings. Years below 100 are moved
        /// into the 2000s, so 24 becomes 2024 while 2024 stays. If conversion throws, the raw
        /// value's text is returned unchanged.
        /// </summary>
        private string ConsolidateProductionYear(ISensorVariable productionYear)
        {
            try
            {
                var productionYearValue = Convert.ToInt32(productionYear.GetValue());

                // 20 for outdated sensors
                if (productionYearValue < 100)
                {
                    productionYearValue += 2000;
                }

                return productionYearValue.ToString();
            }
            catch
            {
                return productionYear.GetValue().ToString();
            }
        }

        /// <summary>
        /// Only a 10-character value that splits into three parts on '-' is reordered, so
        /// "2024-03-05" becomes "05.03.2024". Anything else, including null, is returned as it is.
        /// </summary>
        private static string FormatProductionDate(string productionDate)
        {
            if (string.IsNullOrEmpty(productionDate) || productionDate.Length != 10)
                return productionDate;

            var parts = productionDate.Split('-');
            if (parts.Length != 3)
                return productionDate;

            return $"{parts[2]}.{parts[1]}.{parts[0]}";
        }

        /// <summary>
        /// A FirmwareVersion variable wins. Otherwise major and minor are joined, so 1 and 7 give
        /// "1.7", and an empty string is returned if either of them is missing.
        /// </summary>
        private string GetFirmwareVersion()
        {
            var firmwareVersionVariable = GetVariable("FirmwareVersion");
            InitializeVariable(firmwareVersionVariable);
            if (firmwareVersionVariable == null)
            {
                var majorVariable = GetVariable("FirmwareVersionMajor");
                InitializeVariable(majorVariable);
                var minorVariable = GetVariable("FirmwareVersionMinor");
                InitializeVariable(minorVariable);
                if (majorVariable != null && minorVariable != null)
                {
                    return $"{majorVariable.GetValue()}.{minorVariable.GetValue()}";
                }

                return string.Empty;
            }

            return firmwareVersionVariable.GetValue()?.ToString();
        }

        /// <summary>
        /// Null is skipped, so callers can pass lookup results unchecked. A second read happens
        /// only for a non-writable variable whose value is non-null with empty text; a null value
        /// does not trigger it.
        /// </summary>
        private void InitializeVariable(ISensorVariable variable)
        {
            if (variable == null)
                return;

            variable.ReadFromDevice();
            // If variable is not writable, it will be checked if the value is empty. If the value is empty it will be read again, in case the value is read
            // only after a second try.
            if (!variable.IsWritable && variable.GetValue() != null && variable.GetValue().ToString().IsNullOrEmpty())
            {
                variable.ReadFromDevice();
            }
        }

        /// <summary>
        /// Ids are compared exactly and case-sensitively. The first hit in list order wins, and a
        /// composite's members are searched right after the composite itself, before the next list
        /// entry.
        /// </summary>
        private ISensorVariable GetVariable(string variableId)
        {
            foreach (var variable in _variables)
            {
                if (variable.Id.Equals(variableId))
                {
                    return variable;
                }

                if (variable is CompositeSensorVariable cVar)
                {
                    var member = cVar.Value.FirstOrDefault(x => x.Id.Equals(variableId));
                    if (member != null)
                        return member;
                }
            }

            return null;
        }

        /// <summary>
        /// With no power cycle the result is null, which FlexSensor reports as power cycling not
        /// supported. Otherwise the returned function awaits the power cycle and then calls connect
        /// synchronously; an exception from either reaches whoever awaits the returned task.
        /// </summary>
        protected Func<Task> PowerCycleAndConnect(Func<Task> powerCycle, Action connect)
        {
            if (powerCycle == null)
            {
                return null;
            }

            return async () =>
            {
                // Ensure the power status is correct
                await powerCycle();
                // That connection is established again
                connect();
            };
        }

        /// <summary>
        /// Adapts a bool-returning connect to the Action overload; its result is discarded.
        /// </summary>
        protected Func<Task> PowerCycleAndConnect(Func<Task> powerCycle, Func<bool> connect)
        {
            return PowerCycleAndConnect(powerCycle, () => connect());
        }

        private static string TrimNullCharacter(string input)
        {
            if (input.IsNullOrEmpty())
                return String.Empty;

            var nullTermination = input.IndexOf("\0", StringComparison.Ordinal);
            return (nullTermination < 0) ? input : input.Substring(0, nullTermination);
        }

        /// <summary>
        /// Wraps the accessor in AutoRecoveryFlexAccessorDecorator only when the API implements
        /// ICanRecoverDeviceCommunication; otherwise the same accessor is returned.
        /// </summary>
        protected IFlexAccessor AddRecoveryDecoratorIfSupported(IFlexAccessor dataItemAccessor, IFlexApi flexApi)
        {
            var flexApiSupportsRecovery = flexApi as ICanRecoverDeviceCommunication;

            return flexApiSupportsRecovery != null
                ? new AutoRecoveryFlexAccessorDecorator(dataItemAccessor, flexApiSupportsRecovery)
                : dataItemAccessor;
        }
    }
}
