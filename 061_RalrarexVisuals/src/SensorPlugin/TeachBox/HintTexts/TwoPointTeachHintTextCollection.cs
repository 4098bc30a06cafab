/*
 * Supplies the hint texts for the static two-point teach flow, one per teach point, stored for the
 * Irrelevant channel type; the apply-teach hint comes from the base constructor. Point 1 is taught
 * with the object present and point 2 without it.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts
{
    public class TwoPointTeachHintTextCollection : HintTextCollectionBase
    {
        public TwoPointTeachHintTextCollection()
        {
            HintTexts.Add(new HintText("Place the object in the detection area of the sensor and press \"Teach TP 1\" in order to evaluate the minimum value.", TeachStates.TeachTp1, SscType.Irrelevant));
            HintTexts.Add(new HintText("Place no object in the detection area of the sensor and press \"Teach TP 2\" in order to evaluate the maximum value.", TeachStates.TeachTp2, SscType.Irrelevant));
        }
    }
}
