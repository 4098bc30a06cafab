/*
 * Carries only a file name, returned by an IODD update check.
 */
namespace Ralrarex.Backend.Contracts
{
    public class IoLinkSensorInfo
    {
        public string FileName { get; set; }
    }
}
