/*
 * Stores and returns hint text per teach state, optionally per SSC type; Irrelevant is the default
 * type.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

public interface IHintTextCollection {
    string GetHintFor(TeachStates teachState, SscType sscType = SscType.Irrelevant);
    void SetHintTextFor(string text, TeachStates teachState, SscType sscType = SscType.Irrelevant);
}
