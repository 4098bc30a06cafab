using Ralrarex.Common.Devices.CanOpen;

namespace Ralrarex.Visuals.UserControls.CanOpen
{
    /// <summary>
    /// A block the device stores by itself: nothing to press.
    /// </summary>
    public sealed class StoreAutonomouslyViewModel : ParameterBlockStepViewModel
    {
        public StoreAutonomouslyViewModel(IParameterBlock parameterBlock) : base(parameterBlock, "Stored autonomously")
        {
        }
    }
}
