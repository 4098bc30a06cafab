/*
 * Attaches the address-range start and end parameters to a device model, plus the default-address
 * parameter unless the constructor asked to leave it out.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.R600V.Parameters.Address;
using DeviceModelAdditionBase = Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.DeviceModelAdditionBase;

namespace Ralrarex.Plugins.Sensors.R600V.DeviceModels.Addition;

public class AddressAddition : DeviceModelAdditionBase
{
    private readonly bool _withOutDefaultAddress;

    public AddressAddition(
        bool withOutDefaultAddress = false
    )
    {
        _withOutDefaultAddress = withOutDefaultAddress;
    }

    public override void AttachParameters()
    {
        AttachParameter<AddressRangeStartParameter>();
        AttachParameter<AddressRangeEndParameter>();

        // With the default false all three parameters are attached; passing true attaches only the
        // two range parameters.
        if (_withOutDefaultAddress == false)
        {
            AttachParameter<DefaultAddressParameter>();
        }
    }
}
