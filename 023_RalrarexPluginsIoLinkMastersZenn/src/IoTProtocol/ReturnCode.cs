/*
 * Lists the numeric status codes found in replies; callers cast raw integer codes to this enum,
 * and the multi-port reads treat only Ok (200) as success.
 */
namespace Ralrarex.Plugins.IoLinkMasters.Zennetra.IoTProtocol
{
    public enum ReturnCode : int
    {
        Ok = 200,
        OkButRestartRequired = 230,
        OkButBlockRequestNotFinished = 231,
        DataAcceptedButChangedInternally = 232,
        IpSettingsChanged = 233,
        InvalidRequest = 400,
        ForbiddenRequest = 403,
        InternalServerError = 500,
        ServiceNotAvailable = 503,
        RequestedDataInvalid = 530,
        IoLinkError = 531,
        SpsConnectionError = 532
    }
}
