/*
 * Builds the diagnosis document for device pages. The error descriptions are read once from the
 * plugin text provider when the document is constructed. When the base class asks for the
 * document's components, one predefined-errors view is added. That view pairs the device's
 * predefined error field and error-count parameters with those descriptions.
 */
using System.Collections.Generic;
using Ralrarex.Common.PluginInterfaces;
using Ralrarex.Common.PluginInterfaces.Texts;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.Implementations.CanOpen.PredefinedErrorField;
using Ralrarex.Visuals.SensorPlugin.Docs;
using Ralrarex.Visuals.SensorPlugin.Docs.ElementaryComponents.PredefinedErrorField;

namespace Ralrarex.Plugins.Sensors.GIMxxx.Docs
{
    public class DiagnosisDocViewModel : DeviceDocBaseViewModel<GIMxxxDeviceModelBase>
    {
        /// <summary>
        /// Set only in the constructor, so later changes in the text provider are not picked up by
        /// this document.
        /// </summary>
        private IEnumerable<ErrorDescription> _errorDescriptions;

        public DiagnosisDocViewModel(IDeviceModelManager deviceModelManager, IPluginTextProvider textProvider)
            : base(deviceModelManager)
        {
            SetErrorDescriptions(textProvider);
        }

        public override string DisplayName => DocTitles.Diagnosis;

        public override int SortingIndex => 2;

        /// <inheritdoc />
        public override bool IsAssociatedWithItem(IAssociableItem item)
        {
            return item is GIMxxx.Pages.DevicePage;
        }

        protected override void InitializeDeviceDocComponents()
        {
            AddDeviceDocComponent(
                    new PredefinedErrorsViewModel(
                        DeviceModel.GetParameter<PredefinedErrorFieldParameter>(),
                        DeviceModel.GetParameter<NumberOfErrorsParameter>(),
                       _errorDescriptions)
                );
        }

        private void SetErrorDescriptions(IPluginTextProvider textProvider)
        {
            var texts = textProvider.TextsFor<GIMxxxDeviceModelBase>();
            // If the provider has no texts for this device model, the field stays null and the
            // predefined-errors view receives null descriptions.
            if (texts != null)
                _errorDescriptions = texts.GetErrorDescriptions();
        }
    }
}
