/*
 * Sorts connection history entries into three fixed buckets, Today, Last week and Last month,
 * under one bold root node. The constructor adds the three bucket nodes once and subscribes to the
 * history service's change event. Each change rebuilds the children of all three buckets from the
 * service's full entry set, disposing the previous HistoryItem children first. Dispose only
 * unsubscribes from the service.
 */
using Ralrarex.Common.Devices;
using Ralrarex.Common.Interfaces;
using Ralrarex.Common.PluginInterfaces.AddOn;
using Ralrarex.Common.Services.ConnectionHistory;
using Ralrarex.Visuals.UserControls.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class ConnectionHistoryViewModel : ItemSelectorStringViewModel, IDisposable
    {
        private readonly ICoreServices _coreServices;
        private readonly IConnectionHistoryService _historyStorageService;

        /// <summary>
        /// The bucket nodes are created once and stay expanded; updates replace their children,
        /// never the buckets themselves.
        /// </summary>
        private readonly ItemSelectorStringViewModel _lastMonth = new ItemSelectorStringViewModel(null, "Last month") { IsExpanded = true };
        private readonly ItemSelectorStringViewModel _lastWeek = new ItemSelectorStringViewModel(null, "Last week") { IsExpanded = true };
        private readonly ItemSelectorStringViewModel _today = new ItemSelectorStringViewModel(null, "Today") { IsExpanded = true };

        public ConnectionHistoryViewModel(IConnectionHistoryService historyStorageService, ICoreServices coreServices) : base(historyStorageService, "Connection history")
        {
            _historyStorageService = historyStorageService ?? throw new ArgumentNullException(nameof(historyStorageService));
            _coreServices = coreServices ?? throw new ArgumentNullException(nameof(coreServices));

            Children.Add(_today);
            Children.Add(_lastWeek);
            Children.Add(_lastMonth);

            FontWeightBold = true;

            _historyStorageService.HistoryChanged += HistoryStorageService_HistoryChanged;
            // Fills the buckets once at construction, before any change event arrives.
            UpdateHistory();
        }

        public void Dispose()
        {
            _historyStorageService.HistoryChanged -= HistoryStorageService_HistoryChanged;
        }

        private void HistoryStorageService_HistoryChanged(object sender, ConnectionHistoryChangedEventArgs e)
        {
            UpdateHistory();
        }

        private void UpdateHistory()
        {
            var todayHistoryItems = new List<ConnectionHistoryItem>();
            var lastWeekHistoryItems = new List<ConnectionHistoryItem>();
            var lastMonthHistoryItems = new List<ConnectionHistoryItem>();

            // Newest first, so each bucket lists its most recent connection at the top.
            var historyItems = _historyStorageService.ConnectionHistoryItems.Values.OrderByDescending(item => item.TimeStamp).ToList();

            foreach (var historyItem in historyItems)
            {
                // Only the date parts are subtracted, so the difference is a whole number of
                // calendar days: an entry at 23:59 yesterday viewed at 00:01 today gives 1 and
                // lands in Last week.
                var diff = DateTime.Now.Date - historyItem.TimeStamp.Date;

                // A difference of 0 goes to Today, 1 to 6 to Last week, 7 to 30 to Last month;
                // entries older than 30 days are dropped, and a future date gives a negative value
                // and goes to Today.
                if (diff.TotalDays < 1)
                {
                    todayHistoryItems.Add(historyItem);
                }
                else if (diff.TotalDays < 7)
                {
                    lastWeekHistoryItems.Add(historyItem);
                }
                else if (diff.TotalDays <= 30)
                {
                    lastMonthHistoryItems.Add(historyItem);
                }
            }

            UpdateHistoryItem(_today, todayHistoryItems);
            UpdateHistoryItem(_lastWeek, lastWeekHistoryItems);
            UpdateHistoryItem(_lastMonth, lastMonthHistoryItems);
        }

        // ReSharper disable once ParameterTypeCanBeEnumerable.Local
        private void UpdateHistoryItem(ItemSelectorStringViewModel item, List<ConnectionHistoryItem> updatedItems)
        {
            // Old children are disposed before Clear so nothing held by the replaced HistoryItems
            // is left attached.
            foreach (var child in item.Children.OfType<IDisposable>())
            {
                child.Dispose();
            }

            item.Children.Clear();
            // Each entry gets a new HistoryItem, even if an equal entry was shown before.
            item.Children.AddRange(updatedItems.Select(updated => new HistoryItem(updated, _coreServices)));
        }
    }
}
