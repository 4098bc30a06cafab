/*
 * Topology tile for a workstation. It shows an icon tinted with the current background brush and
 * an editable name kept in step with the name service in both directions. Edits confirmed in the
 * name box go to the name service, and rename events carrying this workstation's UniqueId update
 * the box. Dispose must run to detach the rename and property-change handlers.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Resources;
using Ralrarex.Common.Services.Names;
using Ralrarex.Common.Utils;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using System;
using static System.Environment;
using System.Windows.Media;

namespace Ralrarex.Plugins.AddOns.Connectivity.Docs.Topology
{
    public class WorkstationViewModel : TopologyItemViewModel
    {
        private readonly IIdentity _identity;
        private readonly INameService _nameService;
        private readonly IResourceManager _resourceManager;

        public WorkstationViewModel(
            IResourceManager resourceManager,
            INameService nameService,
            IWorkstationDevice workstation,
            Func<System.Threading.Tasks.Task> selectItem) :
            base(workstation, selectItem)
        {
            _resourceManager = resourceManager ?? throw new ArgumentNullException(nameof(resourceManager));
            _nameService = nameService;
            _identity = workstation.Identity;

            ActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoBlue");
            InActiveBackgroundBrush = _resourceManager.GetResource<SolidColorBrush>("Brush_LorsavoMidGray");

            // The icon is drawn with BackgroundBrush, so it is generated here and regenerated
            // whenever that property changes.
            ImageSource = GenerateImageSource();
            NameVm = new EditBoxViewModel
            {
                DefaultText = _identity.Name,
                InputValidator = new StringNotEmptyInputValidator(),
                InputConfirmationCallback = SaveChangedName,
            };

            // The identity name serves only as default text; the name service's current name is
            // loaded right after subscribing.
            _nameService.RenameEvent += NameService_RenameEvent;
            NameVm.SetText(_nameService.GetName(workstation), false);
            PropertyChanged += WorkstationViewModel_PropertyChanged;
        }

        /// <summary>
        /// Returns the local computer's name from Environment.MachineName, not the workstation
        /// device's identity.
        /// </summary>
        public string SpecificName => MachineName;

        public override void Dispose()
        {
            _nameService.RenameEvent -= NameService_RenameEvent;
            PropertyChanged -= WorkstationViewModel_PropertyChanged;

            base.Dispose();
        }

        private void WorkstationViewModel_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(BackgroundBrush)))
                ImageSource = GenerateImageSource();
        }

        private void NameService_RenameEvent(object sender, RenameEventArgs e)
        {
            // Rename events for other devices are ignored by comparing against the UniqueId of the
            // identity captured at construction.
            if (e.Id == _identity.UniqueId)
            {
                NameVm.SetText(e.Name, false);
            }
        }

        private void SaveChangedName(string newName)
        {
            _nameService.Rename(Device, newName);
        }

        private ImageSource GenerateImageSource()
        {
            return _resourceManager.GetGeometryImage(
                "GUser",
                BackgroundBrush);
        }
    }
}
