/*
 * Declares the nested delegate signatures and enumerations of the partial LanneRen chart class,
 * covering its rendering, capture, touch, DPI and message callbacks, a status-code enum, and
 * interaction, layout and hit-test codes, plus a packed RECT struct. Nothing here holds state or
 * runs logic. The types only fix callback signatures and the integer value behind each enum name.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using ElvaRo.RenderingDefinitions;

namespace ElvaRo.WinForms.Charting
{
    public sealed partial class LanneRen
    {
        [Description("The delegate to use for handlers that receive the AfterRendering event.")]
        public delegate void AfterRenderingEventHandler(object sender, AfterRenderingEventArgs e);

        /// <summary>
        /// Status codes with explicit values 0 through 21 plus NotImplemented. Casting an int
        /// outside these values yields an unnamed enum value rather than an exception.
        /// </summary>
        public enum AlfErrorLevel : int
        {
            Ok = 0,
            NoLicenseAvailable = 1,
            Debugger = 2,
            Designer = 3,
            LicenseDataInvalid = 4,
            UpdateableTillMissing = 5,
            UpdateableTillInvalid = 6,
            AssemblyTooNew = 7,
            InvalidLicenseCode = 8,
            FloatingFailed = 9,
            DateExpired = 10,
            EvaluationExpired = 11,
            NotActivated = 12,
            NotActivatedToThisMachine = 13,
            Deactivated = 14,
            MonkeyBusiness = 15,
            InvalidStatus = 16,
            Revalidate = 17,
            ArctionServerPingFailed = 18,
            CustomerServerPingFailed = 19,
            InternetServerPingFailed = 20,
            AsyncOperStarted = 21,
            /// <summary>
            /// 2147483647 is int.MaxValue, the largest value of the int underlying type, well away
            /// from the contiguous 0–21 range.
            /// </summary>
            NotImplemented = 2147483647,
        }

        [Description("The delegate to use for handlers that receive the BeforeRendering event.")]
        public delegate void BeforeRenderingEventHandler(object sender, BeforeRenderingEventArgs e);

        [Description("The delegate to use for handlers that receive the Capture event.")]
        public delegate void CaptureEventHandler(object sender, CaptureEventArgs e);

        /// <summary>
        /// Unlike the event delegates here, this one receives only the message info and no sender
        /// argument.
        /// </summary>
        public delegate void ChartMessageHandler(ChartMessageInfo info);

        /// <summary>
        /// The DPI arrives separately for each axis. allowWindowResize is passed by ref, so a
        /// handler can change it and the invoking code sees the new value after the call returns.
        /// </summary>
        [Description("Delegate for DPI changed event.")]
        public delegate void DPIChangedHandler(LanneRen chart, float dpix, float dpiy, ref bool allowWindowResize);

        [Description("The delegate to use for handlers that receive the MultiTouchDown event.")]
        public delegate void MultiTouchDownEventHandler(object sender, MultiTouchEventArgs e);

        [Description("The delegate to use for handlers that receive the MultiTouchMove event.")]
        public delegate void MultiTouchMoveEventHandler(object sender, MultiTouchEventArgs e);

        [Description("The delegate to use for handlers that receive the MultiTouchUp event.")]
        public delegate void MultiTouchUpEventHandler(object sender, MultiTouchEventArgs e);

        /// <summary>
        /// Sequential layout with Pack = 1 places the four 32-bit ints in declared order with no
        /// padding, 16 bytes in all. This is the left, top, right, bottom order of the Win32 RECT
        /// structure.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RECT
        {
            public int left;
            public int top;
            public int right;
            public int bottom;
        }

        [Description("Delegate for ChartError event.")]
        public delegate void RenderingEngineChangedHandler(RendererDeviceType rendererDevice, RenderDeviceInfo info, LanneRen chart, DateTime timeStamp);

        public delegate void TotalChartCountChangedEventHandler(object sender, TotalChartCountChangedEventArgs e);

        internal delegate void ChartAction();

        /// <summary>
        /// Private, so visible only inside LanneRen, unlike the internal ChartAction, which has the
        /// same parameterless void signature.
        /// </summary>
        private delegate void UiAction();

        /// <summary>
        /// Returns the measured bounds of the text for the given font as a RectangleRD.
        /// </summary>
        internal delegate RectangleRD TextMeasureHandler(string text, global::qeirj font);

        private enum LoadState : int
        {
            NotLoaded = 0,
            Loading = 1,
            Loaded = 2,
            /// <summary>
            /// Default shares 0 with NotLoaded, so default(LoadState) and an unassigned field both
            /// read as NotLoaded, and Default == NotLoaded is true.
            /// </summary>
            Default = 0,
        }

        private enum RenderState : int
        {
            Idle = 0,
            Rendering = 1,
            Finished = 2,
        }

        private enum SizeConstant : int
        {
            Large = 11,
            Small = 9,
        }

        internal enum Direction : int
        {
            None = 0,
            Horizontal = 1,
            Vertical = 2,
            /// <summary>
            /// Both = 3 equals Horizontal | Vertical (1 | 2), so a bitwise test for either bit
            /// succeeds on Both even though the enum has no Flags attribute.
            /// </summary>
            Both = 3,
        }

        internal enum MouseInteraction : int
        {
            None = 0,
            Zoom = 1,
            Pan = 2,
            Rotate = 3,
            Measure = 4,
            Select = 5,
            Drag = 6,
        }

        /// <summary>
        /// Values run contiguously from 0 to 24, so any int in that range casts to a named member.
        /// </summary>
        internal enum UpdateReason : int
        {
            Reason00 = 0,
            Reason01 = 1,
            Reason02 = 2,
            Reason03 = 3,
            Reason04 = 4,
            Reason05 = 5,
            Reason06 = 6,
            Reason07 = 7,
            Reason08 = 8,
            Reason09 = 9,
            Reason10 = 10,
            Reason11 = 11,
            Reason12 = 12,
            Reason13 = 13,
            Reason14 = 14,
            Reason15 = 15,
            Reason16 = 16,
            Reason17 = 17,
            Reason18 = 18,
            Reason19 = 19,
            Reason20 = 20,
            Reason21 = 21,
            Reason22 = 22,
            Reason23 = 23,
            Reason24 = 24,
        }

        /// <summary>
        /// Values run contiguously from 0 to 9.
        /// </summary>
        internal enum LayoutStage : int
        {
            Stage0 = 0,
            Stage1 = 1,
            Stage2 = 2,
            Stage3 = 3,
            Stage4 = 4,
            Stage5 = 5,
            Stage6 = 6,
            Stage7 = 7,
            Stage8 = 8,
            Stage9 = 9,
        }

        /// <summary>
        /// Values run contiguously from 0 to 20.
        /// </summary>
        internal enum HitTestTarget : int
        {
            Target00 = 0,
            Target01 = 1,
            Target02 = 2,
            Target03 = 3,
            Target04 = 4,
            Target05 = 5,
            Target06 = 6,
            Target07 = 7,
            Target08 = 8,
            Target09 = 9,
            Target10 = 10,
            Target11 = 11,
            Target12 = 12,
            Target13 = 13,
            Target14 = 14,
            Target15 = 15,
            Target16 = 16,
            Target17 = 17,
            Target18 = 18,
            Target19 = 19,
            Target20 = 20,
        }

        internal enum SortOrder : int
        {
            Ascending = 0,
            Descending = 1,
        }

        internal enum PositionKind : int
        {
            Position0 = 0,
            Position1 = 1,
            Position2 = 2,
            Position3 = 3,
            Position4 = 4,
            Position5 = 5,
            /// <summary>
            /// Alias4 and Alias5 reuse 4 and 5, so Alias4 == Position4 and Alias5 == Position5.
            /// ToString on such a value may return either name, so compare values, not name
            /// strings.
            /// </summary>
            Alias4 = 4,
            Alias5 = 5,
        }

        /// <summary>
        /// pointIndex is optional, and callers that omit it pass -1.
        /// </summary>
        internal delegate LineSeriesCoordinateSolveResult CoordinateSolver(float coordinate, int seriesIndex, int pointIndex = -1);
    }
}
