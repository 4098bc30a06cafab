using System;
using System.IO.Compression;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Ralrarex.Backend.Contracts;
using Ralrarex.Common.Interfaces;

namespace Ralrarex.Ui.Services.OfflineLogin;

/// <summary>
/// The request holds the registration data and this machine's fingerprint, which the offline login
/// token is bound to, in the file request.json of a ZIP file.
/// </summary>
public class OfflineAccountRequestService : IOfflineAccountRequestService
{
    public const string RequestFileName = "request.json";

    private readonly ISystemIdGenerator _systemIdGenerator;

    public OfflineAccountRequestService(ISystemIdGenerator systemIdGenerator)
    {
        _systemIdGenerator = systemIdGenerator;
    }

    public Task<MemoryStream> CreateRequestFile(RegistrationDto registration)
    {
        var request = new
        {
            Registration = registration,
            MachineFingerPrint = _systemIdGenerator.GetSystemId(),
            RequestDate = DateTime.UtcNow
        };

        var stream = new MemoryStream();
        using (var zip = new ZipArchive(stream, ZipArchiveMode.Create, true))
        {
            using var writer = new StreamWriter(zip.CreateEntry(RequestFileName).Open(), Encoding.UTF8);
            writer.Write(JsonConvert.SerializeObject(request, Formatting.Indented));
        }

        stream.Position = 0;
        return Task.FromResult(stream);
    }
}
