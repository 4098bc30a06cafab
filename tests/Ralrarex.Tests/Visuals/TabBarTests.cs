/*
 * Builds a tab bar with two empty document tabs and selects the first before anything listens. It
 * then checks that setting the second tab's IsChecked switches the selection and unchecks the
 * first. It also checks that SelectedTabChanged fires once, carrying the new item and the previous
 * one.
 */
using System.Collections.Generic;
using Ralrarex.Common.Interfaces;
using Ralrarex.Visuals.UserControls.ViewModels;
using Xunit;

namespace Ralrarex.Tests.Visuals
{
    /// <summary>
    /// The tab bar of a document: the tab clicked becomes the one selected, and the bar reports it.
    /// </summary>
    public class TabBarTests
    {
        [Fact]
        public void Checking_a_tab_selects_it_unchecks_the_other_and_reports_the_change()
        {
            var first = new EmptyDocViewModel { DisplayName = "Parameters" };
            var second = new EmptyDocViewModel { DisplayName = "Process data" };
            using var bar = new TabBarViewModel();
            bar.AddTabRange(new List<TabViewModel> { new TabViewModel(first), new TabViewModel(second) });
            // Selected before the handler is attached, so this first selection is not recorded.
            bar.SelectTabFromTag(first, true);
            var reported = new List<(ITabItem Selected, ITabItem Old)>();
            bar.SelectedTabChanged += (s, e) => reported.Add((e.SelectedTabItem, e.PreviousTabItem));

            // Selection is driven through IsChecked, as a tab's toggle would set it.
            bar.Tabs[1].IsChecked = true;

            Assert.Same(second, bar.SelectedTab.TabItem);
            Assert.False(bar.Tabs[0].IsChecked);
            // Exactly one event, with the second tab as the selected item and the first as the
            // previous one.
            Assert.Equal(new[] { ((ITabItem)second, (ITabItem)first) }, reported);
        }
    }
}
