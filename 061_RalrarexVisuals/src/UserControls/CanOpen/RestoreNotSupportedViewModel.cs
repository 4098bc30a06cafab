using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// A block the device does not restore.
    /// </summary>
    public sealed class RestoreNotSupportedViewModel : ParameterBlockStepViewModel
    {
        public RestoreNotSupportedViewModel(IParameterBlock parameterBlock) : base(parameterBlock, "Restore not supported")
        {
        }
    }
}
