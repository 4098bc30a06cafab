/*
 * States of a safety signature parameter, from missing to valid or not required, with user text in
 * each Description attribute.
 */
using System.ComponentModel;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.CanSafety;

public enum SignatureParameterState {
    [Description("Please enter signature from Safety CRC Tool")]
    Missing,

    [Description("Validation required")]
    Required,

    [Description("Signature is not valid")]
    Incorrect,

    [Description("Signature is valid")]
    Valid,

    [Description("Signature is not required")]
    Inactive,
}
