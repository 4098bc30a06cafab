/*
 * Supplies the readable title and advice shown for each device error code of the
 * EAMxxxDeviceModel580RS model. The base text class drives the setup and calls the overridden
 * InitializeErrorDescriptions, which extends the shared _errorDescriptions collection with this
 * encoder's codes. A host that looks up a reported code there gets the matching title and the text
 * telling the user what to do.
 */
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Plugins.Sensors.EAMxxx;
using static Ralrarex.Plugins.Sensors.EAMxxx.SensorPlugin;

namespace Ralrarex.Plugins.Sensors.EAMxxx
{
    /// <summary>
    /// The generic argument ties these texts to one device model, so each supported model needs its
    /// own texts class.
    /// </summary>
    public class SafetyEncoderPluginTexts : PluginTextsBase<EAMxxxDeviceModel580RS>
    {
        /// <summary>
        /// Runs once while the texts are set up; every entry is written in code, so a new device
        /// code needs a new line here.
        /// </summary>
        protected override void InitializeErrorDescriptions()
        {
            // The base call must come first so that the common descriptions stay in the collection
            // and this model's entries are added after them.
            base.InitializeErrorDescriptions();

            // Each entry pairs a 16-bit code with a short title and an advice text; for example, a
            // reported 0x3110 shows "External Power Supply Warning" with the 48 VDC limit.
            _errorDescriptions.Add(new ErrorDescription(0x3110, "External Power Supply Warning", "Please check the  external power supply voltage. The max. voltage shall be below 48 VDC."));
            _errorDescriptions.Add(new ErrorDescription(0x3200, "Internal Voltage Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x3201, "Battery Monitoring Warning", "Battery of the Multiturn system is nearly empty. Absolute position can be incorrect after restart, encoder should to be replaced in the next days."));
            _errorDescriptions.Add(new ErrorDescription(0x5000, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5050, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5051, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5052, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5100, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5101, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5102, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5103, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5104, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x5200, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x6100, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x6101, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            _errorDescriptions.Add(new ErrorDescription(0x6102, "Manufacturer Specific Error", "Please contact Lorsavo support team"));
            // Several codes reuse one text: 0x3201, 0xFF01 and 0xFF05 all give the battery "nearly
            // empty" warning, while 0xFF02 and 0xFF06 give the battery "empty" error, so changing
            // one of these texts means changing every copy.
            _errorDescriptions.Add(new ErrorDescription(0xFF01, "Battery Monitoring Warning", "Battery of the Multiturn system is nearly empty. Absolute position can be incorrect after restart, encoder should to be replaced in the next days."));
            _errorDescriptions.Add(new ErrorDescription(0xFF02, "Battery Monitoring Error", "Battery of the Multiturn system is empty. Absolute position can be incorrect after restart. The safe position (SRDO) is no longer available. The encoder must be replaced."));
            _errorDescriptions.Add(new ErrorDescription(0xFF04, "Internal Position Failure", "The encoder must be replaced"));
            _errorDescriptions.Add(new ErrorDescription(0xFF05, "Battery Monitoring Warning", "Battery of the Multiturn system is nearly empty. Absolute position can be incorrect after restart, encoder should to be replaced in the next days."));
            _errorDescriptions.Add(new ErrorDescription(0xFF06, "Battery Monitoring Error", "Battery of the Multiturn system is empty. Absolute position can be incorrect after restart. The safe position (SRDO) is no longer available. The encoder must be replaced."));
            _errorDescriptions.Add(new ErrorDescription(0xFF07, "Internal Initialization Failure", "The encoder must be replaced"));
            // The two highest codes mark injected errors, 0xFFFE as a warning and 0xFFFF as an
            // alarm, so they can be told apart from real faults.
            _errorDescriptions.Add(new ErrorDescription(0xFFFE, "Error Injection", "Error injection has been applied. Dummy warning."));
            _errorDescriptions.Add(new ErrorDescription(0xFFFF, "Error Injection", "Error injection has been applied. Dummy alarm."));
        }
    }
}
