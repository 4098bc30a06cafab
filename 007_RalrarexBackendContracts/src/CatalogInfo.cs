/*
 * Describes a catalog file by version, size and location, and offers static helpers that check a
 * catalog file name's shape and read its eight-digit version from it.
 */
using System;
using System.Text.RegularExpressions;

namespace Ralrarex.Backend.Contracts
{
    public class CatalogInfo
    {
        public int Version { get; set; }
        public int Size { get; set; }
        public Uri Uri { get; set; }

        public static int ExtractVersionFromFileName(string fileName)
        {
            var version = 0;
            try
            {
                // Skips the eight-character "catalog_" prefix and parses the next eight
                // characters, so "catalog_20123456.zip" yields 20123456; a null, too short or
                // non-numeric name throws, and the catch returns 0.
                version = int.Parse(fileName.Substring(8, 8));
            }
            catch (Exception)
            {
                return version;
            }

            return version;
        }

        // ReSharper disable once InconsistentNaming
        public static bool CheckFileNamePattern(string fileName)
        {
            // Accepts only "catalog_", then "20" and six more digits, then ".zip", so any matching
            // name has eight digits at index 8.
            return Regex.IsMatch(fileName, @"^catalog_20\d\d\d\d\d\d\.zip$");
        }
    }
}
