/*
 * Lists operating-manual links, one per device variant of the selected IO-Link sensor, in the
 * sensor connection topology document. UpdateCurrentItem records the sensor's vendor and device
 * IDs and fills Links from its IODD. An IoddAddedEvent delivered on the UI thread refreshes Links
 * only when its IDs match the recorded ones. The group is visible only while Links has entries,
 * and OpenUri hands a chosen link to the process runner.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.IoLink;
using Ralrarex.Common.Import.IoLink;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.LorsavoUri;
using Ralrarex.Common.Services.Update;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.AddOns.Connectivity.Docs.DeviceSummary;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Groups;

public class OperatingManualsGroupViewModel : GroupContentViewModelBase, IHandle<IoddAddedEvent>
{
    private readonly ILorsavoUriService _lorsavoUriService;

    private readonly IProcessRunner _processRunner;
    /// <summary>
    /// Together with _vendorId, remembers which device the links belong to so later IODD events can
    /// be matched; both are 0 until a sensor has been selected.
    /// </summary>
    private int _deviceId;
    private int _vendorId;

    public RangeObservableCollection<DeviceVariantInfo> Links { get; } = new();

    public OperatingManualsGroupViewModel(
        ILorsavoUriService lorsavoUriService,
        IEventAggregator eventAggregator,
        IProcessRunner processRunner)
    {
        DisplayName = "Operating Manuals";
        _lorsavoUriService = lorsavoUriService ?? throw new ArgumentNullException(nameof(lorsavoUriService));
        _processRunner = processRunner;

        eventAggregator.SubscribeOnUIThread(this);
    }

    public override int SortingIndex => 11;

    public void Handle(IoddAddedEvent message)
    {
        // Only events for the remembered device are applied; visibility is recomputed because the
        // new IODD may yield links where there were none.
        if (message.Iodd.VendorId == _vendorId && message.Iodd.DeviceId == _deviceId)
        {
            UpdateLinks(message.Iodd.DeviceVariants);
            IsVisible = Links.Count > 0;
        }
    }

    public override bool IsGroupAssociatedWith(IItemModelContainer item, IDocViewModel doc)
    {
        return doc is SensorConnectionTopologyDocViewModel && item.ItemModel is IIoLinkSensor;
    }

    public override void UpdateCurrentItem(IItemModelContainer item)
    {
        // Non-sensor items return early, so the previous links, remembered IDs and visibility stay
        // as they were.
        if (item.ItemModel is not IIoLinkSensor sensor)
        {
            return;
        }

        SetIoddInfoFromSensor(sensor);

        if (sensor.HasIodd)
        {
            UpdateLinks(sensor.IoddExt.Iodd.DeviceVariants);
        }
        else
        {
            // A sensor without an IODD gets an empty list, which hides the group through the
            // visibility check below.
            Links.Clear();
        }

        IsVisible = Links.Count > 0;
    }

    public void OpenUri(DeviceVariantInfo deviceVariantInfo)
    {
        // The stored URI, including its fragment, is passed unchanged to the process runner with a
        // null second argument.
        _processRunner.RunProcess(deviceVariantInfo.Uri, null);
    }

    private void SetIoddInfoFromSensor(IIoLinkSensor sensor)
    {
        _vendorId = sensor.VendorId;
        _deviceId = sensor.DeviceId;
    }

    private void UpdateLinks(List<DeviceVariant> deviceVariants)
    {
        var variantInfos = new List<DeviceVariantInfo>();
        // Each variant's ProductId is resolved to an English-language URI; variants that resolve
        // to null or empty are skipped, so Links can have fewer entries than there are variants.
        foreach (var deviceVariant in deviceVariants)
        {
            var uri = _lorsavoUriService.Resolve(
                deviceVariant.ProductId, LanguageEnum.English);

            if (!string.IsNullOrEmpty(uri))
            {
                // The fragment is appended to every resolved URI, so a resolved "X" is stored as
                // "X#downloadid".
                variantInfos.Add(new(deviceVariant.Name, uri + "#downloadid"));
            }
        }

        // The new entries are collected first, so the collection is cleared and refilled in one
        // AddRange call only after all URIs are resolved.
        Links.Clear();

        Links.AddRange(variantInfos);
    }

    public Task HandleAsync(IoddAddedEvent message, CancellationToken cancellationToken)
    {
        Handle(message);

        return Task.CompletedTask;
    }
}
