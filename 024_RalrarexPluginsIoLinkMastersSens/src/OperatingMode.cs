/*
 * Mode values that Protocol.SetMode sends as the single data byte of a ModeChange request.
 */
namespace Ralrarex.Plugins.IoLinkMasters.SensControl;

internal enum OperatingMode
{
    Inactive = 1,
    Com1 = 2,
    Com2 = 3,
    Com3 = 4,
    ComLost = 5,
    EstablishCom = 6,
    Fallback = 90,
    Startup = 151,
    ProcessDataOutputOperate = 152,
    Operate = 153,
    PreOperate = 154,
    OperateWithSameDevice = 169
}
