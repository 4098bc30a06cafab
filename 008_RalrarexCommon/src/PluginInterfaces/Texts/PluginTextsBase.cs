using Ralrarex.Common.Devices;
using Ralrarex.Common.Devices.CanOpen;
using Ralrarex.Common.Devices.IoLink;

namespace Ralrarex.Common.PluginInterfaces.Texts;

/// <summary>
/// The type argument T only identifies which add-on these texts belong to; IsTextFor compares
/// against it.
/// </summary>
public abstract class PluginTextsBase<T> : IPluginTexts
{
    protected List<ErrorDescription> _errorDescriptions;

    /// <inheritdoc cref="IPluginTexts.GetPluginTitle" />
    public virtual string GetPluginTitle(ISensor sensor)
    {
        //By default return the name of the sensor. PluginTexts subclasses can override this method to return a different title.
        return sensor?.Identity?.Name;
    }


    /// <inheritdoc cref="IPluginTexts.GetSidebarTitle" />
    public virtual string GetSidebarTitle(ISensor sensor)
    {
        // A null sensor gives the generic "Add-on" title instead of a device name.
        return sensor != null ? CreateAddOnName(GetDeviceName(sensor)) : "Add-on";
    }

    /// <inheritdoc cref="IPluginTexts.GetToolTip" />
    public string GetToolTip(ISensor sensor)
    {
        return sensor != null ? " Open " + GetDeviceName(sensor) + " Add-on" : "Add-on";
    }

    public bool IsTextFor<T1>()
    {
        // Requires an exact type match, so a derived or base type of T does not count.
        return typeof(T1) == typeof(T);
    }

    /// <inheritdoc cref="IPluginTexts.GetErrorDescriptions" />
    public IEnumerable<ErrorDescription> GetErrorDescriptions()
    {
        // The list stays null until first requested, so a subclass override of
        // InitializeErrorDescriptions runs at most once per instance.
        if (_errorDescriptions == null)
        {
            //This is lazy on purpose, so that no translations are loaded until the getter is used.
            InitializeErrorDescriptions();
        }

        return _errorDescriptions;
    }


    /// <summary>
    ///     Intializes the Errror Descriptions for the Plugin, which consists of an errorCode, a message (description) and
    ///     additional information
    /// </summary>
    protected virtual void InitializeErrorDescriptions()
    {
        // Overrides must assign the list; leaving it null makes the getter return null and retry
        // on every call.
        _errorDescriptions = new List<ErrorDescription>();
    }

    private string CreateAddOnName(string deviceName)
    {
        // Names longer than 7 characters are cut to 6 plus an ellipsis, e.g. "Pressure12" becomes
        // "Pressu... Add-on", while "Gauge" becomes "Gauge Add-on".
        return deviceName.Length > 7 ? deviceName[..6] + "... Add-on" : deviceName + " Add-on";
    }

    protected virtual string GetDeviceName(ISensor sensor)
    {
        // CANopen devices take their name from the EDS product name and IO-Link sensors from the
        // IODD, before falling back to the identity name.
        if (sensor is ICanOpenDevice canOpenDevice)
        {
            return canOpenDevice.Eds.DeviceInfo.ProductName;
        }

        if (sensor is IIoLinkSensor ioLinkSensor)
        {
            return ioLinkSensor.IoddExt.Iodd.DeviceName;
        }

        return sensor.Identity.Name;
    }
}
