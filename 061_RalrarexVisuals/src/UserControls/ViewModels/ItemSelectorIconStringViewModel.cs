/*
 * Item-selector entry that has text plus two image sources, an ordinary one and an active one. The
 * images can be set directly or looked up by name from a resource manager through
 * SetDeviceDisplayIcons.
 */
using System.Windows.Media;
using Ralrarex.Common.Resources;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public abstract class ItemSelectorIconStringViewModel : ItemSelectorStringViewModel
    {
        private readonly IResourceManager _resourceManager;
        private ImageSource _imageSource;
        private ImageSource _imageSourceActive;

        protected ItemSelectorIconStringViewModel(object itemModel, string text, IResourceManager resourceManager, ImageSource imageSource = null,
            ImageSource imageSourceActive = null) : base(itemModel, text, false, true)
        {
            _resourceManager = resourceManager;
            ImageSource = imageSource;
            ImageSourceActive = imageSourceActive;
            // Text is assigned again after the base constructor, which raises its change
            // notification.
            Text = text;
        }

        public ImageSource ImageSource
        {
            get => _imageSource;
            set
            {
                // The change is raised only when a different reference is assigned.
                if (value != _imageSource)
                {
                    _imageSource = value;
                    NotifyOfPropertyChange(nameof(ImageSource));
                }
            }
        }

        public ImageSource ImageSourceActive
        {
            get => _imageSourceActive;
            set
            {
                if (value != _imageSourceActive)
                {
                    _imageSourceActive = value;
                    NotifyOfPropertyChange(nameof(ImageSourceActive));
                }
            }
        }

        protected void SetDeviceDisplayIcons(string imageSource, string imageSourceActive, string assemblyId)
        {
            // Each image is looked up as an IIconSource by assembly id and name; when the lookup
            // gives null, the image is set to null.
            ImageSource = _resourceManager.GetResource<IIconSource>(assemblyId, imageSource)?.GetImageSource();
            ImageSourceActive =
                _resourceManager.GetResource<IIconSource>(assemblyId, imageSourceActive)?.GetImageSource();
        }
    }
}
