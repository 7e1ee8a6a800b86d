// Stand-in for the Microcharts package (namespace Microcharts): the charts MemoCard builds, drawn plainly with SkiaSharp.
using System;
using System.Collections.Generic;
using System.Linq;
using SkiaSharp;

namespace Microcharts
{
    /// <summary>
    /// One value of a chart, with its colours and labels.
    /// </summary>
    public class ChartEntry
    {
        public ChartEntry(float value) => Value = value;

        public float Value { get; }

        public string Label { get; set; }

        public string ValueLabel { get; set; }

        public SKColor Color { get; set; } = SKColors.Black;

        public SKColor TextColor { get; set; } = SKColors.Gray;

        public SKColor ValueLabelColor { get; set; } = SKColors.Black;
    }

    /// <summary>
    /// Only Spline is defined in this stub, while the Microcharts enum also has None and Straight.
    /// </summary>
    public enum LineMode
    {
        Spline
    }

    /// <summary>
    /// A chart of entries, drawn on a background.
    /// </summary>
    public abstract class Chart
    {
        public IEnumerable<ChartEntry> Entries { get; set; } = Enumerable.Empty<ChartEntry>();

        public SKColor BackgroundColor { get; set; } = SKColors.White;

        public float LabelTextSize { get; set; } = 16;

        /// <summary>Kept for the callers; this stand-in draws without animation.</summary>
        public bool IsAnimated { get; set; }

        /// <summary>
        /// Draws the chart over the whole canvas.
        /// </summary>
        public void Draw(SKCanvas canvas, int width, int height)
        {
            canvas.Clear(BackgroundColor);
            var entries = Entries?.ToList() ?? new List<ChartEntry>();
            if (entries.Count > 0)
                DrawContent(canvas, width, height, entries);
        }

        protected abstract void DrawContent(SKCanvas canvas, int width, int height, IList<ChartEntry> entries);
    }

    /// <summary>
    /// A ring of one arc per entry, sized by its share, with "label value" lines beside it.
    /// </summary>
    public class DonutChart : Chart
    {
        protected override void DrawContent(SKCanvas canvas, int width, int height, IList<ChartEntry> entries)
        {
            var total = entries.Sum(e => Math.Abs(e.Value));
            var radius = Math.Min(width, height) * 0.4f;
            var stroke = radius * 0.3f;
            var center = new SKPoint(width * 0.7f, height / 2f);
            var ring = new SKRect(center.X - radius + stroke / 2, center.Y - radius + stroke / 2,
                center.X + radius - stroke / 2, center.Y + radius - stroke / 2);
            var start = -90f;
            foreach (var entry in entries)
            {
                var sweep = total > 0 ? Math.Abs(entry.Value) / total * 360f : 0;
                using (var paint = new SKPaint { Color = entry.Color, Style = SKPaintStyle.Stroke, StrokeWidth = stroke, IsAntialias = true })
                    canvas.DrawArc(ring, start, sweep, false, paint);
                start += sweep;
            }

            var y = (height - entries.Count * LabelTextSize * 1.4f) / 2 + LabelTextSize;
            using (var paint = new SKPaint { TextSize = LabelTextSize, IsAntialias = true })
            {
                var valueX = LabelTextSize * 1.5f + entries.Max(e => paint.MeasureText(e.Label ?? string.Empty));
                foreach (var entry in entries)
                {
                    paint.Color = entry.TextColor;
                    canvas.DrawText(entry.Label ?? string.Empty, LabelTextSize, y, paint);
                    paint.Color = entry.ValueLabelColor;
                    canvas.DrawText(entry.ValueLabel ?? string.Empty, valueX, y, paint);
                    y += LabelTextSize * 1.4f;
                }
            }
        }
    }

    /// <summary>
    /// The entries as points from left to right, joined by a curve; each point and the curve up to it take its colour.
    /// </summary>
    public class LineChart : Chart
    {
        /// <summary>
        /// DrawContent never reads LineMode in this stub, so every segment is drawn as a curve
        /// whatever the value, unlike Microcharts, which draws no line for None and straight
        /// segments for Straight.
        /// </summary>
        public LineMode LineMode { get; set; } = LineMode.Spline;

        public float LineSize { get; set; } = 3;

        private const float PointSize = 14;

        protected override void DrawContent(SKCanvas canvas, int width, int height, IList<ChartEntry> entries)
        {
            var margin = PointSize;
            var min = Math.Min(0, entries.Min(e => e.Value));
            var max = Math.Max(min + 1, entries.Max(e => e.Value));
            var step = entries.Count > 1 ? (width - 2 * margin) / (entries.Count - 1) : 0;
            var points = entries.Select((e, i) => new SKPoint(
                entries.Count > 1 ? margin + i * step : width / 2f,
                height - margin - (e.Value - min) / (max - min) * (height - 2 * margin))).ToList();

            for (var i = 1; i < points.Count; i++)
            {
                using (var path = new SKPath())
                using (var paint = new SKPaint { Color = entries[i].Color, Style = SKPaintStyle.Stroke, StrokeWidth = LineSize, IsAntialias = true })
                {
                    var midX = (points[i - 1].X + points[i].X) / 2;
                    path.MoveTo(points[i - 1]);
                    path.CubicTo(new SKPoint(midX, points[i - 1].Y), new SKPoint(midX, points[i].Y), points[i]);
                    canvas.DrawPath(path, paint);
                }
            }

            for (var i = 0; i < points.Count; i++)
            {
                using (var paint = new SKPaint { Color = entries[i].Color, IsAntialias = true })
                    canvas.DrawCircle(points[i], PointSize / 2, paint);
            }
        }
    }
}
