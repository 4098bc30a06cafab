/*
 * Supplies the hint texts for the dynamic teach flow: one for the start-teach state and one for
 * the stop-teach state, both stored for the Irrelevant channel type. The apply-teach hint is added
 * by the base constructor, which runs first.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts
{
    public class DynamicTeachHintTextCollection : HintTextCollectionBase
    {
        public DynamicTeachHintTextCollection()
        {
            HintTexts.Add(new HintText("Press \"Start teach\" to start the data acquisition.\n" +
                                       "The switch point(s) will be defined based on the evaluated minimum and maximum value.", TeachStates.StartTeach, SscType.Irrelevant));
            HintTexts.Add(new HintText("Run the process or move the object in front of the sensor.\n" +
                                       "Press \"Stop teach\" to stop the data acquisition.", TeachStates.StopTeach, SscType.Irrelevant));
        }
    }
}
