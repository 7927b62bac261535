/*
 * Draws a single line of text at one of nine alignments, cutting it with "..." when it is wider
 * than the control. The text lives in its own field rather than in the base Text. OnPaint first
 * fills the background, then gets the shortened text from GetEllipsisedText and the alignment
 * flags from GetTextFormatFlags, and draws both with TextRenderer. ResizeRedraw makes every resize
 * repaint, so the text is cut again to the new width.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace IXRIRIX.Common.Windows.Controls
{
    public class CustomEllipsisedLabel : Control
    {
        public CustomEllipsisedLabel()
        {
            // 启用双缓冲绘制
            this.DoubleBuffered = true;
            this.ResizeRedraw = true;
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, true);
        }

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public override string Text
        {
            get => _text;
            set
            {
                // Repaints only when the value actually changes; setting the same string does
                // nothing.
                if (_text != value)
                {
                    _text = value;
                    this.Invalidate();
                }
            }
        }

        // 定义文本的对齐方式
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ContentAlignment TextAlign
        {
            get => _textAlign;
            set
            {
                if (_textAlign != value)
                {
                    _textAlign = value;
                    this.Invalidate();
                }
            }
        }

        // 处理绘制
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            // A transparent BackColor is emulated by filling with the parent's BackColor, not by
            // drawing the parent's content underneath.
            if (this.BackColor != Color.Transparent)
                e.Graphics.Clear(this.BackColor);
            else
            {
                using (var b = new SolidBrush(Parent.BackColor))
                {
                    e.Graphics.FillRectangle(b, this.ClientRectangle);
                }
            }

            var flags = GetTextFormatFlags(_textAlign);
            // 绘制文本（支持透明背景）
            TextRenderer.DrawText(e.Graphics, this.GetEllipsisedText(), this.Font, this.ClientRectangle, this.ForeColor, flags);
        }

        /// <summary>
        /// Measures the whole text with Graphics.MeasureString and returns it unchanged if it fits
        /// the client width. Otherwise it binary-searches for the longest prefix narrower than the
        /// client width minus the width of "...", then appends "...". Example: client width 100 and
        /// an ellipsis 12 px wide allow prefixes under 88 px. If no prefix fits, the result is
        /// "..." alone.
        /// </summary>
        private string GetEllipsisedText()
        {
            using (var graph = CreateGraphics())
            {
                SizeF textSize = graph.MeasureString(_text, this.Font);

                if (textSize.Width > ClientSize.Width)
                {
                    // 计算省略号 "..." 的宽度
                    int ellipsisWidth = TextRenderer.MeasureText("...", this.Font).Width;
                    // Below zero when the control is narrower than the ellipsis; then no prefix
                    // passes and left stays 0.
                    int ellipsisMaxWidth = ClientSize.Width - ellipsisWidth;
                    int len = _text.Length;

                    // 二分查找适合的文本长度
                    int left = 0;
                    int right = len;
                    int mid = 0;

                    while (left < right)
                    {
                        // mid rounds up, so left = mid always moves the search forward: with left
                        // 3 and right 4, mid is 4, not 3. This keeps the loop from stalling.
                        mid = left + (right - left + 1) / 2;
                        string testStr = _text.Substring(0, mid);
                        float testWidth = graph.MeasureString(testStr, this.Font).Width;

                        // Strictly narrower than the limit, so a prefix that exactly meets it is
                        // rejected.
                        if (testWidth < ellipsisMaxWidth)
                            left = mid;
                        else
                            right = mid - 1;
                    }

                    // 最终截断文本并添加省略号
                    return _text.Substring(0, left) + "...";
                }
                else
                {
                    return _text;
                }
            }
        }

        // 将 ContentAlignment 转换为 TextFormatFlags
        private TextFormatFlags GetTextFormatFlags(ContentAlignment alignment)
        {
            // Default draws at the top-left; the switch adds the horizontal and vertical flags,
            // and any value not listed stays top-left.
            TextFormatFlags flags = TextFormatFlags.Default;

            switch (alignment)
            {
                case ContentAlignment.TopLeft:
                    flags |= TextFormatFlags.Default;
                    break;
                case ContentAlignment.TopCenter:
                    flags |= TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.TopRight:
                    flags |= TextFormatFlags.Right;
                    break;
                case ContentAlignment.MiddleLeft:
                    flags |= TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleCenter:
                    flags |= TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.MiddleRight:
                    flags |= TextFormatFlags.Right | TextFormatFlags.VerticalCenter;
                    break;
                case ContentAlignment.BottomLeft:
                    flags |= TextFormatFlags.Bottom;
                    break;
                case ContentAlignment.BottomCenter:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.HorizontalCenter;
                    break;
                case ContentAlignment.BottomRight:
                    flags |= TextFormatFlags.Bottom | TextFormatFlags.Right;
                    break;
            }

            return flags;
        }

        private string _text = string.Empty;
        private ContentAlignment _textAlign = ContentAlignment.TopLeft;
    }
}
