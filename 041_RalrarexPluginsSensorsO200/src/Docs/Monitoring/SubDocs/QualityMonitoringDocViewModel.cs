/*
 * Monitoring view of quality data, built on the shared quality document base with chart and
 * help-tip services and flagged as a monitoring document. Attach turns on device access
 * restriction for the group member, and Detach turns it off again; a null member is ignored.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Plugins.Sensors.O200.Docs.Bases;
using Ralrarex.Visuals.ChartArea;
using Ralrarex.Visuals.ChartArea.Types.Interfaces;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Groups.Interfaces;
using Caliburn.Micro;
using Ralrarex.Common.HelpTip;

namespace Ralrarex.Plugins.Sensors.O200.Docs.Monitoring.SubDocs;

public sealed class QualityMonitoringDocViewModel : QualityDocViewModelBase, 
    IGroupAware<IHaveDeviceAccessRestriction>
{
    public QualityMonitoringDocViewModel(IDeviceModelManager deviceModelManager, IChartAreaFactory chartAreaFactory, IHelpTipService helpTipService)
        : base(deviceModelManager, chartAreaFactory, helpTipService)
    {
        IsMonitoringDoc = true;
    }

    /// <summary>
    /// Restriction stays on until the matching Detach call, so Attach and Detach must come in
    /// pairs.
    /// </summary>
    public void Attach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(true);
    }

    public void Detach(IHaveDeviceAccessRestriction instance)
    {
        instance?.RestrictDeviceAccess(false);
    }
}
