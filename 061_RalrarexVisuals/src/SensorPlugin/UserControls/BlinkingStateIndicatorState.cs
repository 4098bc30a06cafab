/*
 * Shows a state as a colour that flips between two colours about once a second, for any value
 * equal to the given state value. The constructor starts on the first colour and starts a loop
 * that is not awaited. After each one-second delay the loop swaps Color, which raises
 * PropertyChanged through Caliburn's Set. StopBlinking cancels the shared token source, and the
 * loop ends at its next check.
 */
using System.Windows.Media;
using Ralrarex.Visuals.SensorPlugin.Utils;
using Caliburn.Micro;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Ralrarex.Visuals.SensorPlugin.UserControls
{
    public class BlinkingStateIndicatorState<TStateValue> : PropertyChangedBase, IStateIndicatorState<TStateValue>
    {
        private readonly Color _color1;
        private readonly Color _color2;
        private readonly Func<TStateValue, bool> _evalFunc;
        private Color _activeColor;
        private readonly CancellationTokenSource _cts = new CancellationTokenSource();

        public BlinkingStateIndicatorState(TStateValue stateValue, string text, Color color1, Color color2)
        {
            _color1 = color1;
            _color2 = color2;
            // A value counts as this state only when the stored stateValue's Equals returns true
            // for it.
            _evalFunc = value => stateValue.Equals(value);
            Text = text;
            Color = color1;
            StartBlinking();
        }

        public string Text { get; }

        public Color Color
        {
            get => _activeColor;
            set => Set(ref _activeColor, value);
        }

        public bool HasValue(TStateValue value)
        {
            return _evalFunc(value);
        }

        public void StopBlinking()
        {
            _cts.Cancel();
        }

        private async Task StartBlinking()
        {
            while (!_cts.IsCancellationRequested)
            {
                await Task.Delay(1000);
                Color = Color == _color1 ? _color2 : _color1;
            }
        }
    }
}
