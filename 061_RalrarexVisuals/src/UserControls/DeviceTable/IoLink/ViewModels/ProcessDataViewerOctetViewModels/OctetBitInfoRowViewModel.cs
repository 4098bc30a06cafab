/*
 * Builds the header row for one octet, with one column per bit that pairs a bit number with its
 * absolute bit offset.
 */
using Caliburn.Micro;
using Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels.ColumnViewModels;

namespace Ralrarex.Visuals.UserControls.DeviceTable.IoLink.ViewModels.ProcessDataViewerOctetViewModels;

public class OctetBitInfoRowViewModel : PropertyChangedBase
{
    public BindableCollection<OctetBitInfoColumnViewModel> ColumnItems { get; } = new();

    public OctetBitInfoRowViewModel(int startBitOffset, int numberOfBitsInOctet)
    {
        for (var i = 0; i < numberOfBitsInOctet; i++)
        {
            // Offsets rise to startBitOffset while bit numbers fall from 7. Start 15 with 8 bits
            // gives offsets 8 to 15 against bits 7 to 0, and fewer bits still begin at bit 7.
            var currentBitOffset = startBitOffset - (numberOfBitsInOctet - 1 - i);
            var currentBitNumber = 7 - i;
            ColumnItems.Add(new OctetBitInfoColumnViewModel(currentBitNumber, currentBitOffset.ToString()));
        }
    }
}
