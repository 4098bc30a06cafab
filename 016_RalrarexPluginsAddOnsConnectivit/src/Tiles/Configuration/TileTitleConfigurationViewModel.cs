/*
 * Wraps an always-editable edit box for a tile's title. The edit box rejects empty input, falls
 * back to the content source's name as its default text, and starts with the stored title. Title
 * reads the edit box's displayed text and raises a change notice whenever an edit is confirmed.
 * After Dispose the edit box is gone, so Title returns null and must not be set.
 */
using System;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Visuals.Utils;
using Caliburn.Micro;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
    public class TileTitleConfigurationViewModel : PropertyChangedBase, IDisposable
    {
        private EditBoxViewModel _titleViewModel;

        public TileTitleConfigurationViewModel(TileConfigurationData data)
        {
            if (data == null) throw new ArgumentNullException(nameof(data));

            TitleViewModel = new EditBoxViewModel()
            {
                InputValidator = new StringNotEmptyInputValidator(),
                InputConfirmationCallback = SaveTitle,
                DefaultText = data.SelectedTileContentSource?.Name,
                EditingMode = EditBoxViewModel.EditingModes.Always
            };

            TitleViewModel.SetText(data.Title, false);
        }

        public EditBoxViewModel TitleViewModel
        {
            get => _titleViewModel;
            private set
            {
                // Title derives from the edit box, so replacing the box also raises a change
                // notice for Title.
                if (Set(ref _titleViewModel, value))
                {
                    NotifyOfPropertyChange(nameof(Title));
                }
            }
        }

        public string Title
        {
            get => TitleViewModel?.DisplayedText;
            set
            {
                TitleViewModel.SetText(value, false);
                // Making the assigned value the default text as well means a cleared edit falls
                // back to it rather than to the source name.
                TitleViewModel.DefaultText = value;
                NotifyOfPropertyChange(nameof(Title));
            }
        }
        
        public void Dispose()
        {
            TitleViewModel?.Dispose();
            TitleViewModel = null;
        }

        /// <summary>
        /// The argument is not used, and listeners re-read Title, which returns the edit box's
        /// displayed text.
        /// </summary>
        private void SaveTitle(string title)
        {
            NotifyOfPropertyChange(nameof(Title));
        }
    }
}
