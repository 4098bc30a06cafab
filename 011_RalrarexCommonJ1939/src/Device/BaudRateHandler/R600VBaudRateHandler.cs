/*
 * Reads and writes a device's bus speed through two sensor variables: an inherit flag and an
 * explicit speed value. SetBaudRate clears the flag, waits 10 ms, then writes the new speed,
 * logging and rethrowing any failure. GetBaudRate refreshes both variables from the device,
 * reports 250 while the flag is 1, and otherwise casts the stored speed to BaudRate.
 */
using System;
using Ralrarex.Common.Devices.Variables;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Import;
using Nito.AsyncEx;
using System.Threading;
using Ralrarex.Common.Logging;

namespace Ralrarex.Common.J1939.Device.BaudRateHandler
{
    public class R600VBaudRateHandler : IBaudRateHandler
    {
        private readonly ISensorVariable<ulong?> _busSpeedInheritVariable;
        private readonly ISensorVariable<long?> _busSpeedVariable;

        public string DeviceName { get; set; } = "R600V";

        private static readonly ILogger Logger = Logger<R600VBaudRateHandler>.Create();

        public R600VBaudRateHandler(ISensorVariable<long?> busSpeedVariable, ISensorVariable<ulong?> busSpeedInheritVariable)
        {
            _busSpeedVariable = busSpeedVariable;
            _busSpeedInheritVariable = busSpeedInheritVariable;
        }

        public void SetBaudRate(BaudRate? newBaudRate)
        {
            try
            {
                _busSpeedInheritVariable.ReadFromDevice();

                _busSpeedInheritVariable.Value = 0;
                _busSpeedInheritVariable.WriteToDevice();

                Thread.Sleep(10);

                _busSpeedVariable.ReadFromDevice();
                // A null newBaudRate becomes a null value here, so the write receives null.
                _busSpeedVariable.Value = (long?) newBaudRate;
                _busSpeedVariable.WriteToDevice();
            }
            catch (Exception ex)
            {
                Logger.Warning(ex, "Error while changing baud rate of SAE J1939 device.");
                throw;
            }
        }

        public BaudRate? GetBaudRate()
        {
            _busSpeedVariable.ReadFromDevice();
            _busSpeedInheritVariable.ReadFromDevice();

            // A flag of 1 wins over whatever speed is stored.
            if (_busSpeedInheritVariable.Value == 1)
            {
                return BaudRate.BaudRate250;
            }

            // An enum cast accepts any number, so a stored speed matching no BaudRate member still
            // comes back as an undefined BaudRate value.
            return _busSpeedVariable.Value == null ? null : (BaudRate)_busSpeedVariable.Value;
        }
    }
}
