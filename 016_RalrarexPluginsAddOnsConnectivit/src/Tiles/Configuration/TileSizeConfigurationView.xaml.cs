/*
 * Makes the three size buttons act as one single-choice group. On load it takes the view model
 * from DataContext, hooks each button's Click, and checks the button that matches the current
 * Size. A click leaves only the clicked button checked. On unload it unhooks the buttons, empties
 * the list and listens for Loaded again, so every reload repeats the setup.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Ralrarex.Common.ErrorHandling;
using Ralrarex.Visuals.Controls.Buttons;
using DevExpress.Xpf.LayoutControl;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Tiles.Configuration
{
    public partial class TileSizeConfigurationView : UserControl
    {
        private TileSizeConfigurationViewModel _vm;

        private readonly System.Collections.Generic.List<IconButton> _sizeButtons =
            new System.Collections.Generic.List<IconButton>();

        public TileSizeConfigurationView()
        {
            // Loaded is hooked before InitializeComponent so the first load is not missed.
            this.Loaded += OnLoaded;
            this.InitializeComponent();
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            this.Loaded -= OnLoaded;
            this.Unloaded += OnUnloaded;

            // DataContext must already be a TileSizeConfigurationViewModel when the control loads,
            // or this throws.
            _vm = DataContext as TileSizeConfigurationViewModel ?? throw new InvalidDataContextException(nameof(TileSizeConfigurationViewModel));

            _sizeButtons.Add(this.PART_SmallButton);
            _sizeButtons.Add(this.PART_LargeButton);
            _sizeButtons.Add(this.PART_ExtraLargeButton);

            foreach (var btn in _sizeButtons)
            {
                btn.Click += PART_Button_Click;
            }

            SetInitialSelection();
        }

        private void SetInitialSelection()
        {
            // Any Size outside these three cases leaves every button unchecked.
            switch (_vm.Size)
            {
                case TileSize.Small:
                    PART_SmallButton.IsChecked = true;
                    break;
                case TileSize.Large:
                    PART_LargeButton.IsChecked = true;
                    break;
                case TileSize.ExtraLarge:
                    PART_ExtraLargeButton.IsChecked = true;
                    break;
            }
        }

        private void PART_Button_Click(object sender, RoutedEventArgs e)
        {
            // Senders that are not IconButtons are ignored and change no state.
            if (!(sender is IconButton button)) return;

            foreach (var btn in _sizeButtons)
            {
                btn.IsChecked = btn.Equals(button);
            }
        }

        private void OnUnloaded(object sender, RoutedEventArgs e)
        {
            this.Unloaded -= OnUnloaded;
            this.Loaded += OnLoaded;

            foreach (var btn in _sizeButtons)
            {
                btn.Click -= PART_Button_Click;
            }

            // Clearing the list lets the next OnLoaded add the buttons again without duplicates or
            // double Click handlers.
            _sizeButtons.Clear();
        }
    }
}
