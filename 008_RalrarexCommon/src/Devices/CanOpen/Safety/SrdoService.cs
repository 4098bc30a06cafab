/*
 * Turns the SRDO frame pairs of one node into SrdoIndication events. The constructor builds three
 * handlers from the provider's configurations and then subscribes to the channel. A normal frame
 * is stored under its SRDO number until the inverted frame arrives; the inverted frame takes the
 * stored frame out and decides the result. Any change the provider reports replaces every
 * handler's configuration and rebuilds all subscriptions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Devices.Can;
using Ralrarex.Common.Signals;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// Receives a node's SRDOs (CiA 304): each is sent as a normal frame on its first COB-ID and then
/// the same data inverted bit by bit on its second. A pair whose inverted data does not match gives
/// ApplicationDataInvalid, an inverted frame without its normal one InvalidMessageSequence.
/// </summary>
public class SrdoService : ISrdoService
{
    private readonly ICanChannel _canChannel;
    private readonly int _nodeId;
    private readonly ICanOpenSafetyConfigurationProvider _configurationProvider;
    private readonly List<IDisposable> _subscriptions = new();
    /// <summary>
    /// Holds the latest normal frame per SRDO number that no inverted frame has used yet; a second
    /// normal frame that arrives before an inverted one overwrites the first.
    /// </summary>
    private readonly Dictionary<int, Sample<CanFrame>> _normalFrames = new();

    public SrdoService(ICanChannel canChannel, int nodeId, ICanOpenSafetyConfigurationProvider configurationProvider)
    {
        _canChannel = canChannel;
        _nodeId = nodeId;
        _configurationProvider = configurationProvider;
        Srdos = new[]
        {
            new SrdoHandler(1, configurationProvider.Srdo1Configuration), new SrdoHandler(2, configurationProvider.Srdo2Configuration),
            new SrdoHandler(3, configurationProvider.Srdo3Configuration)
        };
        configurationProvider.PropertyChanged += ConfigurationProvider_PropertyChanged;
        // This must run after Srdos is assigned, because Subscribe reads the handlers' COB-IDs.
        Subscribe();
    }

    public event EventHandler<SrdoIndicationEventArgs> SrdoReceived;

    public IEnumerable<SrdoHandler> Srdos { get; }

    public void Dispose()
    {
        _configurationProvider.PropertyChanged -= ConfigurationProvider_PropertyChanged;
        _subscriptions.ForEach(s => s.Dispose());
    }

    private void Subscribe()
    {
        lock (_subscriptions)
        {
            // The old subscriptions are disposed first so that a changed COB-ID does not leave the
            // old filters delivering frames; the lock keeps two rebuilds from interleaving.
            _subscriptions.ForEach(s => s.Dispose());
            _subscriptions.Clear();
            // An SRDO whose normal COB-ID is 0 gets no subscriptions at all. This is the state the
            // provider leaves when the node lacks that SRDO.
            foreach (var srdo in Srdos.Where(s => s.Configuration.CobId1 != 0))
            {
                _subscriptions.Add(_canChannel.Subscribe(sample => Normal(srdo.SrdoNumber, sample), new CanMessageIdFilter(srdo.Configuration.CobId1)));
                _subscriptions.Add(_canChannel.Subscribe(sample => Inverted(srdo.SrdoNumber, sample), new CanMessageIdFilter(srdo.Configuration.CobId2)));
            }
        }
    }

    private void Normal(int srdoNumber, Sample<CanFrame> sample)
    {
        lock (_normalFrames)
        {
            _normalFrames[srdoNumber] = sample;
        }
    }

    private void Inverted(int srdoNumber, Sample<CanFrame> sample)
    {
        Sample<CanFrame> normal;
        lock (_normalFrames)
        {
            // Removing the frame means each normal frame pairs with at most one inverted frame; a
            // second inverted frame in a row finds nothing and reports InvalidMessageSequence.
            _normalFrames.Remove(srdoNumber, out normal);
        }

        // Example: normal data {0x12, 0xF0} with inverted {0xED, 0x0F} passes because (byte)~0xED
        // is 0x12 and (byte)~0x0F is 0xF0, which gives SrdoReceived. A length difference or any
        // byte that does not match gives ApplicationDataInvalid.
        var type = normal == null
            ? SrdoIndicationType.InvalidMessageSequence
            : normal.Value.Data.Length == sample.Value.Data.Length && normal.Value.Data.Zip(sample.Value.Data).All(b => b.First == (byte)~b.Second)
                ? SrdoIndicationType.SrdoReceived
                : SrdoIndicationType.ApplicationDataInvalid;
        var frames = normal == null ? new[] { sample.Value } : new[] { normal.Value, sample.Value };
        // The indication takes the inverted frame's acquisition time and is raised inside the
        // channel's subscription callback.
        SrdoReceived?.Invoke(this, new SrdoIndicationEventArgs(new SrdoIndication(sample.AcquisitionTime, _nodeId, srdoNumber, type, frames)));
    }

    private void ConfigurationProvider_PropertyChanged(object sender, PropertyChangedEventArgs e)
    {
        var configurations = new[] { _configurationProvider.Srdo1Configuration, _configurationProvider.Srdo2Configuration, _configurationProvider.Srdo3Configuration };
        foreach (var srdo in Srdos)
        {
            // SRDO numbers 1 to 3 map to array positions 0 to 2.
            srdo.UpdateConfiguration(configurations[srdo.SrdoNumber - 1]);
        }

        Subscribe();
    }
}
