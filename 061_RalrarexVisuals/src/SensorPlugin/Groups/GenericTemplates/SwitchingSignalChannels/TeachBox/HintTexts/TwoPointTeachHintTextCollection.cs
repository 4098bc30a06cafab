/*
 * Hint texts for the two-point teach: TeachTp1 and TeachTp2 hints follow the base class's apply
 * hint, each with the Irrelevant SscType so lookups with any type fall back to them.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts
{
    public class TwoPointTeachHintTextCollection : HintTextCollectionBase
    {
        public TwoPointTeachHintTextCollection()
        {
            HintTexts.Add(new HintText(
                "Place the object in the detection area of the sensor and press \"Teach TP 1\" in order to evaluate the minimum value.",
                TeachStates.TeachTp1));
            HintTexts.Add(new HintText(
                "Place no object in the detection area of the sensor and press \"Teach TP 2\" in order to evaluate the maximum value.",
                TeachStates.TeachTp2));
        }
    }
}
