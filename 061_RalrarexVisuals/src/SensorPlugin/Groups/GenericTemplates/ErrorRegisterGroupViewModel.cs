/*
 * Shows the device's error register as a single bit-field indicator component. Unlike the encoder
 * groups, it takes no association condition and keeps the base class's association behaviour. It
 * also reads no supported-bits mask, because the component is given the whole parameter.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.SensorPlugin.Groups.ElementaryComponents;
using Ralrarex.Visuals.SensorPlugin.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates
{
    public sealed class ErrorRegisterGroupViewModel : DeviceGroupBaseViewModel<IDeviceModel>
    {
        public ErrorRegisterGroupViewModel(
            IDeviceModelManager deviceModelManager,
            IHelpTipServiceAllocator helpTipServiceAllocator,
            string? helpId = null,
            int sortingIndex = 1)
            : base(deviceModelManager)
        {
            // The sortingIndex parameter defaults to 1, and helpId is optional.
            SortingIndex = sortingIndex;
            if (!helpId.IsNullOrEmpty())
            {
                helpTipServiceAllocator.Assign(this, helpId!);
            }
        }

        public override string DisplayName => GroupTitles.ErrorRegister;

        public override bool IsOnAlternativePane => true;

        protected override void InitializeDeviceGroupComponents()
        {
            // When the device model lacks this parameter, nothing is added and the group is left
            // with no components.
            if (DeviceModel.HasParameter<ErrorRegisterParameter>())
            {
                AddComponent(new DeviceGroupBitFieldParameterIndicatorsViewModel(DeviceModel.GetParameter<ErrorRegisterParameter>()));
            }
        }
    }
}
