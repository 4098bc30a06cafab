using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

/// <summary>
/// Unifies CHANNEL_SELECTION param in Triple and TOF.
/// In addition, it allows an IRRELEVANT state, which is used for linking and as a user can neither read nor write this param.
/// * STAIR does not have SSC type param.
/// </summary>
public enum SscType {
    [Description("SSC 1")]
    Ssc1,

    [Description("SSC 2")]
    Ssc2,

    [Description("SSC 3")]
    Ssc3,

    [Description("SSC 4")]
    Ssc4,

    [Description("Switch 1")]
    Switch1,

    [Description("Switch 2")]
    Switch2,

    [Description("Switch 1 & 2")]
    Switch1And2,
    /// <summary>
    /// No Description, so this value has no display text; it serves for linking only and is never
    /// read or written by the user.
    /// </summary>
    Irrelevant,

    [Description("SSC 2 & 3")]
    Ssc2Ssc3,
}
