/*
 * Base for hint-text lists that look up a text by teach state and SscType, falling back to the
 * Irrelevant entry; it seeds the apply-teach hint before subclass constructors add theirs.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrarex.Common.Utils;

namespace Ralrarex.Visuals.SensorPlugin.Groups.GenericTemplates.SwitchingSignalChannels.TeachBox.HintTexts
{
    public abstract class HintTextCollectionBase : IHintTextCollection
    {
        protected readonly List<HintText> HintTexts = new List<HintText>();

        protected HintTextCollectionBase()
        {
            HintTexts.Add(new HintText("Press \"Apply teach\" to store the evaluated threshold value(s) or press \"Cancel teach\" to cancel the teach process and reject the value(s).", 
                TeachStates.ApplyTeach));
        }

        public string GetHintFor(TeachStates teachState, SscType sscType = SscType.Irrelevant)
        {
            // E.g. a hint set only for (StartTeach, Irrelevant) also answers (StartTeach, any
            // type); an exact entry whose text is null also falls back.
            var text = HintTexts.FirstOrDefault(hint => hint.IsFor(teachState, sscType))?.Text ?? HintTexts.FirstOrDefault(hint => hint.IsFor(teachState, SscType.Irrelevant))?.Text;
            return !text.IsNullOrEmpty() ? text : "No hint available for this state.";
        }

        public void SetHintTextFor(string text, TeachStates teachState, SscType sscType = SscType.Irrelevant)
        {
            // Overwrites the first exact match, so built-in hints are replaced rather than
            // shadowed.
            if(HintTexts.Any(hint => hint.IsFor(teachState, sscType)))
                HintTexts.First(hint => hint.IsFor(teachState, sscType)).Text = text;
            else
                HintTexts.Add(new HintText(text, teachState, sscType));
        }
    }
}
