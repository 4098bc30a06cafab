/*
 * Creates a file system dialog, optionally starting at startPath.
 */
namespace Ralrarex.Visuals.Dialogs;

public interface IFileSystemDialogFactory {
    IFileSystemDialog CreateDialog(string startPath = null);
}
