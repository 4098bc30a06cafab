/*
 * Hint texts for the dynamic teach: start and stop hints are added after the base class's apply
 * hint, all with the Irrelevant SscType so lookups of their state with any type fall back to them.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts
{
    public class DynamicTeachHintTextCollection : HintTextCollectionBase
    {
        public DynamicTeachHintTextCollection()
        {
            HintTexts.Add(new HintText("Press \"Start teach\" to start the data acquisition.\nThe switch point(s) will be defined based on the evaluated minimum and maximum value.",
                TeachStates.StartTeach));
            HintTexts.Add(new HintText(
                "Run the process or move the object in front of the sensor.\nPress \"Stop teach\" to stop the data acquisition.",
                TeachStates.StopTeach));
        }
    }
}
