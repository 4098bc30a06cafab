/*
 * Collects string keys whose values are the lowerCamelCase form of each constant's name. Renaming
 * a constant is harmless, but changing a value changes the key seen by any code that matches on
 * the text. Because these are const fields, each value is copied into calling assemblies at
 * compile time. Those assemblies keep the old text until they are rebuilt.
 */
namespace Ralrarex.Visuals.SensorPlugin
{
    public class ParameterNames
    {
        /// <summary>
        /// Keys come in families: association rules, help id sets, reset and lifetime texts, and
        /// section or title overrides. When adding a key, follow the same name-to-camelCase
        /// pattern.
        /// </summary>
        public const string AssociatedDocTypes = "associatedDocTypes";
        public const string AssociatedTabTypes = "associatedTabTypes";
        public const string InvalidValues = "invalidValues";
        public const string DeviceModelDependentIsAssociatedCondition = "deviceModelDependentIsAssociatedCondition";
        public const string SortingIndex = "sortingIndex";
        public const string HelpIdParameterSetups = "helpIdParameterSetups";
        public const string HelpIdImportExport = "helpIdImportExport";
        public const string HelpIdDataStorage = "helpIdDataStorage";
        public const string ResetSectionConfiguration = "resetSectionConfiguration";
        public const string ExportParameterProvider = "exportParameterProvider";
        public const string PowerUpText = "powerUpText";
        public const string LifeTimeText = "lifeTimeText";
        public const string ResetText = "resetText";
        public const string ResetButtonText = "resetButtonText";
        public const string ShowUnitSelection = "showUnitSelection";
        public const string HelpId = "helpId";
        public const string SscHelpIdSet = "sscHelpIdSet";
        public const string MdcHelpIdSet = "mdcHelpIdSet";
        public const string MeasurementRangeHelpIdSet = "measurementRangeHelpIdSet";
        public const string HintTextCollections = "hintTextCollections";
        public const string SscType = "sscType";
        public const string GroupTitle = "groupTitle";
        public const string OverwritingMeasurementSignalDefinition = "overwritingMeasurementSignalDefinition";
        public const string AddResolutionParameter = "addResolutionParameter";
        public const string IsAssociatedWithTab = "isAssociatedWithTab";
        public const string AlternativeSectionTitles = "alternativeSectionTitles";
        public const string UseDefaultHelpTips = "useDefaultHelpTips";
    }
}
