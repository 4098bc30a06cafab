using System.Threading.Tasks;
using Microsoft.Win32;
using Ralrarex.Visuals.Dialogs;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Asks for the file with the Windows save dialog and writes the stream into it.
/// </summary>
public class SaveFileSystemDialog : ISaveFileSystemDialog
{
    public async Task<bool> ShowFileDialogAndSaveFile(string filter, string title, string fileName, MemoryStream memoryStream)
    {
        var dialog = new SaveFileDialog { Filter = filter, Title = title, FileName = fileName };
        if (dialog.ShowDialog() != true)
        {
            return false;
        }

        await using var file = File.Create(dialog.FileName);
        memoryStream.Position = 0;
        await memoryStream.CopyToAsync(file);
        return true;
    }
}
