/*
 * Shows a save dialog for a memory stream's contents and completes with a bool.
 */
using System.IO;

namespace Ralrarex.Visuals.Dialogs;

public interface ISaveFileSystemDialog {
    Task<bool> ShowFileDialogAndSaveFile(string filter, string title, string fileName, MemoryStream memoryStream);
}
