/*
 * Shows a shrunken picture of a chart with a movable rectangle over it, and turns that rectangle's
 * position and size into X and Y axis ranges on the chart. To take the picture, the chart's
 * settings are backed up and a static copy of the chart is laid over it. Axes, title, legend and
 * margins are then switched to the snapshot options and the view is zoomed to fit. On the next
 * AfterRendering the chart is captured and the backed-up settings are put back. The captured axis
 * ranges and plot-area rectangle then act as the reference frame, and CoordinateMapper together
 * with GetBitmapTransform map between axis values, bitmap pixels and picture box pixels in both
 * directions. Drags and wheel steps move the rectangle directly and flag a pending axis update,
 * which a background thread posts back to the UI thread at a throttled rate, while mIsSuppressed,
 * mIsSettingAxisRanges and mIsSnapshotUpdateNeeded keep capture, chart-driven redraws and user
 * input from feeding back into each other.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using ElvaRo.WinForms.Charting.Axes;

namespace ElvaRo.WinForms.Charting.CustomControls.LiteZoomBar
{
    /// <summary>
    /// Hosts a black panel, a snapshot picture box docked inside it, and the PanZoomRect overlay as
    /// a child of that picture box; all rectangle geometry below is expressed in picture box client
    /// pixels.
    /// </summary>
    public class LiteZoomBar : System.Windows.Forms.UserControl
    {
        #region Setup

        public LiteZoomBar()
        {
            InitializeComponent();

            // Parenting the rectangle to the picture box makes its Bounds picture-box client
            // coordinates, which is the frame GetBitmapTransform and GetZoomRectDisplayInfo
            // compute in.
            this.panZoom_panZoomRect.Parent = this.pictureBox_snapshot;
            // The rectangle must paint above the snapshot image, so it is raised here and again
            // after every bounds update.
            this.panZoom_panZoomRect.BringToFront();

            // The worker thread is started before any chart is attached; until a drag or wheel
            // step sets mIsAxisUpdatePending it only wakes on its timeout and sleeps again.
            mCancellationTokenSource = new CancellationTokenSource();
            mBitmapUpdateEvent = new AutoResetEvent(false);
            // A background thread does not keep the process alive, and below-normal priority keeps
            // the polling loop from competing with the UI thread.
            mBitmapThread = new Thread(BitmapButlerWorker)
            {
                IsBackground = true,
                Name = "LiteZoomBar-Butler",
                Priority = ThreadPriority.BelowNormal
            };
            mBitmapThread.Start();

            // Double buffering with all painting in WM_PAINT avoids flicker while the rectangle is
            // moved over the picture many times per second.
            this.SetStyle(
                          ControlStyles.UserPaint |
                          ControlStyles.AllPaintingInWmPaint |
                          ControlStyles.OptimizedDoubleBuffer, true);
            // A resize of any of these three controls changes where the snapshot image is drawn,
            // so all of them recompute the rectangle through the same handler.
            this.SizeChanged += this.LiteZoomBar_SizeChanged;
            this.panel_snapshotOuter.SizeChanged += this.LiteZoomBar_SizeChanged;
            this.pictureBox_snapshot.SizeChanged += this.LiteZoomBar_SizeChanged;

            // Wheel events are taken both from the rectangle and from the control itself, so
            // zooming works whichever of them receives the message.
            this.panZoom_panZoomRect.MouseWheel += this.PanZoom_MouseWheel;
            this.MouseWheel += this.PanZoom_MouseWheel;

            this.panZoom_panZoomRect.MouseDown += this.PanZoom_MouseDown;
            this.panZoom_panZoomRect.MouseMove += this.PanZoom_MouseMove;
            this.panZoom_panZoomRect.MouseUp += this.PanZoom_MouseUp;
            // Leaving the rectangle ends a drag as if the button were released, and entering it
            // takes focus so wheel messages reach it.
            this.panZoom_panZoomRect.MouseLeave += PanZoom_MouseLeave;
            this.panZoom_panZoomRect.MouseEnter += PanZoom_MouseEnter;

            // The field initializer has already run, so options_ is non-null here and the
            // subscription cannot fail.
            options_.Changed += Options_Changed;
        }

        /// <summary>
        /// An options change can alter both the rectangle's border and what the snapshot shows, so
        /// the rectangle is restyled and the snapshot is retaken.
        /// </summary>
        private void Options_Changed(object sender, EventArgs e)
        {
            UpdateZoomRectStyling();
            RefreshZoomBar();
        }

        private System.Windows.Forms.Panel SnapshotOuterPanel
        {
            get { return this.panel_snapshotOuter; }
        }

        private PictureBox PictureBoxSnapshot
        {
            get { return this.pictureBox_snapshot; }
        }

        private PanZoomRect PanZoomRect
        {
            get { return this.panZoom_panZoomRect; }
        }

        /// <summary>
        /// Mouse positions for drag start, drag move and wheel anchoring are all converted into
        /// this control's client space, so their differences are consistent; it falls back to the
        /// picture box when the rectangle has no parent.
        /// </summary>
        private System.Windows.Forms.Control MouseEventTargetControl
        {
            get { return PanZoomRect.Parent ?? PictureBoxSnapshot; }
        }

        /// <summary>
        /// Represents the min and max values of a visible axis section
        /// </summary>
        private struct VisAxisSection
        {
            /// <summary>
            /// No ordering of Min and Max is enforced; CalculateIntersection can produce Max &lt;=
            /// Min, which callers read as "no overlap".
            /// </summary>
            public double Min;
            public double Max;
            public VisAxisSection(double min, double max)
            {
                Min = min;
                Max = max;
            }
        }

        /// <summary>
        /// Represents the position, width and height of an element
        /// </summary>
        private struct ElementSectionSize
        {
            /// <summary>
            /// Used for mInitialZoomRect, the plot area inside the snapshot bitmap in bitmap
            /// pixels.
            /// </summary>
            public double Left;
            public double Top;
            public double Width;
            public double Height;
            public ElementSectionSize(double left, double top, double width, double height)
            {
                Left = left;
                Top = top;
                Width = width;
                Height = height;
            }
        }

        /// <summary>
        /// Converts between axis values and snapshot bitmap pixel coordinates.
        /// </summary>
        private static class CoordinateMapper
        {
            /// <summary>
            /// Linear map from axis values to bitmap pixels inside plotRect, with Y inverted
            /// because pixel Y grows downward. Example: X axis 0..100, plotRect Left 10 Width 200,
            /// value 25 gives 10 + 25*200/100 = 60; Y axis 0..10, Top 5 Height 100, value 8 gives 5
            /// + (10-8)*100/10 = 25.
            /// </summary>
            internal static PointF ToBitmapCoordinates(PointF axisCoordinates, VisAxisSection xAxisSection, VisAxisSection yAxisSection, ElementSectionSize plotRect)
            {
                float x = (float)(plotRect.Left + (axisCoordinates.X - xAxisSection.Min) * plotRect.Width / (xAxisSection.Max - xAxisSection.Min));
                float y = (float)(plotRect.Top + (yAxisSection.Max - axisCoordinates.Y) * plotRect.Height / (yAxisSection.Max - yAxisSection.Min));
                return new PointF(x, y);
            }

            /// <summary>
            /// Inverse of ToBitmapCoordinates. Using the same example, pixel X 60 gives 0 +
            /// (60-10)*100/200 = 25 and pixel Y 25 gives 10 - (25-5)*10/100 = 8.
            /// </summary>
            internal static PointF ToAxisCoordinates(PointF bitmapCoordinates, VisAxisSection xAxisSection, VisAxisSection yAxisSection, ElementSectionSize plotRect)
            {
                float x = (float)(xAxisSection.Min + (bitmapCoordinates.X - plotRect.Left) * (xAxisSection.Max - xAxisSection.Min) / plotRect.Width);
                float y = (float)(yAxisSection.Max - (bitmapCoordinates.Y - plotRect.Top) * (yAxisSection.Max - yAxisSection.Min) / plotRect.Height);
                return new PointF(x, y);
            }

            /// <summary>
            /// Called by UpdateZoomRectDisplayIfRequired, which passes axis values it already holds
            /// as doubles.
            /// </summary>
            internal static PointF ToBitmapCoordinates(double axisX, double axisY, VisAxisSection xAxisSection, VisAxisSection yAxisSection, ElementSectionSize plotRect)
            {
                // Same mapping as above, but the axis values stay in double precision.
                float x = (float)(plotRect.Left + (axisX - xAxisSection.Min) * plotRect.Width / (xAxisSection.Max - xAxisSection.Min));
                float y = (float)(plotRect.Top + (yAxisSection.Max - axisY) * plotRect.Height / (yAxisSection.Max - yAxisSection.Min));
                return new PointF(x, y);
            }

            /// <summary>
            /// Called by UpdateChartAxesXYIfRequired to turn the rectangle's corner pixels back
            /// into the axis ranges it sets on the chart.
            /// </summary>
            internal static (double X, double Y) ToAxisValues(PointF bitmapCoordinates, VisAxisSection xAxisSection, VisAxisSection yAxisSection, ElementSectionSize plotRect)
            {
                // Same mapping as ToAxisCoordinates, but the axis values stay in double precision.
                double x = xAxisSection.Min + (bitmapCoordinates.X - plotRect.Left) * (xAxisSection.Max - xAxisSection.Min) / plotRect.Width;
                double y = yAxisSection.Max - (bitmapCoordinates.Y - plotRect.Top) * (yAxisSection.Max - yAxisSection.Min) / plotRect.Height;
                return (x, y);
            }
        }

        /// <summary>
        /// Covers the chart with a static picture of itself while it is rendered for the snapshot.
        /// Disposing it removes the picture and restores the chart view.
        /// </summary>
        private sealed class BitmapHost : IDisposable
        {
            private readonly PictureBox mPictureBox;
            private readonly Image mImage;

            private BitmapHost(PictureBox pictureBox, Image image)
            {
                mPictureBox = pictureBox;
                mImage = image;
            }

            /// <summary>
            /// Returns null for a null chart, and callers store that result in mSnapshot, which is
            /// null-checked before each disposal.
            /// </summary>
            public static BitmapHost CreateFrom(LanneRen chart)
            {
                if (chart == null)
                    return null;

                Image image = chart.CaptureToBitmap(null);
                // The picture fills the chart and is brought to front, so while the chart
                // re-renders with snapshot settings the user keeps seeing the previous look.
                PictureBox pictureBox = new PictureBox
                {
                    Dock = DockStyle.Fill,
                    SizeMode = PictureBoxSizeMode.StretchImage,
                    Image = image,
                    BackColor = chart.BackColor,
                    Margin = Padding.Empty,
                    TabStop = false
                };
                chart.Controls.Add(pictureBox);
                pictureBox.BringToFront();
                return new BitmapHost(pictureBox, image);
            }

            /// <summary>
            /// Each step has its own try block, so a failure while removing the picture box still
            /// lets the image be disposed.
            /// </summary>
            public void Dispose()
            {
                try
                {
                    if (mPictureBox != null)
                    {
                        System.Windows.Forms.Control parent = mPictureBox.Parent;
                        // The picture box leaves its parent before it is disposed, and the parent
                        // is invalidated afterwards so the chart repaints the area the picture
                        // covered.
                        if (parent != null)
                            parent.Controls.Remove(mPictureBox);
                        mPictureBox.Dispose();
                        if (parent != null)
                            parent.Invalidate();
                    }
                }
                catch
                {
                    /* ignored */
                }

                try
                {
                    // The image is released only after the picture box showing it is gone, so it
                    // is never painted after disposal.
                    mImage?.Dispose();
                }
                catch
                {
                    /* ignored */
                }
            }
        }

        /// <summary>
        /// Options which control the behavior of this <see cref="LiteZoomBar"/>.
        /// </summary>
        public LiteZoomBarOptions Options
        {
            get { return options_; }
            // The old options object is unsubscribed first so its later changes no longer reach
            // this control; a null value is replaced by default options, so options_ stays
            // non-null through this setter.
            set
            {
                if (!ReferenceEquals(options_, value))
                {
                    if (options_ != null)
                        options_.Changed -= Options_Changed;
                    options_ = value ?? new LiteZoomBarOptions();
                    options_.Changed += Options_Changed;

                    // Styling is applied before the snapshot refresh, because the wheel and bounds
                    // math read the border thickness from options_.
                    UpdateZoomRectStyling();
                    RefreshZoomBar();
                }
            }
        }

        #endregion

        #region Variables

        private LanneRen mChart;
        /// <summary>
        /// The -1 start values differ from any real size by at least 0.5, so the first non-forced
        /// UpdateChartInfo always counts as a size change.
        /// </summary>
        private double mPrevSnapshotOuterWidthPx = -1;
        private double mPrevSnapshotOuterHeightPx = -1;
        private double mPrevChartWidthPx = -1;
        private double mPrevChartHeightPx = -1;
        /// <summary>
        /// Rectangle.Empty marks "no axis update flagged yet in this drag", which PanZoom_MouseMove
        /// treats as a change whatever the distance.
        /// </summary>
        private Rectangle mPrevPanZoomRectBounds = Rectangle.Empty;
        /// <summary>
        /// A drag must move the rectangle at least this many pixels in X or Y since the last
        /// flagged position before another axis update is requested.
        /// </summary>
        private const int PanZoomRectMoveThresholdPx = 3;
        internal LiteZoomBarOptions options_ = new LiteZoomBarOptions();
        /// <summary>
        /// InitialSetup returns at once when this is false, so AfterRendering no longer moves the
        /// rectangle.
        /// </summary>
        private bool mIsRenderSyncEnabled = true;
        /// <summary>
        /// Set by UpdateChartInfo and cleared in CaptureSnapshot; while it is true
        /// UpdateZoomRectDisplayIfRequired does nothing, because the stored snapshot ranges
        /// describe an outdated picture.
        /// </summary>
        private bool mIsSnapshotUpdateNeeded;

        #region Chart state backup
        /// <summary>
        /// These single values hold axis 0, legend box 0, title, margins and interaction state; the
        /// per-axis lists below take precedence, and these values fill in for axes or legends
        /// beyond the lists' length.
        /// </summary>
        private bool m_DataCursorVisible;
        private bool m_InteractionsEnabled;
        private VisAxisSection mChartOriginalXAxisSection;
        private VisAxisSection mChartOriginalYAxisSection;
        /// <summary>
        /// Set by OnCaptureReadyOnce and by RefreshZoomBar; CaptureSnapshot puts the backed-up
        /// settings back only while it is true and clears it afterwards.
        /// </summary>
        private bool mIsRestoreRequired;
        private bool m_AutoAdjustMargins;
        private bool m_LegendVisible;
        private bool m_TitleVisible;
        private bool m_XAxesVisible;
        private bool m_YAxesVisible;
        private Padding m_ChartMarginBackup;
        private Padding m_ChartViewMarginBackup;
        /// <summary>
        /// Saved in PanZoom_MouseDown before the chart is switched to a 30 fps limited frame rate,
        /// and written back in PanZoom_MouseUp.
        /// </summary>
        private ChartUpdateTypes m_OriginalRenderOptionsUpdateType;
        private int m_OriginalRenderOptionsFrameRateLimit;
        #endregion

        #region Dragging and zooming
        private bool mIsDragging;
        private Point mDragStartPoint;
        /// <summary>
        /// Bounds of the rectangle at mouse down; each move places the rectangle at this origin
        /// plus the cursor's total offset from mDragStartPoint, so rounding does not accumulate
        /// over a drag.
        /// </summary>
        private RectangleF mDragStartZoomRect;
        /// <summary>
        /// Smallest inner rectangle size the wheel can shrink to, in picture box pixels.
        /// </summary>
        private const float MinRectWidthPx = 6f;
        private const float MinRectHeightPx = 6f;
        /// <summary>
        /// Base of the wheel zoom: a Delta of +120 gives a factor of 1.2 and -120 gives 1/1.2,
        /// about 0.833, and the inner width is divided by that factor.
        /// </summary>
        private const double ZoomSpeed = 1.2;
        private bool mIsAxisSpanFullyZoomedOut;
        /// <summary>
        /// Set on the UI thread by drag and wheel handlers, read and cleared by the worker, and
        /// also cleared in PanZoom_MouseUp after the final update is applied directly.
        /// </summary>
        private bool mIsAxisUpdatePending;
        #endregion

        #region Background thread for throttled axis updates
        private CancellationTokenSource mCancellationTokenSource;
        private AutoResetEvent mBitmapUpdateEvent;
        private Thread mBitmapThread;
        /// <summary>
        /// Sleep of the worker when a wake-up finds no pending axis update.
        /// </summary>
        private const int mBitmapThreadThrottleMs = 10;
        #endregion

        #region Are we updating?
        /// <summary>
        /// Used by the worker as its wait timeout and as the minimum gap between two posted axis
        /// updates, so at most about 60 updates per second reach the chart.
        /// </summary>
        private const int mRefreshZoomBarEventsSuppressionMs = 16;

        /// <summary>
        /// True from the start of a capture until CaptureSnapshot finishes; UpdateChartInfo and
        /// RefreshZoomBar return early meanwhile, so a second capture cannot start on top of the
        /// first.
        /// </summary>
        private bool mIsSuppressed;
        /// <summary>
        /// True while this control sets axis ranges itself, so Axis_RangeChanged ignores the range
        /// changes it causes.
        /// </summary>
        private bool mIsSettingAxisRanges;
        private System.Windows.Forms.Timer mDebounceTimer = null;
        /// <summary>
        /// Delay after the last chart size change before a new snapshot is taken.
        /// </summary>
        private const int DEBOUNCE_MS = 50;
        private IDisposable mSnapshot = null; // holds the PictureBox host; disposing it restores the chart
        /// <summary>
        /// The chart's TableLayoutPanel or FlowLayoutPanel parent whose layout is suspended during
        /// a capture; CaptureSnapshot or Dispose resumes it and clears the field.
        /// </summary>
        private System.Windows.Forms.Control mViewHost = null;
        #endregion

        // Bitmap states currently displayed by picturebox
        private VisAxisSection mSnapshotXAxisSection;
        /// <summary>
        /// Axis 0 ranges at capture time; every mapping between the rectangle and axis values is
        /// relative to these.
        /// </summary>
        private VisAxisSection mSnapshotYAxisSection;
        /// <summary>
        /// Pixel size of the snapshot bitmap; it stays 0 until the first capture, and most handlers
        /// return early while it is not positive.
        /// </summary>
        private double mSnapshotWidthPx;
        private double mSnapshotHeightPx;
        /// <summary>
        /// Plot area inside the snapshot bitmap, in bitmap pixels; it is the area that corresponds
        /// to the snapshot axis ranges.
        /// </summary>
        private ElementSectionSize mInitialZoomRect;

        /// <summary>
        /// Per-axis visibility backups filled before a capture and put back by the restore.
        /// </summary>
        private List<bool> mOriginalXAxesVisible = new List<bool>();
        /// <summary>
        /// Entries are indexed like the chart's axis and legend collections at backup time, which
        /// is how CaptureSnapshot matches them back to axes.
        /// </summary>
        private List<VisAxisSection> mOriginalXAxisSections = new List<VisAxisSection>();
        private List<VisAxisSection> mOriginalYAxisSections = new List<VisAxisSection>();
        private List<bool> mOriginalYAxesVisible = new List<bool>();
        private List<bool> mOriginalLegendBoxesVisible = new List<bool>();

        #endregion

        #region Initialization & Eventhandling chart

        /// <inheritdoc />
        public LiteZoomBar(ref LanneRen chart) : this()
        {
            // Chains to the parameterless constructor first, so the child controls and the worker
            // thread exist before the chart is attached.
            RefChart(ref chart);
        }

        /// <summary>
        /// Sets the LanneRen instance for the zoombar.
        /// </summary>
        /// <param name="chart">Reference to the LanneRen instance.</param>
        public void RefChart(ref LanneRen chart)
        {
            // Throws on null; otherwise it hooks AfterRendering for rectangle resync and
            // SizeChanged for debounced recapture, then forces the first capture.
            mChart = chart ?? throw new ArgumentNullException(nameof(chart));
            mChart.AfterRendering += InitialSetup;
            // A Windows Forms timer ticks on the UI thread, so DebounceTimer_Tick may touch the
            // chart and controls directly.
            mDebounceTimer = new System.Windows.Forms.Timer { Interval = DEBOUNCE_MS };
            mDebounceTimer.Tick += DebounceTimer_Tick;
            mChart.SizeChanged += OnChartSizeChanged;
            UpdateChartInfo(true);
        }

        /// <summary>
        /// Synchronizes the zoom rectangle with the chart after rendering.
        /// </summary>
        private void InitialSetup(object sender, AfterRenderingEventArgs e)
        {
            // Runs after every chart render, not only the first: once a snapshot exists, the
            // rectangle is recomputed from the chart's current axis ranges, so panning or zooming
            // inside the chart moves the rectangle too.
            if (!mIsRenderSyncEnabled || mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0 || this.IsDisposed || !this.IsHandleCreated)
                return;
            UpdateZoomRectDisplayIfRequired();
            RepaintPanZoomRect();
        }

        /// <summary>
        /// Fills the per-axis and per-legend lists from the chart's current collections;
        /// CaptureSnapshot writes them back by index after the capture.
        /// </summary>
        private void BackupAxesState()
        {
            // Backup ranges and visibility of all axes and visibility of all legend boxes
            mOriginalXAxisSections.Clear();
            mOriginalXAxesVisible.Clear();
            foreach (AxisX axis in mChart.ViewXY.XAxes)
            {
                mOriginalXAxisSections.Add(new VisAxisSection(axis.m_dMinimum, axis.m_dMaximum));
                mOriginalXAxesVisible.Add(axis.Visible);
            }
            mOriginalYAxisSections.Clear();
            mOriginalYAxesVisible.Clear();
            foreach (AxisY axis in mChart.ViewXY.YAxes)
            {
                mOriginalYAxisSections.Add(new VisAxisSection(axis.m_dMinimum, axis.m_dMaximum));
                mOriginalYAxesVisible.Add(axis.Visible);
            }
            mOriginalLegendBoxesVisible.Clear();
            for (int i = 0; i < mChart.ViewXY.LegendBoxes.Count; i++)
                mOriginalLegendBoxesVisible.Add(mChart.ViewXY.LegendBoxes[i].Visible);
        }

        /// <summary>
        /// With more than one Y axis only the X range is driven by the rectangle, which then always
        /// spans the full snapshot height.
        /// </summary>
        private static bool HasMultipleYAxes(LanneRen chart)
        {
            return chart != null && chart.ViewXY != null && chart.ViewXY.YAxes.Count > 1;
        }

        private static bool IsMultiViewMode(LanneRen chart)
        {
            return HasMultipleYAxes(chart);
        }

        /// <summary>
        /// Background worker which applies pending zoom rectangle changes to the chart axes at a limited rate.
        /// </summary>
        private void BitmapButlerWorker()
        {
            // Loop: wait for a signal or 16 ms, take and clear the pending flag, post
            // UpdateChartAxesXYIfRequired to the UI thread, then hold off for 16 ms. Example: a
            // drag that signals on every mouse move still produces at most one posted update per
            // 16 ms.
            CancellationToken token = mCancellationTokenSource.Token;
            Stopwatch stopwatch = new Stopwatch();
            int intervalMs = Math.Max(1, mRefreshZoomBarEventsSuppressionMs);
            while (!token.IsCancellationRequested)
            {
                // WaitOne returns early on SignalBitmapUpdate and otherwise times out, so the loop
                // also checks the token and flag periodically.
                mBitmapUpdateEvent.WaitOne(intervalMs > 0 ? intervalMs : 15);
                if (token.IsCancellationRequested)
                    break;

                bool applyAxes = false;
                // The flag is cleared before posting, so a drag step that sets it again while the
                // update runs is picked up in the next round.
                if (mIsAxisUpdatePending)
                {
                    applyAxes = true;
                    mIsAxisUpdatePending = false;
                }

                if (applyAxes)
                {
                    // Control members may only run on the UI thread, so the update is queued with
                    // BeginInvoke, which returns without waiting; an exception from a handle
                    // destroyed between the check and the call is swallowed.
                    if (!this.IsDisposed && this.IsHandleCreated)
                    {
                        try
                        {
                            this.BeginInvoke(new MethodInvoker(UpdateChartAxesXYIfRequired));
                        }
                        catch
                        {
                            /* ignored */
                        }
                    }

                    // Polling the token every 1 ms inside the hold-off lets Dispose stop the
                    // thread without waiting out the full interval.
                    if (intervalMs > 0)
                    {
                        stopwatch.Restart();
                        while (stopwatch.ElapsedMilliseconds < intervalMs)
                        {
                            if (token.IsCancellationRequested)
                                break;
                            Thread.Sleep(1);
                        }
                    }
                }
                else
                {
                    Thread.Sleep(mBitmapThreadThrottleMs);
                }
            }
        }

        /// <summary>
        /// Wakes the worker immediately instead of at its next timeout; exceptions from an event
        /// already disposed during teardown are swallowed.
        /// </summary>
        private void SignalBitmapUpdate()
        {
            try { mBitmapUpdateEvent?.Set(); } catch { }
        }

        /// <summary>
        /// Builds the child controls: a black panel docked to fill, a picture box docked inside it
        /// in Zoom size mode, and the rectangle placed inside the picture box. Because of Zoom
        /// mode, GetBitmapTransform takes its uniform-scale branch unless SizeMode is changed.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.panel_snapshotOuter = new System.Windows.Forms.Panel();
            this.pictureBox_snapshot = new System.Windows.Forms.PictureBox();
            this.panZoom_panZoomRect = new PanZoomRect();
            this.panel_snapshotOuter.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_snapshot)).BeginInit();
            this.SuspendLayout();
            // 
            // panel_snapshotOuter
            // 
            this.panel_snapshotOuter.BackColor = System.Drawing.Color.Black;
            this.panel_snapshotOuter.Controls.Add(this.pictureBox_snapshot);
            this.pictureBox_snapshot.Controls.Add(this.panZoom_panZoomRect);
            this.panel_snapshotOuter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel_snapshotOuter.Location = new System.Drawing.Point(0, 0);
            this.panel_snapshotOuter.Margin = new System.Windows.Forms.Padding(0);
            this.panel_snapshotOuter.Name = "panel_snapshotOuter";
            this.panel_snapshotOuter.Size = new System.Drawing.Size(600, 160);
            this.panel_snapshotOuter.TabIndex = 0;
            // 
            // pictureBox_chartSnapshot
            // 
            this.pictureBox_snapshot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pictureBox_snapshot.Location = new System.Drawing.Point(0, 0);
            this.pictureBox_snapshot.Margin = new System.Windows.Forms.Padding(0);
            this.pictureBox_snapshot.Name = "pictureBox_chartSnapshot";
            this.pictureBox_snapshot.Size = new System.Drawing.Size(600, 160);
            this.pictureBox_snapshot.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox_snapshot.TabIndex = 0;
            this.pictureBox_snapshot.TabStop = false;
            // 
            // PanZoomRect
            // 
            this.panZoom_panZoomRect.Location = new System.Drawing.Point(10, 10);
            this.panZoom_panZoomRect.Margin = new System.Windows.Forms.Padding(0);
            this.panZoom_panZoomRect.Name = "panZoom_panZoomRect";
            this.panZoom_panZoomRect.Size = new System.Drawing.Size(140, 80);
            this.panZoom_panZoomRect.TabIndex = 1;
            this.panZoom_panZoomRect.TabStop = false;
            // 
            // LiteZoomBar
            // 
            this.Controls.Add(this.panel_snapshotOuter);
            this.Name = "LiteZoomBar";
            this.Size = new System.Drawing.Size(600, 160);
            this.panel_snapshotOuter.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox_snapshot)).EndInit();
            this.ResumeLayout(false);

        }

        private System.ComponentModel.IContainer components;

        private System.Windows.Forms.Panel panel_snapshotOuter;
        private System.Windows.Forms.PictureBox pictureBox_snapshot;
        private PanZoomRect panZoom_panZoomRect;

        /// <summary>
        /// Teardown order: chart and option handlers are detached, the displayed image and
        /// components are released, and the worker is stopped before its event and token source are
        /// disposed; finally the cover picture is removed from the chart and any suspended host
        /// layout is resumed.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                try
                {
                    // All chart unsubscriptions share one try block, so a chart in a broken state
                    // still ends with mChart cleared.
                    if (mChart != null)
                    {
                        if (mChart.ViewXY != null)
                        {
                            mChart.ViewXY.XAxes[0].RangeChanged -= Axis_RangeChanged;
                            mChart.ViewXY.YAxes[0].RangeChanged -= Axis_RangeChanged;
                        }
                        mChart.SizeChanged -= Chart_SizeChanged;
                        mChart.AfterRendering -= OnCaptureReadyOnce;
                        mChart.AfterRendering -= OnHidePicReadyOnce;
                        mChart.AfterRendering -= InitialSetup;
                    }
                    mChart = null;
                }
                catch
                {
                    /* ignored */
                }

                if (options_ != null)
                    options_.Changed -= Options_Changed;

                if (this.PictureBoxSnapshot != null)
                {
                    var img = PictureBoxSnapshot.Image;
                    // The image is detached from the picture box before disposal, so the picture
                    // box never paints a disposed image.
                    PictureBoxSnapshot.Image = null;
                    if (img != null)
                        img.Dispose();
                }

                if (components != null)
                    components.Dispose();

                // Dispose background thread resources
                if (mCancellationTokenSource != null)
                {
                    // Setting the event after cancelling wakes the worker from WaitOne at once, so
                    // it sees the cancelled token without waiting for its timeout.
                    try { mCancellationTokenSource.Cancel(); mBitmapUpdateEvent?.Set(); } catch { }
                }
                if (mBitmapThread != null)
                {
                    // Waits up to 500 ms for the worker to leave its loop before the event it
                    // waits on is disposed.
                    try { if (!mBitmapThread.Join(500)) { try { mBitmapThread.Abort(); } catch { } } } catch { }
                }
                try { mBitmapUpdateEvent?.Dispose(); } catch { }
                try { mCancellationTokenSource?.Dispose(); } catch { }

                // Removes any cover picture still lying over the chart, so the chart is visible
                // again if the control goes away mid-capture.
                try { mSnapshot?.Dispose(); } catch { }
                mSnapshot = null;

                try
                {
                    if (mViewHost != null)
                        mViewHost.ResumeLayout(false);
                }
                catch
                {
                    /* ignored */
                }

                mViewHost = null;
                mBitmapThread = null;
                mBitmapUpdateEvent = null;
                mCancellationTokenSource = null;
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Handles size changes of LiteZoomBar to update the zoom rectangle position and size.
        /// </summary>
        private void LiteZoomBar_SizeChanged(object sender, EventArgs e)
        {
            // On resize the rectangle is recomputed from the chart's axis ranges. In multi-view
            // mode its top and height are then reset to the plot area's display span, keeping the
            // current left and width; for example, a display plot area at Top 8 Height 144 gives
            // bounds (Left, 8, Width, 144).
            if (this.IsDisposed || !this.IsHandleCreated || mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0)
                return;

            UpdateZoomRectDisplayIfRequired();
            if (IsMultiViewMode(mChart))
            {
                RectangleF zoomRectDisplayInfo = GetZoomRectDisplayInfo();
                var zoomRectBounds = new System.Drawing.Rectangle(PanZoomRect.Left, (int)Math.Round(zoomRectDisplayInfo.Top), Math.Max(1, PanZoomRect.Width), Math.Max(1, (int)Math.Round(zoomRectDisplayInfo.Height)));
                UpdateZoomRectBounds(zoomRectBounds, false);
            }
            RepaintPanZoomRect();
        }

        /// <summary>
        /// Stopping first turns the repeating timer into a one-shot, and the forced refresh
        /// bypasses the size comparison.
        /// </summary>
        private void DebounceTimer_Tick(object sender, EventArgs e)
        {
            mDebounceTimer.Stop();
            UpdateChartInfo(true);
        }

        /// <summary>
        /// Each size change restarts the 50 ms wait, so a burst of changes at 0, 20 and 40 ms leads
        /// to a single capture at about 90 ms.
        /// </summary>
        private void OnChartSizeChanged(object sender, EventArgs e)
        {
            // Coalesce bursts of size changes
            if (mDebounceTimer.Enabled)
                mDebounceTimer.Stop();
            mDebounceTimer.Start();
        }

        #endregion

        #region Render Methods

        /// <summary>
        /// Handles chart size changes and initiates hide–capture cycle.
        /// </summary>
        private void Chart_SizeChanged(object sender, EventArgs e)
        {
            // A non-forced refresh only recaptures if the snapshot area or chart size changed by
            // at least 0.5 pixel.
            UpdateChartInfo(false);
        }

        /// <summary>
        /// Handles view box changes of chart.
        /// </summary>
        private void Axis_RangeChanged(object sender, ElvaRo.WinForms.Charting.Axes.RangeChangedEventArgs e)
        {
            // During a drag the rectangle leads and the chart follows, and self-made range changes
            // would only echo back, so both cases are ignored.
            if (mIsSettingAxisRanges || mIsDragging) return;
            UpdateZoomRectDisplayIfRequired();
        }

        /// <summary>
        /// Sizes are whole pixels, so a threshold of 0.5 means any change of at least 1 pixel
        /// counts: 600 and 600 match, while 600 and 601 differ.
        /// </summary>
        private static bool AreDifferenceOfDoublesLessThanEpsilon(double first, double second)
        {
            return Math.Abs(first - second) < 0.5;
        }

        /// <summary>
        /// Handles box selection and axis changes.
        /// </summary>
        /// <param name="forceRefresh">if set to <c>true</c> [force refresh].</param>
        private void UpdateChartInfo(bool forceRefresh = false)
        {
            // Marks the snapshot as stale first, so the rectangle stops tracking axis ranges until
            // CaptureSnapshot has recorded fresh reference ranges.
            if (mChart == null || this.SnapshotOuterPanel == null) return;
            mIsSnapshotUpdateNeeded = true;

            Rectangle chartBounds = mChart.ClientRectangle;
            double snapshotOuterWidthPx = SnapshotOuterPanel.ClientSize.Width;
            double snapshotOuterHeightPx = SnapshotOuterPanel.ClientSize.Height;

            // Record current DataCursor and interaction state for later reapplication
            m_DataCursorVisible = mChart.ViewXY.DataCursor.Visible;
            m_InteractionsEnabled = mChart.Enabled;
            mChartOriginalXAxisSection = new VisAxisSection(mChart.ViewXY.XAxes[0].m_dMinimum, mChart.ViewXY.XAxes[0].m_dMaximum);
            mChartOriginalYAxisSection = new VisAxisSection(mChart.ViewXY.YAxes[0].m_dMinimum, mChart.ViewXY.YAxes[0].m_dMaximum);

            // Bail out if neither the snapshot area nor the chart control size has changed, unless forced.
            if (!forceRefresh && AreDifferenceOfDoublesLessThanEpsilon(snapshotOuterWidthPx, mPrevSnapshotOuterWidthPx) && AreDifferenceOfDoublesLessThanEpsilon(snapshotOuterHeightPx, mPrevSnapshotOuterHeightPx)
                              && AreDifferenceOfDoublesLessThanEpsilon(chartBounds.Width, mPrevChartWidthPx) && AreDifferenceOfDoublesLessThanEpsilon(chartBounds.Height, mPrevChartHeightPx))
            {
                UpdateZoomRectDisplayIfRequired();
                return;
            }
            // The new sizes are stored before the suppression check, so later calls compare
            // against them.
            mPrevSnapshotOuterWidthPx = snapshotOuterWidthPx;
            mPrevSnapshotOuterHeightPx = snapshotOuterHeightPx;
            mPrevChartWidthPx = chartBounds.Width;
            mPrevChartHeightPx = chartBounds.Height;

            // Returns while a capture is running, which stops overlapping hide-capture cycles.
            if (mIsSuppressed) return;
            mIsSuppressed = true;

            // Ensure the existing snapshot (if any) is properly disposed to restore original PlotArea
            try
            {
                // The old cover is disposed before the new one is made, so only one cover picture
                // lies on the chart at a time.
                if (mSnapshot != null)
                {
                    mSnapshot.Dispose();
                    mSnapshot = null;
                }

                // Cover the chart with a static picture while it is rendered for the snapshot
                mSnapshot = BitmapHost.CreateFrom(mChart);

                // Suspend layout on the proper view host (TableLayoutPanel/FlowLayoutPanel) so that
                // size changes to the snapshot PictureBox don't cause the chart host to reflow.
                if (mViewHost == null)
                {
                    // Only table and flow layout parents are suspended; layout of any other parent
                    // continues as usual.
                    System.Windows.Forms.Control parent = mChart.Parent;
                    if (parent is System.Windows.Forms.TableLayoutPanel || parent is System.Windows.Forms.FlowLayoutPanel)
                    {
                        try
                        {
                            parent.SuspendLayout();
                            mViewHost = parent;
                        }
                        catch
                        {
                            /* ignore */
                        }
                    }
                }
            }
            catch
            {
                /* best effort */
            }
            // Reading index 0 assumes the chart has at least one X axis, one Y axis and one legend
            // box; these values are the fallbacks for the restore.
            m_XAxesVisible = mChart.ViewXY.XAxes[0].Visible;
            m_YAxesVisible = mChart.ViewXY.YAxes[0].Visible;
            m_TitleVisible = mChart.Title.Visible;
            m_LegendVisible = mChart.ViewXY.LegendBoxes[0].Visible;
            m_ChartMarginBackup = mChart.ViewXY.Margins;
            m_ChartViewMarginBackup = mChart.Margin;
            m_AutoAdjustMargins = mChart.ViewXY.AxisLayout.AutoAdjustMargins;
            BackupAxesState();

            // Subscribed before the snapshot settings are applied, so the next AfterRendering runs
            // the capture and then the restore.
            mChart.AfterRendering += OnCaptureReadyOnce;

            // Hide snapshot content (axes, title, legend) and data cursor from snapshot rendering
            mChart.BeginUpdate();
            // Force axes visibility per options for the offscreen capture
            foreach (AxisX axis in mChart.ViewXY.XAxes)
                axis.Visible = options_.ShowXAxisInSnapshot;
            foreach (AxisY axis in mChart.ViewXY.YAxes)
                axis.Visible = options_.ShowYAxisInSnapshot;
            mChart.Title.Visible = options_.ShowTitleInSnapshot;
            foreach (ElvaRo.WinForms.Charting.Views.ViewXY.LegendBoxXY legend in mChart.ViewXY.LegendBoxes)
                legend.Visible = options_.ShowLegendInSnapshot;
            // Apply snapshot-specific layout and sizing options
            mChart.ViewXY.AxisLayout.AutoAdjustMargins = options_.AutoAdjustMarginsInSnapshot;
            mChart.ViewXY.Margins = options_.ViewMarginsInSnapshot;
            mChart.Margin = options_.ChartMarginInSnapshot;

            // The data cursor is hidden from the picture, and the chart is disabled so user input
            // cannot change it between this point and the capture.
            mChart.ViewXY.DataCursor.Visible = false;
            mChart.Enabled = false;

            // The axis ranges after this fit are what CaptureSnapshot reads as the snapshot's
            // reference ranges, so the picture and mSnapshotXAxisSection/mSnapshotYAxisSection
            // describe the same view.
            mChart.ViewXY.ZoomToFit();
            mChart.EndUpdate();
        }

        /// <summary>
        /// Unsubscribes itself first, so the render caused by the restore in CaptureSnapshot does
        /// not trigger another capture.
        /// </summary>
        private void OnCaptureReadyOnce(object sender, AfterRenderingEventArgs e)
        {
            mChart.AfterRendering -= OnCaptureReadyOnce;
            mIsRestoreRequired = true;

            CaptureSnapshot();
        }

        /// <summary>
        /// Public entry that retakes the snapshot with no size comparison; option changes also come
        /// here. Unlike UpdateChartInfo it leaves mIsSnapshotUpdateNeeded untouched and sets
        /// mIsRestoreRequired before the capture.
        /// </summary>
        public void RefreshZoomBar()
        {
            if (mChart == null) return;
            // A running capture already restores the chart and resets the rectangle, so a second
            // request is dropped rather than queued.
            if (mIsSuppressed)
            {
                // Avoid interfering with in-flight zoom-bar work.
                return;
            }
            // Capture original chart states
            mChartOriginalXAxisSection = new VisAxisSection(mChart.ViewXY.XAxes[0].m_dMinimum, mChart.ViewXY.XAxes[0].m_dMaximum);
            mChartOriginalYAxisSection = new VisAxisSection(mChart.ViewXY.YAxes[0].m_dMinimum, mChart.ViewXY.YAxes[0].m_dMaximum);
            mIsRestoreRequired = true;
            m_DataCursorVisible = mChart.ViewXY.DataCursor.Visible;
            m_InteractionsEnabled = mChart.Enabled;
            m_XAxesVisible = mChart.ViewXY.XAxes[0].Visible;
            m_YAxesVisible = mChart.ViewXY.YAxes[0].Visible;
            m_TitleVisible = mChart.Title.Visible;
            m_LegendVisible = mChart.ViewXY.LegendBoxes[0].Visible;
            m_ChartMarginBackup = mChart.ViewXY.Margins;
            m_ChartViewMarginBackup = mChart.Margin;
            m_AutoAdjustMargins = mChart.ViewXY.AxisLayout.AutoAdjustMargins;
            BackupAxesState();
            mIsSuppressed = true;
            // Ensure the existing snapshot (if any) is properly disposed to restore original PlotArea
            try
            {
                if (mSnapshot != null)
                {
                    mSnapshot.Dispose();
                    mSnapshot = null;
                }

                // Cover the chart with a static picture while it is rendered for the snapshot
                mSnapshot = BitmapHost.CreateFrom(mChart);

                // Suspend layout on the proper view host (TableLayoutPanel/FlowLayoutPanel) so that
                // size changes to the snapshot PictureBox don't cause the chart host to reflow.
                if (mViewHost == null)
                {
                    System.Windows.Forms.Control parent = mChart.Parent;
                    if (parent is System.Windows.Forms.TableLayoutPanel || parent is System.Windows.Forms.FlowLayoutPanel)
                    {
                        try
                        {
                            parent.SuspendLayout();
                            mViewHost = parent;
                        }
                        catch
                        {
                            /* ignore */
                        }
                    }
                }
            }
            catch
            {
                /* best effort */
            }
            // OnHidePicReadyOnce detaches itself and runs CaptureSnapshot, which restores the
            // chart because mIsRestoreRequired was set above.
            mChart.AfterRendering += OnHidePicReadyOnce;
            mChart.BeginUpdate();
            foreach (AxisX axis in mChart.ViewXY.XAxes)
                axis.Visible = options_.ShowXAxisInSnapshot;
            foreach (AxisY axis in mChart.ViewXY.YAxes)
                axis.Visible = options_.ShowYAxisInSnapshot;
            mChart.Title.Visible = options_.ShowTitleInSnapshot;
            foreach (ElvaRo.WinForms.Charting.Views.ViewXY.LegendBoxXY legend in mChart.ViewXY.LegendBoxes)
                legend.Visible = options_.ShowLegendInSnapshot;
            // Apply snapshot-specific layout and sizing options
            mChart.ViewXY.AxisLayout.AutoAdjustMargins = options_.AutoAdjustMarginsInSnapshot;
            mChart.ViewXY.Margins = options_.ViewMarginsInSnapshot;
            mChart.Margin = options_.ChartMarginInSnapshot;
            mChart.ViewXY.DataCursor.Visible = false;
            mChart.Enabled = false;
            mChart.ViewXY.ZoomToFit();
            mChart.EndUpdate();
        }

        private void OnHidePicReadyOnce(object sender, AfterRenderingEventArgs e)
        {
            mChart.AfterRendering -= OnHidePicReadyOnce;
            CaptureSnapshot();
        }

        /// <summary>
        /// Get transform for bitmap being shown in the picture box.
        /// </summary>
        /// <returns>Scale X, scale Y, offset X and offset Y.</returns>
        private (double, double, double, double) GetBitmapTransform()
        {
            // Display pixel = offset + bitmap pixel × scale. Zoom example: a 600x160 box with a
            // 1200x400 bitmap gives scale = min(0.5, 0.4) = 0.4, a drawn size of 480x160 and
            // offsets (60, 0). Stretch scales each axis on its own, and Center keeps scale 1 with
            // centering offsets.
            if (mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0) return (1.0, 1.0, 0.0, 0.0);

            int pictureBoxWidthPx = PictureBoxSnapshot.ClientSize.Width;
            int pictureBoxHeightPx = PictureBoxSnapshot.ClientSize.Height;
            switch (PictureBoxSnapshot.SizeMode)
            {
                case PictureBoxSizeMode.Zoom:
                {
                    // Enforce uniform scaling AND keep image center aligned to PictureBox center.
                    double scale = Math.Min(pictureBoxWidthPx / (double)mSnapshotWidthPx, pictureBoxHeightPx / (double)mSnapshotHeightPx);
                    double drawnWidth = mSnapshotWidthPx * scale;
                    double drawnHeight = mSnapshotHeightPx * scale;
                    double offsetX = (pictureBoxWidthPx - drawnWidth) * 0.5;
                    double offsetY = (pictureBoxHeightPx - drawnHeight) * 0.5;
                    return (scale, scale, offsetX, offsetY);
                }
                case PictureBoxSizeMode.StretchImage:
                {
                    double scaleX = pictureBoxWidthPx / (double)mSnapshotWidthPx;
                    double scaleY = pictureBoxHeightPx / (double)mSnapshotHeightPx;
                    return (scaleX, scaleY, 0.0, 0.0);
                }
                case PictureBoxSizeMode.CenterImage:
                {
                    double offsetX = (pictureBoxWidthPx - mSnapshotWidthPx) * 0.5;
                    double offsetY = (pictureBoxHeightPx - mSnapshotHeightPx) * 0.5;
                    return (1.0, 1.0, offsetX, offsetY);
                }
                case PictureBoxSizeMode.Normal:
                default:
                    // Normal or AutoSize: assume no scaling, aligned to top-left
                    return (1.0, 1.0, 0.0, 0.0);
            }
        }

        /// <summary>
        /// Maps the bitmap's plot area into picture box pixels. With the transform (0.4, 0.4, 60,
        /// 0) and a plot area at (100, 20, 1000, 360) this gives (100, 8, 400, 144); callers use it
        /// both as the full-extent rectangle and as the clamp bounds.
        /// </summary>
        private RectangleF GetZoomRectDisplayInfo()
        {
            var (scaleX, scaleY, offsetX, offsetY) = GetBitmapTransform();
            return new RectangleF((float)(offsetX + mInitialZoomRect.Left * scaleX),
                                  (float)(offsetY + mInitialZoomRect.Top * scaleY),
                                  (float)(mInitialZoomRect.Width * scaleX),
                                  (float)(mInitialZoomRect.Height * scaleY));
        }

        /// <summary>
        /// Updates the dragging rectangle if needed
        /// </summary>
        private void UpdateZoomRectDisplayIfRequired()
        {
            // Returns while no snapshot exists or a recapture is pending. Otherwise the chart's
            // visible ranges are intersected with the snapshot ranges, so a view reaching beyond
            // the snapshot cannot place the rectangle outside the picture.
            if (mChart == null || mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0 || mIsSnapshotUpdateNeeded) return;

            var visibleSection = new VisAxisSection(mChart.ViewXY.XAxes[0].m_dMinimum, mChart.ViewXY.XAxes[0].m_dMaximum);
            var visibleYAxisSection = new VisAxisSection(mChart.ViewXY.YAxes[0].m_dMinimum, mChart.ViewXY.YAxes[0].m_dMaximum);
            var xAxisSection = CalculateIntersection(visibleSection, mSnapshotXAxisSection);
            var yAxisSection = CalculateIntersection(visibleYAxisSection, mSnapshotYAxisSection);
            RectangleF zoomRectDisplayInfo = GetZoomRectDisplayInfo();
            if (IsMultiViewMode(mChart))
            {
                // With several Y axes the zoom rect always spans the full snapshot height
                if (xAxisSection.Max <= xAxisSection.Min)
                {
                    var roundBounds = System.Drawing.Rectangle.Round(zoomRectDisplayInfo);
                    UpdateZoomRectBounds(roundBounds, false);
                    PanZoomRect.BringToFront();
                    return;
                }

                // Example: snapshot X 0..100, visible 25..50 and a plot area at Left 100 Width
                // 1000 give bitmap X 350..600; with scale 0.4 and offset 60 that becomes display X
                // 200..300, a width of 100.
                var panZoomRectStartPoint = CoordinateMapper.ToBitmapCoordinates(xAxisSection.Min, mSnapshotYAxisSection.Max, mSnapshotXAxisSection, mSnapshotYAxisSection, mInitialZoomRect);
                var panZoomRectEndPoint = CoordinateMapper.ToBitmapCoordinates(xAxisSection.Max, mSnapshotYAxisSection.Min, mSnapshotXAxisSection, mSnapshotYAxisSection, mInitialZoomRect);
                var (multiScaleX, multiScaleY, multiOffsetX, multiOffsetY) = GetBitmapTransform();
                RectangleF zoomRect = new RectangleF(
                    (float)(multiOffsetX + Math.Min(panZoomRectStartPoint.X, panZoomRectEndPoint.X) * multiScaleX),
                    (float)(multiOffsetY + Math.Min(panZoomRectStartPoint.Y, panZoomRectEndPoint.Y) * multiScaleY),
                    (float)(Math.Abs(panZoomRectEndPoint.X - panZoomRectStartPoint.X) * multiScaleX),
                    (float)(Math.Abs(panZoomRectEndPoint.Y - panZoomRectStartPoint.Y) * multiScaleY));

                // Keep the snapshot rect fixed vertically in the overlay
                zoomRect.Y = zoomRectDisplayInfo.Top;
                zoomRect.Height = zoomRectDisplayInfo.Height;

                // Constrain the rect horizontally to remain within the snapshot's actual pixel bounds
                float constrainedLeft = Math.Max(zoomRectDisplayInfo.Left, zoomRect.Left);
                float constrainedRight = Math.Min(zoomRectDisplayInfo.Right, zoomRect.Right);
                // Keeps the rectangle at least 1 pixel wide, so it stays visible and hit-testable.
                if (constrainedRight <= constrainedLeft)
                {
                    // Fallback if it would become degenerate; keep at least 1 px
                    constrainedRight = constrainedLeft + 1f;
                }
                zoomRect = new RectangleF(constrainedLeft, zoomRectDisplayInfo.Top, constrainedRight - constrainedLeft, zoomRectDisplayInfo.Height);

                zoomRect = ClampRectangleFToBounds(zoomRect, zoomRectDisplayInfo);
                // Rounded to whole pixels for control bounds, with width and height kept at least
                // 1.
                var intZoomRect = new System.Drawing.Rectangle((int)Math.Round(zoomRect.Left), (int)Math.Round(zoomRect.Top), Math.Max(1, (int)Math.Round(zoomRect.Width)), Math.Max(1, (int)Math.Round(zoomRect.Height)));
                UpdateZoomRectBounds(intZoomRect, false);
                PanZoomRect.BringToFront();
                return;
            }

            // The single-Y-axis case needs overlap on both axes; without it the rectangle covers
            // the whole plot area and suppressRepaint is passed as true.
            if (xAxisSection.Max <= xAxisSection.Min || yAxisSection.Max <= yAxisSection.Min)
            {
                var roundBounds = System.Drawing.Rectangle.Round(zoomRectDisplayInfo);
                UpdateZoomRectBounds(roundBounds, true);
                PanZoomRect.BringToFront();
                return;
            }

            // The start point pairs the X minimum with the Y maximum because Y is inverted;
            // Math.Min and Math.Abs below give a proper rectangle regardless of corner order.
            var pictureBoxPixelStartPoint = CoordinateMapper.ToBitmapCoordinates(xAxisSection.Min, yAxisSection.Max, mSnapshotXAxisSection, mSnapshotYAxisSection, mInitialZoomRect);
            var pictureBoxPixelEndPoint = CoordinateMapper.ToBitmapCoordinates(xAxisSection.Max, yAxisSection.Min, mSnapshotXAxisSection, mSnapshotYAxisSection, mInitialZoomRect);

            // Actual zoom rect visible in PictureBox coordinates
            var (scaleX, scaleY, offsetX, offsetY) = GetBitmapTransform();
            RectangleF visZoomRectRefined = new RectangleF(
                (float)(offsetX + Math.Min(pictureBoxPixelStartPoint.X, pictureBoxPixelEndPoint.X) * scaleX),
                (float)(offsetY + Math.Min(pictureBoxPixelStartPoint.Y, pictureBoxPixelEndPoint.Y) * scaleY),
                (float)(Math.Abs(pictureBoxPixelEndPoint.X - pictureBoxPixelStartPoint.X) * scaleX),
                (float)(Math.Abs(pictureBoxPixelEndPoint.Y - pictureBoxPixelStartPoint.Y) * scaleY));
            var visZoomRect = ClampRectangleFToBounds(visZoomRectRefined, zoomRectDisplayInfo);
            var zoomRectBounds = new System.Drawing.Rectangle((int)Math.Round(visZoomRect.Left), (int)Math.Round(visZoomRect.Top), Math.Max(1, (int)Math.Round(visZoomRect.Width)), Math.Max(1, (int)Math.Round(visZoomRect.Height)));
            UpdateZoomRectBounds(zoomRectBounds, false);
            PanZoomRect.BringToFront();
        }

        /// <summary>
        /// Captures the chart into a snapshot bitmap and updates the LiteZoomBar PictureBox, then restores chart state.
        /// </summary>
        private void CaptureSnapshot()
        {
            // Store XY axis data of the snapshot
            mSnapshotXAxisSection = new VisAxisSection(mChart.ViewXY.XAxes[0].m_dMinimum, mChart.ViewXY.XAxes[0].m_dMaximum);
            mSnapshotYAxisSection = new VisAxisSection(mChart.ViewXY.YAxes[0].m_dMinimum, mChart.ViewXY.YAxes[0].m_dMaximum);
            var bmp = mChart.CaptureToBitmap(null);
            // Update PictureBox
            Image previousImage = PictureBoxSnapshot.Image;
            // The new image is set before the old one is disposed, so the picture box never holds
            // a disposed image.
            PictureBoxSnapshot.Image = bmp;
            if (previousImage != null)
                previousImage.Dispose();
            mSnapshotWidthPx = bmp.Width;
            mSnapshotHeightPx = bmp.Height;

            // Use the scaled margins rect if it matches the bitmap size better than the unscaled one
            Rectangle margins = mChart.ViewXY.GetMarginsRect(true);
            double bmpToImageScaleX = mChart.DpiScaleX;
            double bmpToImageScaleY = mChart.DpiScaleY;
            double absDiffUnscaled = Math.Abs((margins.Width - mSnapshotWidthPx)) + Math.Abs((margins.Height - mSnapshotHeightPx));
            double absDiffScaled = Math.Abs((margins.Width * bmpToImageScaleX - mSnapshotWidthPx)) + Math.Abs((margins.Height * bmpToImageScaleY - mSnapshotHeightPx));
            double renderRectScaleX = absDiffScaled < absDiffUnscaled ? bmpToImageScaleX : 1.0;
            double renderRectScaleY = absDiffScaled < absDiffUnscaled ? bmpToImageScaleY : 1.0;
            mInitialZoomRect = new ElementSectionSize(margins.Left * renderRectScaleX, margins.Top * renderRectScaleY, margins.Width * renderRectScaleX, margins.Height * renderRectScaleY);

            // Restore ChartXY initial state
            if (mIsRestoreRequired)
            {
                // The restored ranges would otherwise raise Axis_RangeChanged and move the
                // rectangle against a half-restored chart.
                mIsSettingAxisRanges = true;

                mChart.BeginUpdate();
                mChart.Enabled = m_InteractionsEnabled;
                mChart.ViewXY.DataCursor.Visible = m_DataCursorVisible;
                // Restore axes to their values
                mChart.ViewXY.XAxes[0].SetRange(mChartOriginalXAxisSection.Min, mChartOriginalXAxisSection.Max);
                mChart.ViewXY.YAxes[0].SetRange(mChartOriginalYAxisSection.Min, mChartOriginalYAxisSection.Max);
                for (int i = 1; i < mChart.ViewXY.XAxes.Count && i < mOriginalXAxisSections.Count; i++)
                    mChart.ViewXY.XAxes[i].SetRange(mOriginalXAxisSections[i].Min, mOriginalXAxisSections[i].Max);
                for (int i = 1; i < mChart.ViewXY.YAxes.Count && i < mOriginalYAxisSections.Count; i++)
                    mChart.ViewXY.YAxes[i].SetRange(mOriginalYAxisSections[i].Min, mOriginalYAxisSections[i].Max);
                // Visibility comes from the per-axis backup where one exists, otherwise from the
                // axis-0 or legend-0 fallback values.
                for (int i = 0; i < mChart.ViewXY.XAxes.Count; i++)
                    mChart.ViewXY.XAxes[i].Visible = i < mOriginalXAxesVisible.Count ? mOriginalXAxesVisible[i] : m_XAxesVisible;
                for (int i = 0; i < mChart.ViewXY.YAxes.Count; i++)
                    mChart.ViewXY.YAxes[i].Visible = i < mOriginalYAxesVisible.Count ? mOriginalYAxesVisible[i] : m_YAxesVisible;
                mChart.Title.Visible = m_TitleVisible;
                for (int i = 0; i < mChart.ViewXY.LegendBoxes.Count; i++)
                    mChart.ViewXY.LegendBoxes[i].Visible = i < mOriginalLegendBoxesVisible.Count ? mOriginalLegendBoxesVisible[i] : m_LegendVisible;
                // Restore original margins and chart view margin
                mChart.ViewXY.Margins = m_ChartMarginBackup;
                mChart.Margin = m_ChartViewMarginBackup;
                mChart.ViewXY.AxisLayout.AutoAdjustMargins = m_AutoAdjustMargins;
                mChart.EndUpdate();

                mIsSettingAxisRanges = false;
                mIsRestoreRequired = false;
            }
            // Capture and restore are done, so UpdateChartInfo and RefreshZoomBar may start the
            // next cycle.
            mIsSuppressed = false;
            PanZoomRect.BringToFront();

            // Layout and snapshot are settled; compute the visible rectangle
            mIsSnapshotUpdateNeeded = false;
            UpdateZoomRectDisplayIfRequired();
            // In multi-view mode the rectangle's vertical span is reset to the full plot area,
            // keeping its computed left and width.
            if (IsMultiViewMode(mChart))
            {
                RectangleF zoomRectDisplayInfo = GetZoomRectDisplayInfo();
                var zoomRectBounds = new System.Drawing.Rectangle(PanZoomRect.Left, (int)Math.Round(zoomRectDisplayInfo.Top), Math.Max(1, PanZoomRect.Width), Math.Max(1, (int)Math.Round(zoomRectDisplayInfo.Height)));
                UpdateZoomRectBounds(zoomRectBounds, false);
            }
            RepaintPanZoomRect();

            // First release snapshot to restore original PlotArea
            try
            {
                // The field is cleared before Dispose, so even a failing Dispose leaves no stale
                // cover reference behind.
                var oldSnap = mSnapshot;
                mSnapshot = null;
                if (oldSnap != null)
                    oldSnap.Dispose();
            }
            catch
            {
                /* ignored */
            }

            // Then resume layout of the view host
            try
            {
                // Layout resumes only after the cover is removed, so the host reflows once with
                // the chart in its restored state.
                if (mViewHost != null)
                {
                    mViewHost.ResumeLayout(false);
                    mViewHost = null;
                }
            }
            catch
            {
                /* ignore */
            }
        }

        /// <summary>
        /// Calculates the intersection of two VisAxisSection ranges.
        /// </summary>
        /// <param name="visibleAxisSection">The first axis section representing the visible range.</param>
        /// <param name="totalAxisSection">The total axis section range.</param>
        /// <returns>A VisAxisSection representing the overlap of both inputs (max &lt;= min if no overlap).</returns>
        private static VisAxisSection CalculateIntersection(VisAxisSection visibleAxisSection, VisAxisSection totalAxisSection)
        {
            // Example: visible -10..50 and total 0..100 give 0..50; visible 120..150 gives
            // 120..100, whose Max < Min signals no overlap.
            double visibilityMin = Math.Max(visibleAxisSection.Min, totalAxisSection.Min);
            double visibilityMax = Math.Min(visibleAxisSection.Max, totalAxisSection.Max);
            return new VisAxisSection(visibilityMin, visibilityMax);
        }

        #endregion

        #region PictureBoxMouseHandling

        /// <summary>
        /// Active only while dragging; the cursor is read from Control.MousePosition in the same
        /// client space as mDragStartPoint, so the offset from the drag start is exact even when
        /// the cursor leaves the rectangle.
        /// </summary>
        private void PanZoom_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!mIsDragging) return;
            // Get relative position
            Point cursorRelClientPos = MouseEventTargetControl.PointToClient(Control.MousePosition);
            bool isMultiViewMode = IsMultiViewMode(mChart);
            RectangleF zoomRectDisplayInfo = GetZoomRectDisplayInfo();
            RectangleF mouseDisplayedZoomRect;
            if (isMultiViewMode)
            {
                // In multi-view mode only horizontal movement counts, and the rectangle keeps the
                // plot area's full display height.
                int deltaX = cursorRelClientPos.X - mDragStartPoint.X;
                mouseDisplayedZoomRect = new RectangleF(mDragStartZoomRect.Left + deltaX, zoomRectDisplayInfo.Top, mDragStartZoomRect.Width, zoomRectDisplayInfo.Height);
            }
            else
            {
                int deltaX = cursorRelClientPos.X - mDragStartPoint.X;
                int deltaY = cursorRelClientPos.Y - mDragStartPoint.Y;
                mouseDisplayedZoomRect = new RectangleF(mDragStartZoomRect.Left + deltaX, mDragStartZoomRect.Top + deltaY, mDragStartZoomRect.Width, mDragStartZoomRect.Height);
            }
            // Clamping keeps the rectangle inside the plot area; for bounds 100..500 and a
            // 100-wide rectangle dragged to Left 450, the left edge stops at 400.
            RectangleF mouseVisZoomRect = ClampRectangleFToBounds(mouseDisplayedZoomRect, zoomRectDisplayInfo);
            var intLite = new System.Drawing.Rectangle(
                (int)Math.Round(mouseVisZoomRect.Left),
                (int)Math.Round(mouseVisZoomRect.Top),
                Math.Max(1, (int)Math.Round(mouseVisZoomRect.Width)),
                Math.Max(1, (int)Math.Round(mouseVisZoomRect.Height)));
            UpdateZoomRectBounds(intLite, false);
            var panZoomRectBounds = PanZoomRect.Bounds;
            // An axis update is requested only on the first move of a drag or after moving 3
            // pixels; for example a start at X 100 signals nothing at 102 and signals at 103.
            if (mPrevPanZoomRectBounds == Rectangle.Empty || Math.Abs(panZoomRectBounds.X - mPrevPanZoomRectBounds.X) >= PanZoomRectMoveThresholdPx || Math.Abs(panZoomRectBounds.Y - mPrevPanZoomRectBounds.Y) >= PanZoomRectMoveThresholdPx)
            {
                mPrevPanZoomRectBounds = panZoomRectBounds;
                mIsAxisUpdatePending = true;
                // Signal background thread to update the chart axes while holding mouse down
                SignalBitmapUpdate();
            }
        }

        private void PanZoom_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Dragging needs a snapshot, since bounds map to axis values only through the snapshot
            // ranges.
            if (mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0)
                return;

            if (e.Button != System.Windows.Forms.MouseButtons.Left)
                return;

            mIsDragging = true;
            // Mouse capture keeps move and up events arriving at the rectangle when the cursor
            // moves faster than the rectangle follows.
            PanZoomRect.Capture = true;

            // Backup the original UpdateType and limited frame rate to be reapplied later.
            m_OriginalRenderOptionsUpdateType = mChart.RenderOptions.UpdateType;
            // The chart renders at a limited 30 fps during the drag; the previous mode and limit
            // are restored on mouse up.
            m_OriginalRenderOptionsFrameRateLimit = (int)mChart.RenderOptions.FrameRateLimit;
            mChart.BeginUpdate();
            mChart.RenderOptions.UpdateType = ChartUpdateTypes.LimitedFrameRate;
            mChart.RenderOptions.FrameRateLimit = 30;
            mChart.EndUpdate();

            // Drag start point and bounds together anchor every later move, see PanZoom_MouseMove.
            mDragStartPoint = MouseEventTargetControl.PointToClient(Control.MousePosition);
            mDragStartZoomRect = PanZoomRect.Bounds;
            mPrevPanZoomRectBounds = Rectangle.Empty;
        }

        /// <summary>
        /// Also called from PanZoom_MouseLeave with a null argument, which is fine because e is
        /// never read here.
        /// </summary>
        private void PanZoom_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (!mIsDragging)
                return;

            mIsDragging = false;
            PanZoomRect.Capture = false;
            // The last rectangle position is applied directly on the UI thread, and the pending
            // flag is then cleared so the worker does not apply the same position again.
            UpdateChartAxesXYIfRequired();
            mIsAxisUpdatePending = false;
            mChart.BeginUpdate();
            mChart.RenderOptions.UpdateType = m_OriginalRenderOptionsUpdateType;
            mChart.RenderOptions.FrameRateLimit = m_OriginalRenderOptionsFrameRateLimit;
            mChart.EndUpdate();
        }

        /// <summary>
        /// Handles zooming with MouseWheel over PanZoomRect.
        /// </summary>
        private void PanZoom_MouseWheel(object sender, MouseEventArgs e)
        {
            // Resizes the rectangle around the cursor by ZoomSpeed per 120 units of Delta, keeps
            // it inside the inset plot area, and then flags an axis update for the worker.
            if (mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0)
                return;

            bool isMultiViewMode = IsMultiViewMode(mChart);

            // Zoom factor
            var zoomFactor = Math.Pow(ZoomSpeed, e.Delta / 120.0);
            // True for a negative Delta, where the factor is below 1 and the inner rectangle
            // grows; for example -120 turns width 100 into 120, while +120 turns it into about 83.
            bool zoomingIn = zoomFactor < 1.0;

            // Current zoom rect inside bitmap
            var visibleRectDisplayData = GetPreciseVisibleRect();
            if (visibleRectDisplayData.Width <= 0 || visibleRectDisplayData.Height <= 0) return;

            // Allowed clip region = bitmap minus border
            var zoomRectDisplayInfo = GetZoomRectDisplayInfo();
            // The clip is the plot area inset by border + 0.5 on each side; with border 2 and
            // display area (100, 8, 400, 144) it is (102.5, 10.5, 395, 139).
            float border = (float)options_.BorderThickness;
            var bmpClip = new RectangleF(zoomRectDisplayInfo.Left + border + 0.5f, zoomRectDisplayInfo.Top + border + 0.5f,
                                          Math.Max(0f, zoomRectDisplayInfo.Width - 2f * (border + 0.5f)),
                                          Math.Max(0f, zoomRectDisplayInfo.Height - 2f * (border + 0.5f)));
            // Cursor position relative to current zoom rect (normalized 0..1)
            Point cursorRelClientPos = MouseEventTargetControl.PointToClient(Control.MousePosition);
            // Cursor position as a fraction of the inner rectangle, so 0 is its left edge and 1
            // its right; multi-view mode pins the vertical fraction to 0.5.
            float normX = visibleRectDisplayData.Width > 0 ? (cursorRelClientPos.X - visibleRectDisplayData.Left) / visibleRectDisplayData.Width : 0.5f;
            float normY = isMultiViewMode ? 0.5f : (visibleRectDisplayData.Height > 0 ? (cursorRelClientPos.Y - visibleRectDisplayData.Top) / visibleRectDisplayData.Height : 0.5f);

            // Desired new size
            float newW = (float)(visibleRectDisplayData.Width / zoomFactor);
            float newH = isMultiViewMode ? visibleRectDisplayData.Height : (float)(visibleRectDisplayData.Height / zoomFactor);
            // Clamp to smallest size and max bitmap size
            newW = Math.Max(MinRectWidthPx, Math.Min(newW, bmpClip.Width));
            if (isMultiViewMode)
            {
                newH = bmpClip.Height;
            }
            else
            {
                newH = Math.Max(MinRectHeightPx, Math.Min(newH, bmpClip.Height));
            }
            float newLeft, newTop, width, height;
            if (zoomingIn)
            {
                width = newW;
                height = newH;

                // Keep cursor over same relative point inside zoom rect
                float anchorX = visibleRectDisplayData.Left + normX * visibleRectDisplayData.Width;
                float anchorY = visibleRectDisplayData.Top + normY * visibleRectDisplayData.Height;

                newLeft = anchorX - normX * width;
                newTop = anchorY - normY * height;
                if (isMultiViewMode)
                {
                    height = bmpClip.Height;
                    newTop = bmpClip.Top;
                }

                // Clamp inside clip rect
                if (newLeft < bmpClip.Left) newLeft = bmpClip.Left;
                if (newTop < bmpClip.Top && !isMultiViewMode) newTop = bmpClip.Top;
                if (newLeft + width > bmpClip.Right) newLeft = bmpClip.Right - width;
                if (newTop + height > bmpClip.Bottom && !isMultiViewMode) newTop = bmpClip.Bottom - height;
            }
            else
            {
                // When zooming OUT, try to keep the ANCHOR at the same pixel by
                // limiting the size on the constraining side(s),
                // then clamping so no space is shown outside the snapshot.
                float anchorX = visibleRectDisplayData.Left + normX * visibleRectDisplayData.Width;
                float anchorY = visibleRectDisplayData.Top + normY * visibleRectDisplayData.Height;

                // Limit based on anchor position relative to bounds to avoid negative maxima
                float leftAmount = normX > 0f ? (anchorX - bmpClip.Left) / normX : float.PositiveInfinity;
                float rightAmount = (1f - normX) > 0f ? (bmpClip.Right - anchorX) / (1f - normX) : float.PositiveInfinity;
                float maxWFromBounds = Math.Min(bmpClip.Width, Math.Min(leftAmount, rightAmount));

                float topAmount = normY > 0f ? (anchorY - bmpClip.Top) / normY : float.PositiveInfinity;
                float bottomAmount = (1f - normY) > 0f ? (bmpClip.Bottom - anchorY) / (1f - normY) : float.PositiveInfinity;
                float maxHFromBounds = Math.Min(bmpClip.Height, Math.Min(topAmount, bottomAmount));

                // Apply desired zoomed sizes, but clamp to bounds
                width = Math.Min(newW, maxWFromBounds);
                height = isMultiViewMode ? bmpClip.Height : Math.Min(newH, maxHFromBounds);

                // Place rect so the ANCHOR stays at the same place under the mouse
                newLeft = anchorX - normX * width;
                newTop = isMultiViewMode ? bmpClip.Top : anchorY - normY * height;

                // Final safety clamp (should be no-ops given computed caps)
                if (newLeft < bmpClip.Left) newLeft = bmpClip.Left;
                if (newTop < bmpClip.Top && !isMultiViewMode) newTop = bmpClip.Top;
                if (newLeft + width > bmpClip.Right) newLeft = bmpClip.Right - width;
                if (newTop + height > bmpClip.Bottom && !isMultiViewMode) newTop = bmpClip.Bottom - height;
            }

            var newZoomRect = new RectangleF(newLeft, newTop, width, height);
            // Snap zoom rect to bitmap edges if practically aligned, to avoid visual artifacts
            // Threshold of 1 pixel to account for floating point imprecision
            if (zoomingIn)
            {
                // In the growing branch, edges within 1 pixel of the clip on both sides of an axis
                // snap to the clip, and if both axes snap the rectangle becomes the whole clip.
                bool isAlignedX = Math.Abs(newZoomRect.Left - bmpClip.Left) <= 1f && Math.Abs(newZoomRect.Right - bmpClip.Right) <= 1f;
                bool isAlignedY = Math.Abs(newZoomRect.Top - bmpClip.Top) <= 1f && Math.Abs(newZoomRect.Bottom - bmpClip.Bottom) <= 1f;
                if (isAlignedX)
                    newZoomRect = new RectangleF(bmpClip.Left, newZoomRect.Top, bmpClip.Width, newZoomRect.Height);
                if (isAlignedY)
                    newZoomRect = new RectangleF(newZoomRect.Left, bmpClip.Top, newZoomRect.Width, bmpClip.Height);

                mIsAxisSpanFullyZoomedOut = isAlignedX & isAlignedY;
                if (mIsAxisSpanFullyZoomedOut)
                    newZoomRect = bmpClip;
            }
            else
            {
                mIsAxisSpanFullyZoomedOut = false;
            }

            // Multi-view mode always uses the full clip height, whatever the branches above
            // computed.
            if (isMultiViewMode)
                newZoomRect = new RectangleF(newZoomRect.Left, bmpClip.Top, newZoomRect.Width, bmpClip.Height);

            // The rectangle built above is the inner area; this call widens it by the border to
            // get control bounds.
            UpdatePanZoomRectBoundsRelativeToBitmap(newZoomRect);

            PanZoomRect.Invalidate(false);
            // The rectangle has moved already; the worker applies the matching axis ranges on its
            // next round.
            mIsAxisUpdatePending = true;
            // Signal background thread to update the chart axes
            SignalBitmapUpdate();
        }

        /// <summary>
        /// Returns the inner area of the PanZoomRect, excluding its border.
        /// </summary>
        private RectangleF GetPreciseVisibleRect()
        {
            // Example: bounds (100, 8, 104, 40) with border 2 give the inner area (102, 10, 100,
            // 36); sizes below zero are floored at 0.
            float border = (float)options_.BorderThickness;
            return new RectangleF(
                PanZoomRect.Left + border,
                PanZoomRect.Top + border,
                Math.Max(0f, PanZoomRect.Width - 2f * border),
                Math.Max(0f, PanZoomRect.Height - 2f * border));
        }

        /// <summary>
        /// Grows the inner rectangle by the border on each side, uses the plot area's display span
        /// vertically in multi-view mode, clamps to the plot area and truncates to whole pixels, so
        /// 102.7 becomes 102.
        /// </summary>
        private void UpdatePanZoomRectBoundsRelativeToBitmap(RectangleF rect)
        {
            float border = (float)options_.BorderThickness;
            bool isMultiView = IsMultiViewMode(mChart);
            // Compute desired outer rectangle by expanding inner rect by border
            // and, in multi-view mode, keep the outer vertical span equal to the snapshot height.
            RectangleF zoomRectDisplayInfo = GetZoomRectDisplayInfo();
            var outer = new RectangleF(rect.Left - border, isMultiView ? zoomRectDisplayInfo.Top : rect.Top - border, rect.Width + 2f * border, isMultiView ? zoomRectDisplayInfo.Height : rect.Height + 2f * border);
            var outerRounded = System.Drawing.Rectangle.Truncate(ClampRectangleFToBounds(outer, zoomRectDisplayInfo));
            UpdateZoomRectBounds(outerRounded, false);
        }

        /// <summary>
        /// Clamps a RectangleF to fit within a bounding RectangleF while preserving its size.
        /// If the rectangle is larger than bounds, it gets resized to fit completely.
        /// </summary>
        private static RectangleF ClampRectangleFToBounds(RectangleF rect, RectangleF bounds)
        {
            // Example: bounds X 100..500 and a rectangle at Left 450 width 100 give left =
            // max(100, min(450, 400)) = 400; a 500-wide rectangle is first cut to width 400 at
            // Left 100.
            double left = rect.Left;
            double top = rect.Top;
            // If rectangle is larger than bounds, resize it to fit
            if (rect.Width > bounds.Width)
                rect = new RectangleF((float)bounds.Left, rect.Top, bounds.Width, rect.Height);
            if (rect.Height > bounds.Height)
                rect = new RectangleF(rect.Left, (float)bounds.Top, rect.Width, bounds.Height);
            // Then clamp position so the rectangle stays fully within bounds
            left = Math.Max(bounds.Left, Math.Min(rect.Left, bounds.Right - rect.Width));
            top = Math.Max(bounds.Top, Math.Min(rect.Top, bounds.Bottom - rect.Height));
            return new RectangleF((float)left, (float)top, rect.Width, rect.Height);
        }

        /// <summary>
        /// Update axes according to panZoom_panZoomRect
        /// </summary>
        /// <remarks>
        /// This method is called when dragging or wheel zooming the PanZoomRect to update
        /// the chart X and Y axes according to the relative
        /// size and position of panZoom_panZoomRect and pictureBox_chartSnapshot
        /// </remarks>
        private void UpdateChartAxesXYIfRequired()
        {
            // Runs the display mapping backwards: picture box pixels become bitmap pixels by
            // subtracting the offset and dividing by the scale, and ToAxisValues turns those into
            // axis values. Example: bounds 200..300 with offset 60 and scale 0.4 give bitmap
            // 350..600, and with plot Left 100 Width 1000 over 0..100 that is X 25..50.
            if (mChart == null || mSnapshotWidthPx <= 0 || mSnapshotHeightPx <= 0) return;

            // Convert panZoom_panZoomRect to chart coords
            var (scaleX, scaleY, offsetX, offsetY) = GetBitmapTransform();

            // Compute min and max X, Y pixel coords
            Rectangle panZoomRectVsBox = PanZoomRect.Bounds;
            var panZoomRectStartScrCoordinates = new PointF((float)((panZoomRectVsBox.Left - offsetX) / scaleX), (float)((panZoomRectVsBox.Top - offsetY) / scaleY));
            var panZoomRectEndScrCoordinates = new PointF((float)((panZoomRectVsBox.Right - offsetX) / scaleX), (float)((panZoomRectVsBox.Bottom - offsetY) / scaleY));
            var panZoomRectStartRefCoordinates = CoordinateMapper.ToAxisValues(panZoomRectStartScrCoordinates, mSnapshotXAxisSection, mSnapshotYAxisSection, mInitialZoomRect);
            var panZoomRectEndRefCoordinates = CoordinateMapper.ToAxisValues(panZoomRectEndScrCoordinates, mSnapshotXAxisSection, mSnapshotYAxisSection, mInitialZoomRect);
            double minX = Math.Min(panZoomRectStartRefCoordinates.X, panZoomRectEndRefCoordinates.X);
            double maxX = Math.Max(panZoomRectStartRefCoordinates.X, panZoomRectEndRefCoordinates.X);
            double minY = Math.Min(panZoomRectStartRefCoordinates.Y, panZoomRectEndRefCoordinates.Y);
            double maxY = Math.Max(panZoomRectStartRefCoordinates.Y, panZoomRectEndRefCoordinates.Y);
            // Clamp to bitmap coverage to avoid inverted ranges
            minX = Math.Max(minX, mSnapshotXAxisSection.Min);
            maxX = Math.Min(maxX, mSnapshotXAxisSection.Max);
            minY = Math.Max(minY, mSnapshotYAxisSection.Min);
            maxY = Math.Min(maxY, mSnapshotYAxisSection.Max);

            // Set the chart X and Y axes Minimum and Maximum values
            bool isMultiViewMode = IsMultiViewMode(mChart);
            mIsSettingAxisRanges = true;
            mChart.BeginUpdate();
            mChart.ViewXY.XAxes[0].SetRange(minX, maxX);
            // With several Y axes only the X range follows the rectangle; the Y axes keep their
            // ranges.
            if (!isMultiViewMode)
            {
                mChart.ViewXY.YAxes[0].SetRange(minY, maxY);
            }
            mChart.EndUpdate();
            mIsSettingAxisRanges = false;

            // The rectangle is recomputed from the ranges actually set, so rounding in this round
            // trip cannot leave it out of step with the chart.
            UpdateZoomRectDisplayIfRequired();
            RepaintPanZoomRect();
        }

        #endregion

        #region Interactive area(s)

        /// <summary>
        /// Border color and thickness come from options_; the thickness also drives the border
        /// inset used in the wheel and bounds math.
        /// </summary>
        private void UpdateZoomRectStyling()
        {
            if (PanZoomRect == null)
                return;
            // Use PanZoomRect property setter for color and thickness so it repaints
            PanZoomRect.BorderColor = options_.BorderColor;
            PanZoomRect.BorderThickness = (float)options_.BorderThickness;
            PanZoomRect.Invalidate(false);
        }

        /// <summary>
        /// Update paints the invalidated area right away instead of waiting for the next paint
        /// message, so the rectangle keeps up during drags.
        /// </summary>
        private void RepaintPanZoomRect()
        {
            PanZoomRect.Invalidate(false);
            PanZoomRect.Update();
        }

        /// <summary>
        /// Multi-view mode always clears suppressRepaint. Returns early when neither bounds nor the
        /// flag change, which avoids repaints on mouse moves that round to the same pixels.
        /// </summary>
        private void UpdateZoomRectBounds(Rectangle visZoomRect, bool suppressRepaint)
        {
            if (IsMultiViewMode(mChart))
                suppressRepaint = false;

            Rectangle existing = PanZoomRect.Bounds;
            bool boundsChanged = existing != visZoomRect;
            bool suppressChanged = PanZoomRect.RepaintSuppressed != suppressRepaint;

            if (!boundsChanged && !suppressChanged)
            {
                return;
            }

            PanZoomRect.RepaintSuppressed = suppressRepaint;
            PanZoomRect.Bounds = visZoomRect;

            // The union of old and new bounds, grown by the border plus 2 (at least 2, so 5 for
            // thickness 3), is repainted in the picture box so no trace of the old border remains.
            Rectangle invalidate = Rectangle.Union(existing, visZoomRect);
            int pad = (int)Math.Ceiling(Math.Max(2f, PanZoomRect.BorderThickness + 2f));
            invalidate.Inflate(pad, pad);

            if (PictureBoxSnapshot != null)
            {
                PictureBoxSnapshot.Invalidate(invalidate, false);
                PictureBoxSnapshot.Update();
            }

            PanZoomRect.Invalidate(false);
        }

        #region LiteZoomBar mouse behavior

        /// <summary>
        /// Leaving the rectangle mid-drag ends the drag and restores the chart's render options.
        /// </summary>
        private void PanZoom_MouseLeave(object sender, EventArgs e)
        {
            if (mIsDragging)
                PanZoom_MouseUp(sender, null);
        }

        private void PanZoom_MouseEnter(object sender, EventArgs e)
        {
            // Necessary because the scroll wheel event is usually directed to the focused object
            // and one wants it to reach the panZoom object.
            PanZoomRect.Focus();
        }

        #endregion

        #endregion
    }
}
