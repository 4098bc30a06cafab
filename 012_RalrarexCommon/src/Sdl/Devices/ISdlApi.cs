/*
 * Device API contract that adds a UDS service layer and open and close calls.
 */
namespace Ralrarex.Common.Sdl.Devices;

using Lorsavo.Sdl.SdlClientLibrary.Uds;
using Ralrarex.Common.Devices;

public interface ISdlApi : IDeviceApi
{
    IServiceLayer ServiceLayer { get; }

    void Open();

    void Close();
}
