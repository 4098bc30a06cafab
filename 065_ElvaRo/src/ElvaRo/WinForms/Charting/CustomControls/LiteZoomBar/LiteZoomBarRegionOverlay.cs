/*
 * Draws a tinted, bordered rectangle over a PictureBox snapshot to mark a region. To look
 * see-through, OnPaintBackground repaints the part of the parent PictureBox's image that lies
 * under the overlay, placing it by the parent's SizeMode. OnPaint then lays the tint and an inset
 * border on top. When IsMissingMasterRange is set, the border turns red and a red cross is drawn.
 * The color, thickness and alpha properties are read only while painting.
 */
namespace ElvaRo.WinForms.Charting.CustomControls.LiteZoomBar
{
    using System;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;
    internal sealed class LiteZoomBarRegionOverlay : Control
    {
        private Color _region_border_color = Color.FromArgb(102, 204, 255);
        private float _region_border_thickness = 2.0f;
        private Color _timestamp_rect_color = Color.Black;
        private int _timestamp_rect_alpha = 153; // 0-255

        public Color RegionBorderColor { get => _region_border_color; set => _region_border_color = value; }
        public float RegionBorderThickness { get => _region_border_thickness; set => _region_border_thickness = value; }
        public Color TimestampRectColor { get => _timestamp_rect_color; set => _timestamp_rect_color = value; }
        public int TimestampRectAlpha { get => _timestamp_rect_alpha; set => _timestamp_rect_alpha = value; }

        private bool _isMissingMasterRange;
        public bool IsMissingMasterRange { get => _isMissingMasterRange; set => _isMissingMasterRange = value; }

        public LiteZoomBarRegionOverlay()
        {
            // SupportsTransparentBackColor must be on before BackColor is set to Transparent,
            // which WinForms otherwise rejects. ResizeRedraw repaints the overlay whenever it is
            // resized.
            SetStyle(
                ControlStyles.UserPaint |
                ControlStyles.AllPaintingInWmPaint |
                ControlStyles.OptimizedDoubleBuffer |
                ControlStyles.ResizeRedraw |
                ControlStyles.SupportsTransparentBackColor,
                true);

            BackColor = Color.Transparent;
            TabStop = false;
        }

        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draw the parents picturebox image as our background without triggering parent recursion
            var pb = this.Parent as PictureBox;
            // Without a PictureBox parent holding an image there is nothing to copy, so default
            // background painting is used.
            if (pb?.Image == null) { base.OnPaintBackground(e); return; }

            // Fill with the parents back color (so gaps look like the overlay)
            using (var bg = new SolidBrush(pb.BackColor))
                e.Graphics.FillRectangle(bg, e.ClipRectangle);

            // Compute SizeMode-aware destination rect (same logic as the parent)
            int clientW = pb.ClientSize.Width;
            int clientH = pb.ClientSize.Height;
            int imgW = pb.Image.Width;
            int imgH = pb.Image.Height;

            double scaleX = 1.0, scaleY = 1.0, offsetX = 0.0, offsetY = 0.0;

            switch (pb.SizeMode)
            {
                case PictureBoxSizeMode.Zoom:
                    {
                        // Zoom keeps the aspect ratio and centers the image. A 400×100 image in a
                        // 200×100 client gives scale 0.5, a 200×50 drawn size, offsetX 0 and
                        // offsetY 25.
                        double scale = Math.Min((double)clientW / imgW, (double)clientH / imgH);
                        double dw = imgW * scale, dh = imgH * scale;
                        offsetX = (clientW - dw) * 0.5;
                        offsetY = (clientH - dh) * 0.5;
                        scaleX = scaleY = scale;
                        break;
                    }
                case PictureBoxSizeMode.StretchImage:
                    scaleX = (double)clientW / imgW;
                    scaleY = (double)clientH / imgH;
                    break;
                case PictureBoxSizeMode.CenterImage:
                    scaleX = scaleY = 1.0;
                    // CenterImage keeps the native size, and offsets go negative when the image is
                    // larger than the client: an image width of 300 in a client width of 100 gives
                    // offsetX -100.
                    offsetX = (clientW - imgW) * 0.5;
                    offsetY = (clientH - imgH) * 0.5;
                    break;
                case PictureBoxSizeMode.AutoSize:
                case PictureBoxSizeMode.Normal:
                default:
                    scaleX = scaleY = 1.0; // top-left
                    break;
            }

            // Draw in overlay coordinates (undo the PictureBox position)
            var g = e.Graphics;
            var state = g.Save();
            try
            {
                // dst is in the parent's client coordinates, so shifting by the overlay's Left and
                // Top aligns the copy with the image the PictureBox shows around the overlay.
                g.TranslateTransform(-Left, -Top);
                var dst = new RectangleF((float)offsetX, (float)offsetY, (float)(imgW * scaleX), (float)(imgH * scaleY));
                g.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBilinear;
                g.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                g.DrawImage(pb.Image, dst);
            }
            finally
            {
                // Restoring the saved state removes the translation and quality settings from
                // e.Graphics after the background is drawn.
                g.Restore(state);
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Width <= 0 || Height <= 0) return;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            e.Graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.None;
            // The tint blends over the copied background, and its alpha is clamped to 0–255 first:
            // 300 becomes 255.
            e.Graphics.CompositingMode = System.Drawing.Drawing2D.CompositingMode.SourceOver;

            // Grey tint
            using (var tint = new SolidBrush(Color.FromArgb(
                Math.Max(0, Math.Min(255, _timestamp_rect_alpha)), _timestamp_rect_color)))
                e.Graphics.FillRectangle(tint, ClientRectangle);

            // Draw border inset into the control
            float t = Math.Max(1f, _region_border_thickness);
            // Thickness is raised to at least 1. The rectangle is one pixel smaller than the
            // control because DrawRectangle covers width+1 pixels, and inset alignment keeps
            // thicker pens inside the control.
            var rect = new RectangleF(0, 0, Width - 1, Height - 1);

            var borderColor = IsMissingMasterRange ? Color.Red : _region_border_color;
            using (var borderPen = new Pen(borderColor, t))
            {
                borderPen.Alignment = System.Drawing.Drawing2D.PenAlignment.Inset;
                borderPen.LineJoin = System.Drawing.Drawing2D.LineJoin.Miter;
                borderPen.MiterLimit = 4f;
                e.Graphics.DrawRectangle(borderPen, rect.X, rect.Y, rect.Width, rect.Height);
            }

            if (IsMissingMasterRange)
            {
                // The cross is inset by 15% of the shorter side. For a 200×40 control the pad is
                // 6, so the lines run from (6,6) to (194,34) and from (6,34) to (194,6).
                float pad = 0.15f * Math.Min(Width, Height);
                using (Pen xPen = new Pen(Color.Red, 2f))
                {
                    e.Graphics.DrawLine(xPen, pad, pad, Width - pad, Height - pad);
                    e.Graphics.DrawLine(xPen, pad, Height - pad, Width - pad, pad);
                }
            }
        }

    }
}
