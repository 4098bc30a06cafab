/*
 * Builds a help tip from start to finish. A JSON file is written into a temporary folder made for
 * each test, and a HelpTipService reads it through a HelpTipStorage on that folder. A
 * HelpTipServiceAllocator then assigns help ids to two group sections: one has a matching file and
 * one has none. Showing the known tip hands a view model to a recording popup, and the test checks
 * that view model's content element by element.
 */
using System;
using System.IO;
using System.Linq;
using Ralrarex.Common.HelpTip;
using Ralrarex.Common.HelpTip.Storage;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.HelpTip.Factory;
using Ralrarex.Visuals.HelpTip.Service;
using Ralrarex.Visuals.HelpTip.ViewModels;
using Ralrarex.Visuals.SensorPlugin.Groups;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// Help tips read from a plugin's help tip storage (JSON files) and shown in a popup.
    /// </summary>
    public sealed class HelpTipTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every case gets its own folder, and
        /// Dispose removes it together with its files.
        /// </summary>
        private readonly string _folder = Directory.CreateTempSubdirectory("helptips").FullName;

        public void Dispose() => Directory.Delete(_folder, true);

        /// <summary>
        /// Takes the place of the popup host and only records the view model it was handed, so the
        /// assertions can inspect it.
        /// </summary>
        private sealed class Popup : IHavePopup
        {
            public object Shown { get; private set; }

            public void ShowPopup(object viewModel) => Shown = viewModel;
        }

        [Fact]
        public void A_help_tip_in_a_plugins_storage_is_built_from_its_json_file_and_shown_in_the_popup()
        {
            // The file name is the help id "Setpoint" followed by ".en.json". The "Col" base type
            // with "Medium" size comes out below as a single-column list of 400 by 400.
            File.WriteAllText(Path.Combine(_folder, "Setpoint.en.json"), @"{
                ""HelpTipBaseType"": ""Col"", ""HelpTipSize"": ""Medium"",
                ""Elements"": [
                    { ""ContentType"": ""Title"", ""Header"": ""Set point"" },
                    { ""ContentType"": ""Text"", ""Header"": ""Range"", ""Text"": ""0 to 100 mm"" },
                    { ""ContentType"": ""List"", ""Header"": ""Modes"", ""Items"": [ { ""Text"": ""Window"" }, { ""Text"": ""Single point"" } ] }
                ] }");
            var service = new HelpTipService(new JsonFactory(), new[] { new HelpTipStorage("Sensor", _folder) });
            var allocator = new HelpTipServiceAllocator(service);
            var known = allocator.Assign(new DeviceGroupSectionViewModel("Set point"), "Setpoint");
            // No Hysteresis file exists in the folder, so this section's HelpIsValid is false.
            var unknown = allocator.Assign(new DeviceGroupSectionViewModel("Hysteresis"), "Hysteresis");
            var popup = new Popup();

            known.HelpTipService.Show(known.HelpId, popup);

            Assert.Equal((true, false), (known.HelpIsValid, unknown.HelpIsValid));
            var content = Assert.IsType<SingleColumnListViewModel>(Assert.IsType<HelpTipViewModel>(popup.Shown).HelpTipContent);
            Assert.Equal((400, 400), (content.Width, content.Height));
            Assert.Equal("Set point", Assert.IsType<TitleViewModel>(content.Items[0]).TitleText);
            var text = Assert.IsType<TextViewModel>(content.Items[1]);
            Assert.Equal(("Range", "0 to 100 mm"), (text.Header, text.Text));
            var list = Assert.IsType<ListViewModel>(content.Items[2]);
            Assert.Equal(new[] { "Window", "Single point" }, list.Items.Select(i => i.Text));
            Assert.False(list.IsTitled);
        }
    }
}
