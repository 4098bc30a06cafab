/*
 * Slope group for the longitudinal axis: it passes false as the lateral flag to the shared base
 * and supplies its sorting index and title.
 */
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.Slope;

public sealed class SlopeLongitudinalGroupViewModel : SlopeGroupBaseViewModel
{
    public SlopeLongitudinalGroupViewModel(int sortingIndex, IDeviceModelManager deviceModelManager, bool addResolutionParameter = false)
        : base(deviceModelManager, false, addResolutionParameter)
    {
        SortingIndex = sortingIndex;
    }

    public override string DisplayName => GroupTitles.SlopeLongitudinal;
}
