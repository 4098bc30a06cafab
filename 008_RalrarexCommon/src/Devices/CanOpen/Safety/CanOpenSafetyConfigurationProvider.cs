using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Ralrarex.Common.Devices.CanOpen.Variables;

namespace Ralrarex.Common.Devices.CanOpen.Safety;

/// <summary>
/// The configurations of a node's three SRDOs from their communication parameters (CiA 304:
/// 1301h to 1303h, COB-ID of the normal frame at sub-index 5, of the inverted frame at 6), read from
/// the device and followed as the program writes them.
/// </summary>
public class CanOpenSafetyConfigurationProvider : ICanOpenSafetyConfigurationProvider
{
    private const int FirstSrdoIndex = 0x1301;
    private readonly ISdoService _sdoService;
    private readonly SrdoConfiguration[] _configurations = { new(), new(), new() };

    public CanOpenSafetyConfigurationProvider(ISdoService sdoService)
    {
        _sdoService = sdoService;
    }

    public event PropertyChangedEventHandler PropertyChanged;

    public bool SuppressWriteEvent { get; set; }
    public SrdoConfiguration Srdo1Configuration => _configurations[0];
    public SrdoConfiguration Srdo2Configuration => _configurations[1];
    public SrdoConfiguration Srdo3Configuration => _configurations[2];

    public async Task InitFromDevice()
    {
        for (var srdo = 0; srdo < _configurations.Length; srdo++)
        {
            foreach (var subIndex in new[] { 5, 6 })
            {
                try
                {
                    var value = await _sdoService.ReadIndexAsync(FirstSrdoIndex + srdo, subIndex).ConfigureAwait(false);
                    OnWrite(FirstSrdoIndex + srdo, subIndex, value);
                }
                catch (Exception)
                {
                    // The node lacks the SRDO: its COB-IDs stay 0.
                }
            }
        }
    }

    public void OnWrite(int index, int subindex, byte[] value)
    {
        var srdo = index - FirstSrdoIndex;
        if (srdo is < 0 or > 2 || subindex is not (5 or 6))
        {
            return;
        }

        var cobId = (uint)VariableDataConverter.BytesToUInteger(value);
        _configurations[srdo] = subindex == 5
            ? new SrdoConfiguration { CobId1 = cobId, CobId2 = _configurations[srdo].CobId2 }
            : new SrdoConfiguration { CobId1 = _configurations[srdo].CobId1, CobId2 = cobId };
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs($"Srdo{srdo + 1}Configuration"));
    }
}
