using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// A block the device does not store.
    /// </summary>
    public sealed class StoreNotSupportedViewModel : ParameterBlockStepViewModel
    {
        public StoreNotSupportedViewModel(IParameterBlock parameterBlock) : base(parameterBlock, "Store not supported")
        {
        }
    }
}
