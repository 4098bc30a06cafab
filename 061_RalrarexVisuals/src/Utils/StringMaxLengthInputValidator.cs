/*
 * Two IInputValidator implementations. Each returns an error message for invalid text and null for
 * valid text.
 */
namespace Ralrarex.Visuals.Utils
{
    public class StringMaxLengthInputValidator : IInputValidator
    {
        private readonly int _maxLength;

        public StringMaxLengthInputValidator(int maxLength)
        {
            _maxLength = maxLength;
        }

        public string ValidateInput(string input)
        {
            // Null or empty input counts as valid here.
            if (string.IsNullOrEmpty(input))
            {
                return null;
            }

            // Length is counted in UTF-16 chars; with a maximum of 5, "abcde" passes and "abcdef"
            // fails.
            if (input.Length > _maxLength)
            {
                return $"Text is too long (max. {_maxLength} characters)!";
            }

            return null;
        }
    }

    public class StringNotEmptyInputValidator : IInputValidator
    {
        public string ValidateInput(string input)
        {
            // Whitespace-only input such as "  " is rejected like empty or null input.
            if (!string.IsNullOrWhiteSpace(input))
            {
                return null;
            }

            return "Input may not be empty";
        }
    }
}
