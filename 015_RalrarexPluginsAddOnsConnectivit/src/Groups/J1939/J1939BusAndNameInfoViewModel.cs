/*
 * Shows the bus configuration and ISO NAME fields of the J1939 device selected in a device
 * topology document, together with the latest DM01 diagnostic message that device reports.
 * UpdateCurrentItem moves the DtcReceived subscription to the newly selected device, formats the
 * baud rate and address from its configuration, converts each NAME field with ToString, and clears
 * the DTC text. Sensor_DtcReceived then fills Dtc and DtcToolTip from each incoming message.
 * Dispose removes the subscription from the last device.
 */
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.J1939.Device.Interfaces;
using Ralrarex.Common.J1939.Protocol.Application;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs;
using Ralrarex.Common.J1939.Device;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups.J1939;

public class J1939BusAndNameInfoViewModel : GroupContentViewModelBase
{
    public override string DisplayName => "Bus configuration / ISO Name";

    #region ConfigurationProperties
    private string _address;

    private string _arbitraryAddressCapable;

    private string _baudRate;

    private string _dtc;

    private string _dtcToolTip;

    private string _ecuInstance;

    private string _function;

    private string _functionInstance;

    private string _identityNumber;

    private string _industryGroup;

    private string _manufacturerCode;

    /// <summary>
    /// Holds the device whose DtcReceived event is subscribed, so the handler can be removed on
    /// reselection and in Dispose.
    /// </summary>
    private IJ1939Device _sensor;

    private string _vehicleSystem;

    private string _vehicleSystemInstance;
    #endregion

    #region IdentityNameProperties

    public string BaudRate
    {
        get { return _baudRate; }
        set { Set(ref _baudRate, value); }
    }

    public string Address
    {
        get { return _address; }
        set { Set(ref _address, value); }
    }

    public string ArbitraryAddressCapable
    {
        get { return _arbitraryAddressCapable; }
        set { Set(ref _arbitraryAddressCapable, value); }
    }

    public string IndustryGroup
    {
        get { return _industryGroup; }
        set { Set(ref _industryGroup, value); }
    }

    public string VehicleSystem
    {
        get { return _vehicleSystem; }
        set { Set(ref _vehicleSystem, value); }
    }

    public string VehicleSystemInstance
    {
        get { return _vehicleSystemInstance; }
        set { Set(ref _vehicleSystemInstance, value); }
    }

    public string Function
    {
        get { return _function; }
        set { Set(ref _function, value); }
    }

    public string FunctionInstance
    {
        get { return _functionInstance; }
        set { Set(ref _functionInstance, value); }
    }

    public string EcuInstance
    {
        get { return _ecuInstance; }
        set { Set(ref _ecuInstance, value); }
    }

    public string ManufacturerCode
    {
        get { return _manufacturerCode; }
        set { Set(ref _manufacturerCode, value); }
    }

    public string IdentityNumber
    {
        get { return _identityNumber; }
        set { Set(ref _identityNumber, value); }
    }

    public string Dtc
    {
        get { return _dtc; }
        set { Set(ref _dtc, value); }
    }

    public string DtcToolTip
    {
        get { return _dtcToolTip; }
        set { Set(ref _dtcToolTip, value); }
    }
    #endregion

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        if (doc is not J1939DeviceTopologyDocViewModel)
        {
            return false;
        }

        return true;
    }

    public override void Dispose()
    {
        if (_sensor != null)
        {
            _sensor.DtcReceived -= Sensor_DtcReceived;
        }

        base.Dispose();
    }
    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        base.UpdateCurrentItem(item);

        // The old device is unsubscribed before _sensor is reassigned, so after switching from one
        // device to another only the new device's messages update the fields.
        if (_sensor != null)
        {
            _sensor.DtcReceived -= Sensor_DtcReceived;
        }

        // Reads CurrentItem, which the base call above has just set from item.
        _sensor = CurrentItem?.ItemModel as IJ1939Device;

        // When the new item is not a J1939 device, every displayed field keeps the previous
        // device's values.
        if (_sensor == null)
        {
            return;
        }

        _sensor.DtcReceived += Sensor_DtcReceived;

        // The DTC subscription is already in place here, so a device without a J1939DeviceIdentity
        // still updates Dtc while the other fields stay as they were.
        if (_sensor.Identity is not J1939DeviceIdentity identity)
        {
            return;
        }

        var configuration = _sensor.Configuration;

        // With no configuration, the method returns before any field is written, including the
        // NAME fields and the DTC text.
        if (configuration == null) return;
        // A null baud rate shows as an empty string; otherwise the enum value's description text
        // from EnumUtils is shown.
        BaudRate = configuration.BaudRate == null ? "" : EnumUtils.GetDescription(configuration.BaudRate);
        // "X" has no width, so address 5 shows as "0x5", unlike the padded two-digit form in the
        // address settings group.
        Address = "0x" + configuration.Address.ToString("X");

        ArbitraryAddressCapable = identity.DeviceName.ArbitraryAddressCapable.ToString();
        IndustryGroup = identity.DeviceName.IndustryGroup.ToString();
        VehicleSystem = identity.DeviceName.VehicleSystem.ToString();
        VehicleSystemInstance = identity.DeviceName.VehicleSystemInstance.ToString();
        Function = identity.DeviceName.Function.ToString();
        FunctionInstance = identity.DeviceName.FunctionInstance.ToString();
        ManufacturerCode = identity.DeviceName.ManufacturerCode.ToString();
        IdentityNumber = identity.DeviceName.IdentityNumber.ToString();
        // Clearing these hides the previous device's DTC; a new value appears only with the next
        // DM01 message.
        Dtc = null;
        DtcToolTip = null;
    }

    private void Sensor_DtcReceived(object sender, DtcReceivedEventArgs e)
    {
        // For example, Spn 100 received at 14:03:07 shows "SPN: 100  (14:03:07)".
        Dtc = $"SPN: {e.Dm01Message.Spn}  ({e.PduTimeStamp:HH:mm:ss})";
        // One line per item: the lamp states in two-digit hex, the SPN in five-digit hex plus
        // decimal (100 gives "0x00064 (100)"), the FMI in two-digit hex plus decimal, then the
        // occurrence count and the receive time.
        DtcToolTip = $"Lamp status: 0x{e.Dm01Message.LampState:X2}\n" + $"Flash Lamp status: 0x{e.Dm01Message.FlashLampState:X2}\n" +
                     $"SPN: 0x{e.Dm01Message.Spn:X5} ({e.Dm01Message.Spn})\n" + $"FMI: 0x{e.Dm01Message.Fmi:X2} ({e.Dm01Message.Fmi})\n" +
                     $"Occurrence Count: {e.Dm01Message.Count}\n" + $"Receive Time: {e.PduTimeStamp:HH:mm:ss}\n";
    }
}
