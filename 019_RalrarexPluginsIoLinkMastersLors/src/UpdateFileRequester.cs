/*
 * Asks the user to pick one .dfu firmware file, starting in a Firmware folder under the working
 * directory, and returns null when the dialog is cancelled.
 */
using System.IO;

using Ralrarex.Common.Devices;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Plugins.IoLinkMasters.Lorsavo
{
    public class UpdateFileRequester : IUpdateFileRequester
    {
        public FileInfo? RequestFile()
        {
            // The start folder depends on the process's current directory, not on where the
            // executable is located.
            var fileSystemDialog = new FileSystemDialog(Path.Combine(Directory.GetCurrentDirectory(), @"Plugins\IoLinkMasters\Lorsavo\Firmware"));
            if (!fileSystemDialog.OpenSelectFile(false, "Firmware (*.dfu)|*.dfu"))
            {
                return null;
            }

            return new FileInfo(fileSystemDialog.Result);
        }
    }
}
