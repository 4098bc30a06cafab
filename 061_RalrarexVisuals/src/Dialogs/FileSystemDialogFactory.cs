namespace Ralrarex.Visuals.Dialogs;

/// <summary>
/// Makes the system's file and folder dialogs (<see cref="FileSystemDialog"/>).
/// </summary>
public class FileSystemDialogFactory : IFileSystemDialogFactory
{
    public IFileSystemDialog CreateDialog(string startPath = null)
    {
        return new FileSystemDialog(startPath);
    }
}
