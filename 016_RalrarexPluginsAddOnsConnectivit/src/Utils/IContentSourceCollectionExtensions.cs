/*
 * Finds a tile content source by its stored id. It tries three kinds of match in turn, each only
 * if the one before found nothing: exact Id, then the "IODD/" plus FullName form, then that same
 * form matched by regex. When several sources match, those without children come first, and active
 * ones come before inactive ones. If nothing matches, the result is null.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Ralrarex.Plugins.AddOns.Connectivity.Dashboard.DataSources;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Utils
{
    public static class IContentSourceCollectionExtensions
    {
        public static ITileContentSource GetSourceById(this IContentSourceCollection sourceCollection, string id)
        {
            var values = sourceCollection.GetSourceCollection().ToArray();

            return GetSourcesById(id, values)
                .OrderBy(s => s.Children.Any())
                .ThenByDescending(s => s.IsActive)
                .FirstOrDefault();
        }

        private static ITileContentSource[] GetSourcesById(string id, ITileContentSource[] sourceCollection)
        {
            var result = sourceCollection.Where(s => s.Id == id).ToArray();

            if (!result.Any()) // Backwards Compatibility
                result = sourceCollection.Where(s => GetOldIdString(s) == id).ToArray();

            if (!result.Any()) // Backwards Compatibility - Standard Commands follow different pattern
            {
                var pattern = GetCompatibilityFullNameRegexPattern(id);
                result = sourceCollection.Where(s => Regex.IsMatch(GetOldIdString(s), pattern)).ToArray();
            }


            return result;
        }


        private static string GetOldIdString(ITileContentSource s) => $"IODD/{s.FullName}";

        private static string GetCompatibilityFullNameRegexPattern(string fullName)
        {
            // Escaping puts a backslash before each space, and the replace below looks for the
            // same escaped text. So an id holding "Standard Command" also matches "System
            // Command"; for example "IODD/Dev/Standard Command/Reset" matches a source whose
            // FullName is "Dev/System Command/Reset".
            var expression = $@"\A{Regex.Escape(fullName)}\Z";

            // Backwards compatibility - System commands searializes as Standard Command
            var newExpression = expression.Replace(Regex.Escape("Standard Command"), "(Standard Command|System Command)");

            return newExpression;
        }
    }
}
