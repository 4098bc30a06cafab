/*
 * One hint text keyed by a teach state and an SscType; the text is settable so a collection can
 * replace it in place.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts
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

        public bool IsFor(TeachStates teachState, SscType sscType)
        {
            // Both keys must match exactly; Irrelevant is matched like any other value here.
            if (_teachState.Equals(teachState))
                return _sscType.Equals(sscType);

            return false;
        }
    }
}
