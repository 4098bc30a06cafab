/*
 * Two set points, each with a full Title and a short Description label.
 */
using System.ComponentModel;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.SetPointSelection;

public enum SetPointType {
    [Title("Set Point 1"), Description("SP 1")]
    SetPoint1,

    [Title("Set Point 2"), Description("SP 2")]
    SetPoint2,
}
