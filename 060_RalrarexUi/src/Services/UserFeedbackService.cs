/*
 * Zips the ticket directory into the temp folder, passes the ZIP file to the ticket client and
 * parses the returned id as an integer.
 */
using System;
using System.IO.Compression;
using System.Threading.Tasks;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Configuration;
using Ralrarex.Common.Services.UserFeedback;

namespace Ralrarex.Ui.Services;

/// <summary>
/// Sends a ticket directory to the backend as one ZIP file named after the directory.
/// </summary>
public class UserFeedbackService : IUserFeedbackService
{
    private readonly IPathConfiguration _pathConfiguration;
    private readonly ITicketClient _ticketClient;

    public UserFeedbackService(ITicketClient ticketClient, IPathConfiguration pathConfiguration)
    {
        _ticketClient = ticketClient;
        _pathConfiguration = pathConfiguration;
    }

    public async Task<int> Submit(DirectoryInfo ticketDirectory)
    {
        Directory.CreateDirectory(_pathConfiguration.TempPath);
        var zipFile = new FileInfo(Path.Combine(_pathConfiguration.TempPath, ticketDirectory.Name + ".zip"));
        try
        {
            // CreateFromDirectory fails when its target file exists, so a leftover ZIP of the same
            // name is removed first.
            if (zipFile.Exists)
            {
                zipFile.Delete();
            }

            ZipFile.CreateFromDirectory(ticketDirectory.FullName, zipFile.FullName);
            var id = await _ticketClient.CreateTicket(zipFile);
            // An id that is not an integer throws FormatException to the caller.
            return int.Parse(id);
        }
        finally
        {
            // Refresh is needed because FileInfo caches Exists; the ZIP is deleted whether the
            // upload succeeded or threw.
            zipFile.Refresh();
            if (zipFile.Exists)
            {
                zipFile.Delete();
            }
        }
    }
}
