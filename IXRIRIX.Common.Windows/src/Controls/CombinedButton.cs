/*
 * Draws a rounded button that can be split into a main area and a narrow "..." segment on the
 * right. MoreRect and MainRect are recomputed from HasMore, the font and the current width on
 * every call, and painting, mouse handling and auto-sizing all use them. Mouse move and leave only
 * invalidate, so OnPaint reads the cursor position again to choose which segment to highlight.
 * Pressing the "..." segment opens Menu and swallows the Click that follows. When AutoSize is on,
 * SetBoundsCore, GetPreferredSize and the Text setter all replace the size with the one
 * GetAutoSize measures.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Text;
using System.Windows.Forms;
using IXRIRIX.Common.Windows.Extensions;

namespace IXRIRIX.Common.Windows.Controls
{
    using EventArgs = System.EventArgs;
    using Graphics = System.Drawing.Graphics;
    public class CombinedButton : Control
    {
        /// <summary>
        /// Drawn in the right segment, and measured to give that segment its width.
        /// </summary>
        private const string MoreText = "...";
        private const string DefaultText = "Text";
        private const int DefaultIconSize = 16;
        /// <summary>
        /// Horizontal gap between the border and the icon, used both when measuring the auto size
        /// and when placing the icon.
        /// </summary>
        private const int BorderToIconMarginX = 2;

        private int _iconSize = DefaultIconSize;
        private int _radius = 5;
        private bool _hasMore;

        private Color _mainColor = Color.CornflowerBlue;
        private Color _outlineColor = Color.Navy;
        private float _thickness = 2;
        private Color _hoverColor = Color.LightGray;
        private Color _separatorColor = Color.Gray;
        private Image _icon;
        /// <summary>
        /// Set by OnMouseDown when a press opens the menu and read by OnClick to drop the Click
        /// that the same press produces; every mouse down resets it first.
        /// </summary>
        private bool _preventClick;

        public CombinedButton()
        {
            DoubleBuffered = true;
            Text = DefaultText;
            // Captured once here, so a later change of design mode isn't seen; OnPaint uses it to
            // skip hover highlighting.
            IsDesignMode = this.IsDesignMode();
            Padding = new Padding(2);
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(false)]
        public override bool AutoSize
        {
            get { return base.AutoSize; }
            set { base.AutoSize = value; }
        }

        [DefaultValue(null)]
        public Image Icon
        {
            get
            {
                return _icon;
            }

            set
            {
                _icon = value;
                Invalidate();
            }
        }

        protected override void OnPaddingChanged(EventArgs e)
        {
            base.OnPaddingChanged(e);
            Invalidate();
        }

        [Browsable(true)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [DefaultValue(DefaultText)]
        public override string Text
        {
            get { return base.Text; }
            set
            {
                base.Text = value;
                // The width depends on the measured text, so new text resizes the control at once;
                // setting Size goes through SetBoundsCore, which measures again.
                if (AutoSize)
                {
                    Size = GetAutoSize();
                }
                Invalidate();
            }
        }

        public bool IsDesignMode { get; }

        [DefaultValue(false)]
        public bool HasMore
        {
            get
            {
                return _hasMore;
            }

            set
            {
                _hasMore = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 图标尺寸, 需要大于2 * 边框宽度
        /// </summary>
        [DefaultValue(DefaultIconSize)]
        public int IconSize
        {
            get
            {
                return _iconSize;
            }

            set
            {
                // Only triggers a repaint; the auto size uses IconSize only for height, and only
                // when no Icon is set.
                if (value != _iconSize)
                {
                    _iconSize = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(5)]
        public int Radius
        {
            get { return _radius; }
            set
            {
                if (value != _radius)
                {
                    _radius = value;
                    Invalidate();
                }
            }
        }

        [DefaultValue(typeof(Color), "LightGray")]
        public Color HoverColor
        {
            get { return _hoverColor; }
            set
            {
                _hoverColor = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "CornflowerBlue")]
        public Color MainColor
        {
            get { return _mainColor; }
            set
            {
                _mainColor = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "Navy")]
        public Color OutlineColor
        {
            get { return _outlineColor; }
            set
            {
                _outlineColor = value;
                Invalidate();
            }
        }

        [DefaultValue(typeof(Color), "Gray")]
        public Color SeparatorColor
        {
            get { return _separatorColor; }
            set
            {
                _separatorColor = value;
                Invalidate();
            }
        }

        /// <summary>
        /// 当此值被设置后, 点击按钮右方的 "..." 将会弹出该菜单
        /// </summary>
        [DefaultValue(null)]
        public ContextMenuStrip Menu { get; set; }

        [DefaultValue(2f)]
        public float Thickness
        {
            get { return _thickness; }
            set
            {
                if (value != _thickness)
                {
                    _thickness = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Repainting on leave clears the hover highlight, because OnPaint then finds the cursor
        /// outside both segments.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            base.OnMouseLeave(e);
            Invalidate();
        }

        /// <summary>
        /// Every move repaints the whole control so the highlight follows the cursor across the
        /// separator.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Invalidate();
        }

        /// <summary>
        /// Width is the measured "..." plus 4 px, right-aligned and full height; for example, if
        /// "..." measures 12 px on a 100 px wide control, the rectangle is X = 84, width 16. It is
        /// empty when HasMore is false.
        /// </summary>
        private Rectangle MoreRect
        {
            get
            {
                if (HasMore)
                {
                    var s = TextRenderer.MeasureText(MoreText, Font);
                    var sw = s.Width + 4;
                    return new Rectangle(Width - sw, 0, sw, Height);
                }
                else
                {
                    return Rectangle.Empty;
                }
            }
        }

        private Rectangle MainRect
        {
            get
            {
                if (HasMore)
                {
                    // The remainder to the left of MoreRect; in the example above, X 0 to 84.
                    return new Rectangle(0, 0, Width - MoreRect.Width, Height);
                }
                else
                {
                    return new Rectangle(0, 0, Width, Height);
                }
            }
        }

        protected override void OnClick(EventArgs e)
        {
            if (!_preventClick)
            {
                base.OnClick(e);
            }
        }

        /// <summary>
        /// The menu opens only for a left press inside MoreRect while both Menu and HasMore are
        /// set. It appears at the segment's bottom-left corner and opens down and to the right.
        /// That path returns early, so base.OnMouseDown and the MouseDown event are skipped; any
        /// other press reaches the base handler with _preventClick cleared.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs mevent)
        {
            _preventClick = false;
            if (Menu != null)
            {
                if (mevent.Button == MouseButtons.Left)
                {
                    if (HasMore)
                    {
                        if (MoreRect.Contains(mevent.Location))
                        {
                            _preventClick = true;
                            Menu.Show(this, new Point(MoreRect.Left, MoreRect.Bottom), ToolStripDropDownDirection.BelowRight);
                            return;
                        }
                    }
                }
            }
            base.OnMouseDown(mevent);
        }

        /// <summary>
        /// Width adds the border on both sides, the horizontal padding, the margin and image width
        /// when there is an icon, the measured text and the "..." segment. Thickness is truncated
        /// to int, so 2.5 counts as 2 per side. Example: Thickness 2, Padding 2, no icon or "...",
        /// and text 40×15 px give width 4 + 4 + 40 = 48 and height max(15, 16) + 4 + 4 + 1 = 25.
        /// </summary>
        private Size GetAutoSize()
        {
            var w = 0;
            w += (int)Thickness * 2; //厚度
            w += Padding.Left + Padding.Right; //padding
            if (Icon != null)
            {
                w += BorderToIconMarginX; //icon 间距
                w += Icon.Width;
            }

            Size txt_size;
            using (var g = CreateGraphics())
            {
                txt_size = TextRenderer.MeasureText(g, Text, Font, Size.Empty,
                    TextFormatFlags.HorizontalCenter | TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter);
            }

            w += txt_size.Width;
            w += MoreRect.Width;

            // With no Icon, IconSize stands in for the icon height, so the button is never shorter
            // than an icon slot.
            var h = Math.Max(txt_size.Height, Icon?.Height ?? IconSize) + Padding.Top + Padding.Bottom + (int)Thickness * 2 + 1;
            return new Size(w, h);
        }

        protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
        {
            // Only requests that touch the size are overridden; a move alone keeps the given width
            // and height.
            if (AutoSize && ((specified & BoundsSpecified.Size) != 0))
            {
                var s = GetAutoSize();
                width = s.Width;
                height = s.Height;
            }
            base.SetBoundsCore(x, y, width, height, specified);
        }

        public override Size GetPreferredSize(Size proposedSize)
        {
            // When AutoSize is on, proposedSize is ignored and the measured size is returned.
            if (!AutoSize)
            {
                return base.GetPreferredSize(proposedSize);
            }
            else
            {
                return GetAutoSize();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Graphics graph = e.Graphics;

            graph.InterpolationMode = InterpolationMode.HighQualityBilinear;
            graph.CompositingQuality = CompositingQuality.HighQuality;
            graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
            graph.SmoothingMode = SmoothingMode.AntiAlias;
            graph.TextRenderingHint = TextRenderingHint.SystemDefault;

            // MousePosition is in screen coordinates, so it is converted before the hit tests
            // against the client-space rectangles.
            var p = PointToClient(MousePosition);
            var moreRect = MoreRect;
            var mainRect = MainRect;
            bool mainBtnHover = !IsDesignMode && mainRect.Contains(p);
            bool moreBtnHover = !IsDesignMode && moreRect.Contains(p);

            // Layers are drawn in order: background, main fill, hover tint, icon and text, "..."
            // and separator, and the outline last so it sits on top.
            using (var backColorBrush = new SolidBrush(BackColor))
            using (var outline = new Pen(OutlineColor, Thickness))
            using (GraphicsPath path = new GraphicsPath())
            {
                /*填充背景*/
                graph.FillRectangle(backColorBrush, ClientRectangle);

                // The path is inset by 1 px on every side inside the control's bounds.
                AddRoundedRectangle(path, new Rectangle(1, 1, Size.Width - 2, Size.Height - 2), Radius);

                using (var brush = new SolidBrush(MainColor))
                {
                    graph.FillPath(brush, path);
                }


                if (!IsDesignMode)
                {
                    using (var hoverBrush = new SolidBrush(HoverColor))
                    {
                        if (mainBtnHover)
                        {
                            // Clipping to one segment tints only that part of the rounded shape;
                            // ResetClip stops the clip from affecting the later text and outline.
                            graph.SetClip(mainRect);
                            graph.FillPath(hoverBrush, path);
                            graph.ResetClip();
                        }
                        else if (moreBtnHover)
                        {
                            graph.SetClip(moreRect);
                            graph.FillPath(hoverBrush, path);
                            graph.ResetClip();
                        }
                    }
                }

                #region 绘制文字和小图标
                int left = Padding.Left;

                // The text area is the main segment minus padding, with the border thickness taken
                // off the top and bottom. Example: height 25, Padding 2, Thickness 2 give top 4
                // and height 25 - 2 - 4 - 2 = 17.
                Rectangle textRect = new Rectangle(
                    left,
                    Padding.Top + (int)Thickness,
                    mainRect.Width - left - Padding.Right,
                    mainRect.Height - Padding.Bottom - (int)Thickness * 2 - Padding.Top
                );

                if (Icon != null)
                {
                    var halfW = IconSize / 2;

                    // x is the icon's centre, measured from the border, and y is the vertical
                    // middle of the text area; the image is scaled to an IconSize square. Example:
                    // Thickness 2 and IconSize 16 put the icon at x 4 to 20, and the text moves 20
                    // px right.
                    var x = (int)(Thickness + BorderToIconMarginX + halfW);
                    var y = (textRect.Top + textRect.Bottom) / 2;
                    graph.DrawImage(Icon, x - halfW, y - halfW, IconSize, IconSize);
                    // Shifts the text right past the icon's right edge and shrinks the width by
                    // the same amount, so the text area keeps its right edge.
                    textRect.Offset(x + halfW, 0);
                    textRect.Width -= x + halfW;
                }

                using (var textBrush = new SolidBrush(ForeColor))
                {
                    TextFormatFlags flags = 
                        TextFormatFlags.VerticalCenter;

                    // Without AutoSize the text may not fit, so it is cut with an ellipsis; with
                    // AutoSize the width was measured to fit it.
                    if (!AutoSize)
                    {
                        flags |= TextFormatFlags.EndEllipsis;
                    }

                    // The text background uses the same colour as the fill beneath it, hover or
                    // main, so it blends with the segment.
                    TextRenderer.DrawText(e.Graphics, Text, Font, textRect, ForeColor, mainBtnHover ? HoverColor : MainColor, flags);
                }
                #endregion

                #region 绘制左侧分割线和省略号
                if (HasMore)
                {
                    using (var txtBrush = new SolidBrush(ForeColor))
                    {
                        // NoClipping lets the dots draw even if the narrow segment is smaller than
                        // their measured box.
                        TextRenderer.DrawText(e.Graphics, MoreText, Font, moreRect, ForeColor, moreBtnHover ? HoverColor : MainColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.NoClipping | TextFormatFlags.VerticalCenter);
                    }

                    using (var pen = new Pen(SeparatorColor, 0.5f))
                    {
                        // Vertical separator at the left edge of the "..." segment, drawn over the
                        // full height.
                        graph.DrawLine(pen, moreRect.X, 0, moreRect.X, Height);
                    }
                }
                #endregion
                graph.DrawPath(outline, path);
            }
            

            base.OnPaint(e);
        }

        private void AddRoundedRectangle(GraphicsPath path, Rectangle bounds, int radius)
        {
            // Each arc uses radius as the width and height of its bounding box, so the visible
            // corner radius is radius / 2. The arcs go clockwise from the top-left, and
            // CloseAllFigures joins the last arc back to the first.
            path.AddArc(bounds.X, bounds.Y, radius, radius, 180, 90);
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y, radius, radius, 270, 90);
            path.AddArc(bounds.X + bounds.Width - radius, bounds.Y + bounds.Height - radius, radius, radius, 0, 90);
            path.AddArc(bounds.X, bounds.Y + bounds.Height - radius, radius, radius, 90, 90);
            path.CloseAllFigures();
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            // Repaints the parent under this control's bounds, child controls included, before the
            // base raises BackColorChanged.
            if (Parent != null)
            {
                Parent.Invalidate(Bounds, true);
            }
            base.OnBackColorChanged(e);
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            // Repaints so the background colour drawn in OnPaint is read again.
            Invalidate();
            base.OnParentBackColorChanged(e);
        }
    }
}
