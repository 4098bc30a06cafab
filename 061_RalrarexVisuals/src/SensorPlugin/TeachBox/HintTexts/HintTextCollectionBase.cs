/*
 * Base for hint collections: it holds a list of hint entries that starts with the apply-teach hint
 * and that derived constructors extend. GetHintFor looks up the text for a teach state and channel
 * type. SetHintTextFor adds or overwrites an entry at runtime.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels;
using Castle.Core.Internal;

namespace Ralrarex.Visuals.SensorPlugin.TeachBox.HintTexts
{
    public abstract class HintTextCollectionBase : IHintTextCollection
    {
        protected readonly List<HintText> HintTexts = new List<HintText>();

        protected HintTextCollectionBase()
        {
            HintTexts.Add(new HintText("Press \"Apply teach\" to store the evaluated threshold value(s) or press \"Cancel teach\" to cancel the teach process and reject the value(s).", TeachStates.ApplyTeach, SscType.Irrelevant));
        }

        /// <summary>
        /// Tries the exact channel type first, then the Irrelevant entry for the same state.
        /// Example: asking the two-point collection for TeachTp1 with a specific channel type finds
        /// no exact entry, so it returns the Irrelevant text.
        /// </summary>
        public string GetHintFor(TeachStates teachState, SscType sscType = SscType.Irrelevant)
        {
            var hintText = HintTexts.FirstOrDefault(hint => hint.IsFor(teachState, sscType))?.Text ??
                           HintTexts.FirstOrDefault(hint => hint.IsFor(teachState, SscType.Irrelevant))?.Text;

            // If both lookups miss, or the stored text is empty, this returns the fixed fallback
            // message instead of null.
            if (hintText.IsNullOrEmpty())
            {
                return "No hint available for this state.";
            }
            return hintText;
        }

        /// <summary>
        /// Adds an entry when none matches both keys and otherwise replaces the text of the first
        /// match, so repeated calls for the same keys add no further entries.
        /// </summary>
        public void SetHintTextFor(string text, TeachStates teachState, SscType sscType = SscType.Irrelevant)
        {
            if (HintTexts.Any(hint => hint.IsFor(teachState, sscType)) == false)
            {
                HintTexts.Add(new HintText(text, teachState, sscType));
                return;
            }

            HintTexts.First(hint => hint.IsFor(teachState, sscType)).Text = text;
        }
    }
}
