/*
 * Groups one hint collection per teach mode, each created with its default texts; either property
 * can be replaced with another collection.
 */
namespace Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts
{
    public class HintTextCollections
    {
        public IHintTextCollection DynamicTeachHintTextCollection { get; set; } = new DynamicTeachHintTextCollection();
        public IHintTextCollection TwoPointTeachHintTextCollection { get; set; } = new TwoPointTeachHintTextCollection();
    }
}
