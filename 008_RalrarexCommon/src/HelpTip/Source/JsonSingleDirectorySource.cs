using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using Ralrarex.Common.HelpTip.Descriptions;

namespace Ralrarex.Common.HelpTip.Source
{
    /// <summary>
    /// Help tips as JSON files in one folder, one file per id and language:
    /// "{ParentFolder}/{id}.{language}.{FileExtension}". The actual language is read first, the
    /// fallback language where the actual one has no file. Pictures are looked up in ParentFolder.
    /// </summary>
    public class JsonSingleDirectorySource : IHelpTipSource
    {
        private static readonly JsonSerializerSettings Settings = new JsonSerializerSettings
        {
            Converters = { new StringEnumConverter() }
        };

        public string SourceId { get; set; }

        public string ParentFolder { get; set; }

        public string ActualLanguage { get; set; }

        public string FallbackLanguage { get; set; }

        public string FileExtension { get; set; }

        public HelpTipDescription LoadDescription(string id)
        {
            var file = FindFile(id);
            return file == null ? null : JsonConvert.DeserializeObject<HelpTipDescription>(File.ReadAllText(file), Settings);
        }

        public string GetResourcePath(string id)
        {
            return ParentFolder;
        }

        public bool IsValid(string id)
        {
            return FindFile(id) != null;
        }

        private string FindFile(string id)
        {
            if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(ParentFolder))
            {
                return null;
            }

            foreach (var language in new[] { ActualLanguage, FallbackLanguage })
            {
                var file = Path.Combine(ParentFolder, $"{id}.{language}.{FileExtension}");
                if (File.Exists(file))
                {
                    return file;
                }
            }

            return null;
        }
    }
}
