using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace InfoDiffusion
{
    /// <summary>
    /// 计算Label文字的显示宽度
    /// </summary>
    public static class GetTextDisplayWidthHelper
    {
        public static double GetTextDisplayWidth(Label label)
        {
            // Content must not be null. PixelsPerDip keeps the measurement right on scaled
            // displays.
            FormattedText text = new FormattedText(
                label.Content.ToString(),
                CultureInfo.CurrentCulture,
                FlowDirection.LeftToRight,
                new Typeface(label.FontFamily, label.FontStyle, label.FontWeight, label.FontStretch),
                label.FontSize,
                Brushes.White,
                VisualTreeHelper.GetDpi(label).PixelsPerDip);
            // Trailing spaces count, and the horizontal padding is added, so the result covers the
            // label's whole content area.
            return text.WidthIncludingTrailingWhitespace + label.Padding.Left + label.Padding.Right;
        }
    }
}
