/*
 * Validates input text, returning an optional string, and tries to parse the text into a
 * formattable value.
 */
using System;
using Ralrarex.Common.Import.DataItem;

namespace Ralrarex.Visuals.Utils
{
    public interface IInputHandler<T> : IInputValidator where T : IFormattable
    {
        bool TryParse(string input, out T value);
    }
    
    public interface IInputValidator
    {
        string? ValidateInput(string input);
    }
}
