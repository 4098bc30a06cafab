/*
 * View model for the firmware update dialog, holding the warning text for a given COM port and
 * opening a Drivers folder that sits beside the plugin's assembly.
 */
using System.Diagnostics;
using System.IO;
using System.Reflection;
using Caliburn.Micro;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo.Dialogs
{
    public class FirmwareUpdateDialogViewModel : Screen
    {
        public FirmwareUpdateDialogViewModel(string comPort)
        {
            // The text is built once here with the port name inserted; Message has no setter, so
            // it stays fixed afterwards.
            Message = $"The IO-Link master connected to {comPort} will be disconnected to run the " +
                      $"firmware update. Please make sure that\n {char.ConvertFromUtf32(8226)} no device is " +
                      $"connected to the master and\n {char.ConvertFromUtf32(8226)} the master is not physically " +
                      $"disconnected during the update process.\nAfter the update process, the connection will be " +
                      $"re-established.";
        }

        public string Message { get; }

        public void OpenDriverLocation()
        {
            // Uses the location of the assembly that holds this type, so the folder follows
            // wherever the plugin was loaded from.
            var assemblyFile = new FileInfo(Assembly.GetAssembly(typeof(FirmwareUpdateDialogViewModel)).Location);

            // DirectoryName is null for a root path, and then nothing is opened.
            if (assemblyFile.DirectoryName != null) {
                Process.Start(Path.Combine(assemblyFile.DirectoryName, "Drivers"));
            }
        }
    }
}
