using System;
using System.ComponentModel;
using System.Linq;
using Ralrarex.Common.Notifications;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Containers;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters;
using Ralrarex.Common.SensorPlugin.DeviceLayer.DeviceModel.Parameters.BaseTypes;
using Ralrarex.Common.Utils;
using Ralrarex.Plugins.Sensors.HOGxxx.Parameters;
using Ralrarex.Visuals.SensorPlugin.UserControls;

namespace Ralrarex.Plugins.Sensors.HOGxxx.Docs.ApplicationCharts.SscApplicationViewModels
{
    /// <summary>
    /// represents the speed left and right boxes the information throughout the SSI, etc
    /// </summary>
    /// <seealso cref="MechanicalConfigurationCalculationViewModelBase" />
    public class SingleParameterInformationViewModel : MechanicalConfigurationCalculationViewModelBase
    {
        private string _inputTitle;
        private string _title;
        /// <summary>
        ///     The upper limit parameter
        /// </summary>
        protected INumericParameter _upperLimitParameter;

        /// <summary>
        ///     Initializes a new instance of the <see cref="SingleParameterInformationViewModel" /> class.
        /// </summary>
        /// <param name="deviceModel"></param>
        /// <param name="notificationService"></param>
        protected SingleParameterInformationViewModel(IDeviceModel deviceModel, INotificationService notificationService) : base(deviceModel, notificationService, null)
        {
            // UpperLimitBoxLeft must already exist when the base constructor returns, otherwise
            // subscribing here throws.
            UpperLimitBoxLeft.PropertyChanged += UpperLimitBoxLeft_PropertyChanged;
        }

        /// <summary>
        ///     Gets the right user Units.
        /// </summary>
        /// <value>
        ///     The right user Units.
        /// </value>
        public ComboBoxParameterViewModel UserUnitBoxRight { get; private set; }

        /// <summary>
        ///     Gets the user unit box left.
        /// </summary>
        /// <value>
        ///     The user unit box left.
        /// </value>
        public ComboBoxParameterViewModel UserUnitBoxLeft { get; private set; }
        /// <summary>
        ///     Gets the right upper limit.
        /// </summary>
        /// <value>
        ///     The right upper limit.
        /// </value>
        public ManualSyncLinkedTextBoxViewModel UpperLimitBoxRight { get; private set; }
        /// <summary>
        ///     Gets the left upper limit.
        /// </summary>
        /// <value>
        ///     The left upper limit.
        /// </value>
        public ManualSyncLinkedTextBoxViewModel UpperLimitBoxLeft { get; private set; }

        /// <summary>
        ///     Gets a value indicating whether this instance is single line.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is single line; otherwise, <c>false</c>.
        /// </value>
        public static bool IsSingleLine => true;

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <value>
        /// The title.
        /// </value>
        public virtual string Title { get => _title; set => this.Set(ref _title, value); }
        /// <summary>
        /// Gets the input title.
        /// </summary>
        /// <value>
        /// The input title.
        /// </value>
        public virtual string InputTitle { get => _inputTitle; set => this.Set(ref _inputTitle, value); }

        /// <summary>
        ///     Releases unmanaged and - optionally - managed resources.
        /// </summary>
        public override void Dispose()
        {
            // The handler is only detached if the box was created, so disposing before setup does
            // not throw.
            if (UpperLimitBoxLeft != null)
                UpperLimitBoxLeft.PropertyChanged -= UpperLimitBoxLeft_PropertyChanged;

            base.Dispose();
        }

        /// <inheritdoc />
        protected override void SetupParameters(IDeviceModel deviceModel)
        {
            // If the model has no direction hysteresis parameter, or it is not numeric, this stays
            // null and both link boxes are built on null.
            _upperLimitParameter = deviceModel.GetParameter<IDirectionHysteresisParameter>() as INumericParameter;
        }

        /// <inheritdoc />
        protected override void ConfigurationParam_ValueChanged(object sender, ValueChangedEventArgs<object> e)
        {
            // The right unit list depends on the current configuration and switches between the
            // millimetre and inch winch lists. It is refreshed before the base handler
            // recalculates.
            UserUnitBoxRight.UpdateUsedParameter(GetCurrentWinchUnitParam());

            base.ConfigurationParam_ValueChanged(sender, e);
        }

        /// <summary>
        ///     Adds the link boxes to list.
        /// </summary>
        protected override void AddLinkBoxesToList()
        {
            _textInputs.Add(UpperLimitBoxLeft);
            _textInputs.Add(UpperLimitBoxRight);
        }

        /// <summary>
        ///     Setups the comboboxes.
        /// </summary>
        protected override void SetupComboBoxes()
        {
            UserUnitBoxLeft = new ComboBoxParameterViewModel(CreateAndAddDirectionUnitParam());

            // it is always defined
            UserUnitBoxLeft.SelectedItem = UserUnitBoxLeft.Items.FirstOrDefault(x => x.Flag.Equals(SpeedUnitParameter.States.UnitsDeg));

            _uiControlMappingsUpperLimit.Add(UserUnitBoxLeft, UpperLimitBoxLeft);
            UserUnitBoxLeft.PropertyChanged += UserUnitComboBoxValueChanged;


            // create right units
            _rightUserUnits = CreateAndAddDirectionUnitParam();
            // Both winch variants are created up front so that a configuration change only swaps
            // the list, not the parameters.
            _rightUserWinchUnits = CreateAndAddDirectionUnitWithWinchParam(SensorDirectionUnitList.WireRopelengthMilliMeter);
            _rightUserWinchUnitsWithInches = CreateAndAddDirectionUnitWithWinchParam(SensorDirectionUnitList.WireRopelengthInch);

            // The right box starts with whichever list GetCurrentWinchUnitParam picks. The left
            // box always offers the plain direction units.
            UserUnitBoxRight = new ComboBoxParameterViewModel(GetCurrentWinchUnitParam());

            // it is always defined
            UserUnitBoxRight.SelectedItem = UserUnitBoxRight.Items.FirstOrDefault(x => x.Flag.Equals(SpeedUnitParameter.States.UnitsDeg));
            _uiControlMappingsUpperLimit.Add(UserUnitBoxRight, UpperLimitBoxRight);

            UserUnitBoxRight.PropertyChanged += UserUnitComboBoxValueChanged;
        }

        /// <summary>
        ///     Setups the link boxes.
        /// </summary>
        protected override void SetupLinkBoxes()
        {
            UpperLimitBoxLeft = new ManualSyncLinkedTextBoxViewModel(_upperLimitParameter as INumericParameter);
            UpperLimitBoxRight = new ManualSyncLinkedTextBoxViewModel(_upperLimitParameter as INumericParameter);

            // Both boxes share one parameter and are co-linked, but only the left box is read and
            // written and listens to the parameter. The right box only shows the converted value.
            UpperLimitBoxLeft.CoLinkWithTextBox(UpperLimitBoxRight);
            _linkBoxesForReadWrite.Add(UpperLimitBoxLeft);

            UpperLimitBoxLeft.SetParameterListener();
            _preWinchUiControls.Add(UpperLimitBoxLeft);
        }

        /// <summary>
        /// Gets the mechanical factor.
        /// </summary>
        /// <param name="speedUnit">The speed unit.</param>
        /// <param name="isPreGear">Whether the factor is taken before the gear.</param>
        /// <returns></returns>
        protected override float GetMechanicalFactor(Unit speedUnit, bool isPreGear)
        {
            var (gearFactor, ropeLengthFactor) = GetGearFactorAndRopeLengthFactor();

            var distancePerCircle = 0.016666668f * ropeLengthFactor;
            var directionFactor = GetDirectionFactor();

            // Before the gear, neither the gear ratio nor the turning direction applies. The same
            // limit therefore reads identically however the sensor is mounted.
            if (isPreGear)
            {
                gearFactor = 1f;
                directionFactor = 1;
            }

            // This is the divisor for the per-second rope units. If the gear factor or the
            // direction factor is zero, those two units give infinity or NaN instead of a number.
            var rapToRpmFactor = gearFactor * directionFactor * 6f;

            // Degrees carry no extra constant, so every other unit is scaled relative to them.
            // Inches reuse the millimetre formula multiplied by MillimeterToInchFactor. An unknown
            // unit gives NaN, which then goes straight into UpdateFactor.
            return speedUnit switch
            {
                Unit.RoundsPerMin or Unit.Revolutions => gearFactor * directionFactor * 0.0027777778f,
                Unit.DegreePerSecond or Unit.Degree => gearFactor * directionFactor,
                Unit.RadianPerSecond or Unit.Radian => gearFactor * directionFactor * 0.017453292f,
                SensorDirectionUnitList.WireRopelengthMilliMeter => gearFactor * directionFactor * ropeLengthFactor * 0.0027777778f,
                SensorDirectionUnitList.WireRopelengthMilliMeterPerSec => gearFactor * directionFactor * distancePerCircle / rapToRpmFactor,
                SensorDirectionUnitList.WireRopelengthInch => gearFactor * directionFactor * ropeLengthFactor * 0.0027777778f * MillimeterToInchFactor,
                SensorDirectionUnitList.WireRopelengthInchPerSec => gearFactor * directionFactor * distancePerCircle * MillimeterToInchFactor / rapToRpmFactor,
                _ => float.NaN,
            };
        }

        /// <summary>
        ///     Updates the factors.
        /// </summary>
        /// <param name="comboVm"></param>
        /// <param name="linkedBox"></param>
        protected override void UpdateFactors(ComboBoxParameterViewModel comboVm, ManualSyncLinkedTextBoxViewModel linkedBox)
        {
            if (comboVm == null || linkedBox == null || comboVm.SelectedItem == null)
                return;

            var currentUnit = GetSelectedUnit(comboVm.SelectedItem.Flag);
            // Only the left box is registered as pre-winch. It gets the plain factor, while the
            // right box also gets the gear, the direction and the sign correction from
            // GetPositiveFactor.
            var isPreGear = _preWinchUiControls.Contains(linkedBox);
            // For example, a limit of -5 with a reverse direction gives 1 here, so the right box
            // keeps the sign already present in the value instead of flipping it twice.
            var postGearFactor = isPreGear ? 1 : GetPositiveFactor();

            // a negative value will change direction
            linkedBox.UpdateFactor(GetMechanicalFactor(currentUnit, isPreGear) * postGearFactor);
        }

        private void UpperLimitBoxLeft_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!e.PropertyName.Equals(nameof(ManualSyncLinkedTextBoxViewModel.Text)))
                return;

            if (!(sender is ManualSyncLinkedTextBoxViewModel linkBox))
                return;

            // The sign of the left value feeds GetPositiveFactor. So every text change on the left
            // recomputes the right factor, even when the unit has not changed.
            UpdateFactors(UserUnitBoxRight, UpperLimitBoxRight);
        }

        private void UserUnitComboBoxValueChanged(object sender, PropertyChangedEventArgs e)
        {
            if (!(sender is ComboBoxParameterViewModel vm))
                return;

            // This indexer throws if the combo box was never mapped. Both unit boxes are added in
            // SetupComboBoxes, so any new combo that uses this handler must be mapped there too.
            var mapping = _uiControlMappingsUpperLimit[vm];
            UpdateFactors(vm, mapping);
        }

        /// <summary>
        /// Gets the positive factor.
        /// </summary>
        /// <returns></returns>
        private float GetPositiveFactor()
        {
            // A text that does not parse, such as an empty box or a partly typed number, leaves
            // the sign unchanged.
            if (!float.TryParse(UpperLimitBoxLeft.Text, out float upperValue))
                return 1f;

            // The order of these checks matters. A direction factor of zero with a non-negative
            // value is caught here and returns 1, so the next check only applies to a strictly
            // negative direction.
            if (upperValue >= 0 && GetDirectionFactor() >= 0)
                return 1f;

            if (upperValue >= 0 && GetDirectionFactor() <= 0)
                return -1f;

            // given value has already the revers turn part
            if (upperValue < 0 && GetDirectionFactor() >= 0)
                return -1;

            if (upperValue < 0 && GetDirectionFactor() < 0)
                return 1;

            return 1f;
        }
    }
}
