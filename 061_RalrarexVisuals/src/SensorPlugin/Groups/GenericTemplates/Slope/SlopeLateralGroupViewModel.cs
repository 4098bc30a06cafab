/*
 * Slope group for the lateral axis: it passes true as the lateral flag to the shared base and
 * supplies its sorting index and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

public sealed class SlopeLateralGroupViewModel : SlopeGroupBaseViewModel
{
    public SlopeLateralGroupViewModel(int sortingIndex, IDeviceModelManager deviceModelManager, bool addResolutionParameter = false)
        : base(deviceModelManager, true, addResolutionParameter)
    {
        SortingIndex = sortingIndex;
    }

    public override string DisplayName => GroupTitles.SlopeLateral;
}
