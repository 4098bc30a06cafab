/*
 * Holds one FAQ question and its answer for binding; the constructor sets both once, and private
 * setters keep them unchangeable from outside.
 */
using Caliburn.Micro;

namespace Ralrarex.Ui.ViewModels
{
    public class FaqItemViewModel : PropertyChangedBase
    {
        private string _answer;
        private string _faqText;

        public FaqItemViewModel(string fagText, string answer)
        {
            FaqText = fagText;
            Answer = answer;
        }

        public string FaqText
        {
            get => _faqText;
            private set => Set(ref _faqText, value);
        }

        public string Answer
        {
            get => _answer;
            private set => Set(ref _answer, value);
        }
    }
}
