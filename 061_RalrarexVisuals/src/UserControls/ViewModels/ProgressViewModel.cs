/*
 * Mirrors an IProgressInformation source into bindable value and text properties. Each
 * ProgressChanged event is marshalled to the UI thread, where only the fields that actually differ
 * are copied and notified. IsFinished reads the source directly and is announced once the source
 * reports completion.
 */
using System;

using Ralrarex.Common.Communication.Progress;
using Caliburn.Micro;

namespace Ralrarex.Visuals.UserControls.ViewModels
{
    public class ProgressViewModel : PropertyChangedBase
    {
        private readonly IProgressInformation _progress;

        public ProgressViewModel( IProgressInformation progress )
        {
            _progress = progress ?? throw new ArgumentNullException( nameof(progress) );
            _progress.ProgressChanged += Progress_ProgressChanged;
        }

        private double _progressValue;

        public double ProgressValue
        {
            get => _progressValue;
            set
            {
                _progressValue = value;
                NotifyOfPropertyChange( () => ProgressValue );
            }
        }

        private string _progressText;

        public string ProgressText
        {
            get => _progressText;
            set
            {
                _progressText = value;
                NotifyOfPropertyChange( () => ProgressText );
            }
        }

        public bool IsFinished => _progress.IsFinished;

        /// <summary>
        /// Threshold for treating two progress values as equal: a current 0.5 and a new 0.5000004
        /// differ by 4E-07, so no update is raised.
        /// </summary>
        public static double Precision { get; } = 1E-06;

        /// <summary>
        /// The event may arrive on any thread, so the work runs inside Execute.OnUIThread and
        /// bindings only see changes on the UI thread.
        /// </summary>
        private void Progress_ProgressChanged( object sender, EventArgs args )
        {
            Execute.OnUIThread( () =>
            {
                if(Math.Abs( ProgressValue - _progress.Value ) > Precision)
                {
                    ProgressValue = _progress.Value;
                }

                if(ProgressText != _progress.Text)
                {
                    ProgressText = _progress.Text;
                }

                // IsFinished has no setter, so this is its only change notification.
                if(_progress.IsFinished)
                {
                    NotifyOfPropertyChange( () => IsFinished );
                }
            } );
        }
    }
}
