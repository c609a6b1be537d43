// Stand-in for LoadingIndicators.WPF.LoadingIndicator (package not served): a turning arc shown
// while the OBS folder is searched.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Shapes;

namespace LoadingIndicators.WPF
{
    public class LoadingIndicator : ContentControl
    {
        /// <summary>
        /// This stub always turns; the package's IsActive, SpeedRatio and Mode are absent.
        /// </summary>
        public LoadingIndicator()
        {
            var arc = new Ellipse
            {
                Stroke = new SolidColorBrush(Color.FromRgb(0x27, 0x93, 0xF3)),
                StrokeThickness = 4,
                StrokeDashArray = new DoubleCollection { 10, 6 },
                RenderTransformOrigin = new Point(0.5, 0.5),
                Margin = new Thickness(4)
            };
            var rotate = new RotateTransform();
            arc.RenderTransform = rotate;
            Content = arc;
            rotate.BeginAnimation(RotateTransform.AngleProperty,
                new DoubleAnimation(0, 360, TimeSpan.FromSeconds(1.2)) { RepeatBehavior = RepeatBehavior.Forever });
        }
    }
}
