/*
 * Holds one dynamic and one two-point hint collection per instance; either can be replaced through
 * its setter.
 */
namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts
{
    public class HintTextCollections
    {
        public IHintTextCollection DynamicTeachHintTextCollection { get; set; } = new DynamicTeachHintTextCollection();

        public IHintTextCollection TwoPointTeachHintTextCollection { get; set; } = new TwoPointTeachHintTextCollection();
    }
}
