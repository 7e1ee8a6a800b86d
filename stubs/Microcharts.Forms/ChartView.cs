// Stand-in for the Microcharts.Forms package: the view that shows a Microcharts chart.
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Microcharts.Forms
{
    /// <summary>
    /// Draws its Chart; a new Chart is drawn at once.
    /// </summary>
    public class ChartView : SKCanvasView
    {
        public static readonly BindableProperty ChartProperty = BindableProperty.Create(nameof(Chart), typeof(Chart), typeof(ChartView),
            propertyChanged: (bindable, oldValue, newValue) => ((ChartView)bindable).InvalidateSurface());

        public Chart Chart
        {
            get => (Chart)GetValue(ChartProperty);
            set => SetValue(ChartProperty, value);
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            if (Chart == null)
                e.Surface.Canvas.Clear();
            else
                Chart.Draw(e.Surface.Canvas, e.Info.Width, e.Info.Height);
        }
    }
}
