/*
 * Pairs a hint string with the teach state and channel type it belongs to, and collections select
 * entries by both keys.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts
{
    public class HintText
    {
        private readonly SscType _sscType;
        private readonly TeachStates _teachState;

        public HintText(string text, TeachStates teachState, SscType sscType = SscType.Irrelevant)
        {
            _teachState = teachState;
            _sscType = sscType;
            Text = text;
        }

        public string Text { get; set; }

        /// <summary>
        /// Matches only when both keys are equal. An entry stored for Irrelevant does not match a
        /// specific channel type, so any fallback is left to the caller.
        /// </summary>
        public bool IsFor(TeachStates teachState, SscType sscType)
        {
            return _teachState.Equals(teachState) && _sscType.Equals(sscType);
        }
    }
}
