using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace ElvaRo.WPF.SignalProcessing
{
    /// <summary>
    /// Interaction logic for TextBoxEx.xaml
    /// </summary>
    internal partial class TextBoxEx : UserControl
    {
        #region --- Internal variables and constructor ---

        /// <summary>
        /// Static, so one flag pauses every TextBoxEx at once; while it is true, text changes
        /// neither raise DelayedGotFocus nor start the timer.
        /// </summary>
        internal static bool updating = false;
        private DispatcherTimer inputDelayTimer;
        private string lastInput;

        internal delegate void TextInputHandler(string textInput);
        internal delegate void DelayedGotFocusHandler();
        internal event TextInputHandler TextBoxUpdated;
        internal event DelayedGotFocusHandler DelayedGotFocus;

        public TextBoxEx() {
            InitializeComponent();
            inputDelayTimer = new DispatcherTimer();
            // The default delay is 1000 ms until delayedUpdateTime is set.
            inputDelayTimer.Interval = new TimeSpan(0, 0, 0, 0, 1000);
            inputDelayTimer.Tick += delayedTimerEvent;
            lastInput = "";
            TextBoxUpdated = null;
            DelayedGotFocus = null;
        }

        #endregion // ---- Internal variables and constructor ----

        #region --- Set/Get values ---
        /// <summary>
        /// Get or set the text displayed in the TextBoxEx control.
        /// </summary>
        internal string Text {
            get { return this.textBox.Text; }
            set { this.textBox.Text = value; }
        }

        /// <summary>
        /// Get or set the delay time in milleseconds.
        /// </summary>
        internal int delayedUpdateTime {
            // Any fractional milliseconds in the interval are cut off by the int cast.
            get {return (int)this.inputDelayTimer.Interval.TotalMilliseconds;}
            set {
                // Stopping first drops any pending report, so a change of delay never fires a
                // report on its own.
                this.inputDelayTimer.Stop();
                this.inputDelayTimer.Interval = new TimeSpan(0, 0, 0, 0, value);
            }
        }
        #endregion  // ---- set / get values ----

        #region --- Events ---

        /// <summary>
        /// Event that occures when the time delay of the timer has elapsed.
        /// </summary>
        private void delayedTimerEvent(object sender, EventArgs e) {
            textUpdatedAfterDelay();
        }

        /// <summary>
        /// Event that occurs when the text is changed in the TextBoxEx control.
        /// </summary>     
        private void textBox_TextChanged(object sender, TextChangedEventArgs e) {
            // Every change restarts the delay, so a report waits for a full quiet interval after
            // the last keystroke.
            this.inputDelayTimer.Stop();
            if (!updating) {
                // Invoke DelayedGotFocus to leave the textbox.
                if (DelayedGotFocus != null) {
                    DelayedGotFocus();
                }
                // Start the timer to wait for
                // more text input (if activated to do so).
                if (this.TextBoxUpdated != null) {
                    // The timer only runs when TextBoxUpdated has a listener, so with no listener
                    // nothing is scheduled.
                    this.inputDelayTimer.Start();
                } 
            }
        }

        /// <summary>
        /// The last user input will be updated in the TextBox of TextBoxEx control.
        /// </summary>
        private void textUpdatedAfterDelay() {
            // Stopping here means a press of Enter cancels the pending tick, so the input is not
            // reported twice.
            this.inputDelayTimer.Stop();
            if (TextBoxUpdated != null) {
                TextBoxUpdated(textBox.Text);
                lastInput = textBox.Text;
            }
        }

        /// <summary>
        /// Event that updates the last user input immediately in the TextBox of TextBoxEx control when enter button is pressed.
        /// Activated when the enter button is pressed.
        /// </summary>
        private void textBox_KeyDown(object sender, KeyEventArgs e) {
            // Enter reports immediately and skips the delay, even while updating is set.
            if (e.Key == Key.Enter || e.Key == Key.Return) {
                textUpdatedAfterDelay();
            }
        }

        #endregion -- -Events -- --
    }
}
