/*
 * Shows a date as selector text plus a relative age label computed once at construction against
 * the current local time.
 */
using System;
using Ralrarex.Visuals.UserControls.ViewModels;
using Ralrarex.Common.Utils;

namespace Ralrarex.Plugins.AddOns.Connectivity.ItemSelector
{
    public class TimeItemViewModel : ItemSelectorStringViewModel
    {
        private string _seniority = "(1 month ago)";

        public TimeItemViewModel(DateTime dt)
            : base(null, dt.ToShortDateString())
        {
            Seniority = GetSeniorityString(DateTime.Now, dt);
            UpdateToolBar();
        }

        public string Seniority
        {
            get { return _seniority; }
            set
            {
                _seniority = value;
                NotifyOfPropertyChange(() => Seniority);
            }
        }

        private string GetSeniorityString(DateTime refTime, DateTime dt)
        {
            string res;

            // years ago
            var deltaYears = refTime.Year - dt.Year;
            // The year branches compare calendar years only: a difference of 3 gives "(2 years
            // ago)", a difference of exactly 2 gives "(1 year ago)", and a difference of 1 or less
            // falls through to the day-based branches.
            if (deltaYears > 2)
            {
                res = "(" + (refTime.Year - dt.Year - 1) + " years ago)";
            }
            else if (deltaYears > 1)
            {
                res = "(1 year ago)";
            }
            // yesterday
            else if (TimeEx.IsYesterday(dt, refTime))
            {
                res = "(yesterday)";
            }
            // today
            else if (TimeEx.IsToday(dt, refTime))
            {
                res = "(today)";
            }
            else
            {
                // N days ago
                var daysFf = refTime - dt;
                var days = daysFf.Days;

                // Any leftover whole hour rounds up: 3 days 5 hours gives "(4 days ago)", while 3
                // days and 30 minutes stays at 3.
                if (daysFf.Hours > 0)
                {
                    days++;
                }

                res = "(" + days + " days ago)";
            }

            return res;
        }

        private void UpdateToolBar()
        {
        }
    }
}
