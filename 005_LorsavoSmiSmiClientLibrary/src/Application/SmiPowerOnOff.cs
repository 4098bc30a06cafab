/*
 * Builds the argument block that switches a port's power: ArgBlockId 0x7003, a mode byte, then a
 * 16-bit off time written through the supplied converter.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Lorsavo.Common.Utils.Endianness;

namespace Lorsavo.Smi.SmiClientLibrary.Application
{
    public class SmiPowerOnOff
    {
        public enum PortPowerMode : byte
        {
            OneTimeSwitchOff = 0x00,
            SwitchOff = 0x01,
            SwitchOn = 0x02,
        }

        public const ushort MinimumPowerOffTime = 500;

        public ushort ArgBlockId { get; private set; }
        public PortPowerMode PowerMode { get; private set; }
        public ushort PowerOffTime { get; private set; }

        public static byte[] GetMessageBytes(PortPowerMode powerMode, ushort powerOffTime, IBitConverter bitConverter)
        {
            // Off times below 500 are raised silently, so a request of 200 is sent as 500.
            if (powerOffTime < MinimumPowerOffTime)
            {
                powerOffTime = MinimumPowerOffTime;
            }

            var temp = new List<byte>();
            temp.AddRange(bitConverter.GetBytes((ushort)0x7003)); //ArgBlockId
            temp.Add((byte)powerMode); //PowerMode
            temp.AddRange(bitConverter.GetBytes(powerOffTime)); //PowerOffTime

            return temp.ToArray();
        }
    }
}
