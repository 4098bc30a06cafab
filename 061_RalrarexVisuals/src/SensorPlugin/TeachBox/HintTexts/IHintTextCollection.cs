/*
 * Stores and returns hint texts keyed by teach state, optionally narrowed by switching signal
 * channel type.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts
{
    public interface IHintTextCollection
    {
        string GetHintFor(TeachStates teachState, SscType sscType = SscType.Irrelevant);
        void SetHintTextFor(string text, TeachStates teachState, SscType sscType = SscType.Irrelevant);
    }
}
