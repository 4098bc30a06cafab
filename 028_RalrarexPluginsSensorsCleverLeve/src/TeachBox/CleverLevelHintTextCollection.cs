/*
 * Supplies the instructions shown while teaching, one hint per teach state: empty the tank and
 * teach air, fill it and teach medium, and a message when teaching fails.
 */
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts;

namespace Ralrarex.Plugins.Sensors.CleverLevel.TeachBox
{
    public class CleverLevelHintTextCollection : HintTextCollectionBase
    {
        public CleverLevelHintTextCollection()
        {
            // Added first and keyed to TeachStates.TeachAir; each entry here passes
            // SscType.Irrelevant rather than a specific switching signal channel type.
            HintTexts.Add(new HintText("Empty the tank to calibrate for no detection.\n" +
                "\v• If the medium which should be detected is sticky, make sure the sensor tip has some of the medium sticking to it.\n" +
                "• If the medium may cause foam or something similar that should not be triggered upon, it may be a good idea to make sure the sensor tip is immersed in the foam.\n" +
                "\vPress \"Teach air\" if you are ready.",
                TeachStates.TeachAir,
                SscType.Irrelevant));

            HintTexts.Add(new HintText("Now fill the tank.\n" +
                "Make sure the sensor tip is completely covered/immersed in the medium.\n" +
                "\vPress \"Teach medium\" if you are ready.",
                TeachStates.TeachMedium,
                SscType.Irrelevant));

            // Keyed to TeachStates.Failed, so every failure shows this one message.
            HintTexts.Add(new HintText("The teach process has failed.\n" +
                "Please check the sensor connection and medium conditions, then try again.\n",
                TeachStates.Failed,
                SscType.Irrelevant));
        }
    }
}
