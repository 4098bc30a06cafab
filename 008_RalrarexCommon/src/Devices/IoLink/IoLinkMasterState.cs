/*
 * Three master states; Offline is the zero default, with Online and Error besides.
 */
namespace Ralrarex.Common.Devices.IoLink
{
    public enum IoLinkMasterState
    {
        Offline,
        Online,
        Error
    }
}
