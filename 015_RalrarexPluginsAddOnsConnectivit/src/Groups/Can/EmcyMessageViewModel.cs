/*
 * Turns one CAN emergency message into display strings for a list row: node id, time of day, a
 * short description and a four-line long description. All values are computed once in the
 * constructor and exposed as read-only properties.
 */
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.Can
{
    public class EmcyMessageViewModel
    {
        public EmcyMessageViewModel(EmcyMessage emcyMessage)
        {
            // A node id of 0 is shown as "-" instead of a number.
            NodeId = emcyMessage.NodeId == 0 ? "-" : emcyMessage.NodeId.ToString();
            TimeStamp = emcyMessage.TimeStamp.ToLongTimeString();

            // If no specific error code is known, the text falls back to the class description (or
            // "unknown") plus the raw 16-bit value. For example, class text D with value 0x8130
            // gives "D (0x8130)".
            Description = emcyMessage.ErrorCode == null
                ? (emcyMessage.ErrorCodeClass?.GetDescription() ?? "unknown") + " (0x" +
                  emcyMessage.ErrorCodeValue.ToString("X4") + ")"
                : emcyMessage.ErrorCode.GetDescription();

            var registerString = "0x" + emcyMessage.ErrorRegister.ToString("X2");
            var messageString = string.Join(" ", emcyMessage.ManufacturerSpecificErrorCode.Select(x => $"0x{x:X2}"));

            // Shifting right by 8 keeps only the high byte to label the class, so 0x8130 is shown
            // as "0x81xx".
            LongDescription = $"Error class: {emcyMessage.ErrorCodeClass?.GetDescription() ?? "unknown"} (0x{emcyMessage.ErrorCodeValue >> 8:X2}xx)" +
                              $"\nError code: {emcyMessage.ErrorCode?.GetDescription() ?? "unknown"} (0x{emcyMessage.ErrorCodeValue:X4})" +
                              $"\nRegister: {registerString}" +
                              $"\nManufacturer: {messageString}";
        }

        public string NodeId { get; }

        public string Description { get; }
        
        public string LongDescription { get; }

        public string TimeStamp { get; }
    }
}
