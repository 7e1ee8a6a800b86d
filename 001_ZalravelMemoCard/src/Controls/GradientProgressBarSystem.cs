/*
 * Draws a rounded horizontal progress bar on a SkiaSharp canvas: a solid background, then a
 * gradient fill from the left sized by Percentage, then the CardLevelCount text on top. Every
 * bindable property sends its changes through OnPropertyChangedInvalidate, which asks the view to
 * repaint. OnPaintSurface then reads all current values again on each paint. Corner radius and
 * font size are given in Xamarin.Forms units and are scaled to canvas pixels before drawing. The
 * text is centered in the filled part, or centered on the whole bar in the alternative color when
 * the fill is too narrow.
 */
using System;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls
{
    public class GradientProgressBarSystem : SKCanvasView
    {
        /// <summary>
        /// Fraction of the bar to fill: OnPaintSurface multiplies it by the canvas width, so 0.25
        /// on a 400-pixel canvas fills 100 pixels. The value is used as given, without clamping.
        /// </summary>
        public static BindableProperty PercentageProperty = BindableProperty.Create(
            propertyName: nameof(Percentage),
            returnType: typeof(float),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: default(float),
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        /// <summary>
        /// Radius in Xamarin.Forms units that OnPaintSurface multiplies by the pixel density; the
        /// validator rejects negative values.
        /// </summary>
        public static BindableProperty CornerRadiusProperty = BindableProperty.Create(
            propertyName: nameof(CornerRadius),
            returnType: typeof(float),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: 5f,
            validateValue: (_, value) => value != null && (float)value >= 0,
            propertyChanged: OnPropertyChangedInvalidate);

        public static BindableProperty BarBackgroundColorProperty = BindableProperty.Create(
            propertyName: nameof(BarBackgroundColor),
            returnType: typeof(Color),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: Color.White,
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        /// <summary>
        /// Text size in Xamarin.Forms units, scaled by the same density as the corner radius;
        /// negative values are rejected.
        /// </summary>
        public static BindableProperty FontSizeProperty = BindableProperty.Create(
            propertyName: nameof(FontSize),
            returnType: typeof(float),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: 12f,
            validateValue: (_, value) => value != null && (float)value >= 0,
            propertyChanged: OnPropertyChangedInvalidate);

        public static BindableProperty GradientStartColorProperty = BindableProperty.Create(
            propertyName: nameof(GradientStartColor),
            returnType: typeof(Color),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: Color.Purple,
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        public static BindableProperty GradientEndColorProperty = BindableProperty.Create(
            propertyName: nameof(GradientEndColor),
            returnType: typeof(Color),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: Color.Blue,
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        public static BindableProperty TextColorProperty = BindableProperty.Create(
            propertyName: nameof(TextColor),
            returnType: typeof(Color),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: Color.Blue,
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        /// <summary>
        /// Takes the place of TextColor only when the text is moved to the center of the whole bar
        /// because the fill is too narrow to hold it.
        /// </summary>
        public static BindableProperty AlternativeTextColorProperty = BindableProperty.Create(
            propertyName: nameof(AlternativeTextColor),
            returnType: typeof(Color),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: Color.Blue,
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        /// <summary>
        /// Text drawn over the bar; it is measured again on each paint to place it.
        /// </summary>
        public static BindableProperty CardLevelCountProperty = BindableProperty.Create(
            propertyName: nameof(CardLevelCount),
            returnType: typeof(string),
            declaringType: typeof(GradientProgressBarSystem),
            defaultBindingMode: BindingMode.TwoWay,
            defaultValue: string.Empty,
            validateValue: (_, value) => value != null,
            propertyChanged: OnPropertyChangedInvalidate);

        public float Percentage
        {
            get => (float)GetValue(PercentageProperty);
            set => SetValue(PercentageProperty, value);
        }

        public float CornerRadius
        {
            get => (float)GetValue(CornerRadiusProperty);
            set => SetValue(CornerRadiusProperty, value);
        }

        public Color BarBackgroundColor
        {
            get => (Color)GetValue(BarBackgroundColorProperty);
            set => SetValue(BarBackgroundColorProperty, value);
        }

        public float FontSize
        {
            get => (float)GetValue(FontSizeProperty);
            set => SetValue(FontSizeProperty, value);
        }

        public Color GradientStartColor
        {
            get => (Color)GetValue(GradientStartColorProperty);
            set => SetValue(GradientStartColorProperty, value);
        }

        public Color GradientEndColor
        {
            get => (Color)GetValue(GradientEndColorProperty);
            set => SetValue(GradientEndColorProperty, value);
        }

        public Color TextColor
        {
            get => (Color)GetValue(TextColorProperty);
            set => SetValue(TextColorProperty, value);
        }

        public Color AlternativeTextColor
        {
            get => (Color)GetValue(AlternativeTextColorProperty);
            set => SetValue(AlternativeTextColorProperty, value);
        }

        public string CardLevelCount
        {
            get => (string)GetValue(CardLevelCountProperty);
            set => SetValue(CardLevelCountProperty, value);
        }

        /// <summary>
        /// Shared change callback for every property of this control; InvalidateSurface schedules a
        /// repaint, and OnPaintSurface then reads the current property values.
        /// </summary>
        static void OnPropertyChangedInvalidate(BindableObject bindable, object oldvalue, object newvalue)
        {
            var control = (GradientProgressBarSystem)bindable;
            if (oldvalue != newvalue)
            {
                control.InvalidateSurface();
            }
        }

        protected override void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
            var info = e.Info;
            var canvas = e.Surface.Canvas;

            var xamarinformsWidth = Width;
            // Ratio of canvas pixels to Xamarin.Forms units: a 300-unit-wide view on a 900-pixel
            // canvas gives 3. That turns the default radius of 5 into 15 pixels and the default
            // font size of 12 into 36.
            float density = CanvasSize.Width / (float)xamarinformsWidth;

            var currentPercentage = Percentage;
            var currentCornerRadius = CornerRadius * density;
            var currentSize = FontSize * density;
            var currentHeight = e.Info.Height;
            var currentText = CardLevelCount;

            // Floor keeps the fill on whole pixels: 0.333 of 500 pixels is 166.5, drawn as 166.
            var currentFilledWidth = (int)Math.Floor(info.Width * currentPercentage);

            // Clearing first removes the previous frame, which matters when the fill has shrunk
            // since the last paint.
            canvas.Clear();
            // Both shapes share height and radius, so the fill's left end lines up with the
            // background's rounded corner.
            var boundarySKRoundRect = new SKRoundRect(new SKRect(0, 0, info.Width, currentHeight), currentCornerRadius, currentCornerRadius);
            var filledSKRoundRect = new SKRoundRect(new SKRect(0, 0, currentFilledWidth, currentHeight), currentCornerRadius, currentCornerRadius);

            using (var paint = new SKPaint
            {
                Color = BarBackgroundColor.ToSKColor(),
                IsAntialias = true
            })
            {
                canvas.DrawRoundRect(boundarySKRoundRect, paint);
            }

            using (var paint = new SKPaint
            {
                IsAntialias = true
            })
            {
                var filledRect = new SKRect(0, 0, currentFilledWidth, info.Height);
                // The gradient runs from the fill's left edge to its right edge, not across the
                // full bar, so the end color sits at the fill's current tip and the colors stretch
                // as Percentage grows.
                paint.Shader = SKShader.CreateLinearGradient(
                    new SKPoint(filledRect.Left, filledRect.Top),
                    new SKPoint(filledRect.Right, filledRect.Top),
                    new[] { GradientStartColor.ToSKColor(), GradientEndColor.ToSKColor() },
                    new[] { 0f, 1f },
                    SKShaderTileMode.Clamp);
                canvas.DrawRoundRect(filledSKRoundRect, paint);
            }

            // Drawn last, so the text lies over both the background and the fill.
            using (var paint = new SKPaint
            {
                Color = TextColor.ToSKColor(),
                TextSize = currentSize
            })
            {
                var textBound = new SKRect();
                paint.MeasureText(currentText, ref textBound);

                // Centers the text in the filled part, where MidX is the measured text's
                // horizontal middle: a 200-pixel fill with MidX 40 starts the text at 60. The fill
                // width is halved by integer division.
                var xText = currentFilledWidth / 2 - textBound.MidX;

                // A negative start means half the fill is narrower than half the text. For a
                // 50-pixel fill and MidX 40, 25 − 40 = −15, so the text is centered over the full
                // width instead and switches to AlternativeTextColor.
                if (xText < 0)
                {
                    xText = (info.Width / 2) - textBound.MidX;
                    paint.Color = AlternativeTextColor.ToSKColor();
                }

                // Text bounds sit above the baseline with negative Y, so subtracting MidY moves
                // the baseline down by half the text height and centers the glyphs vertically.
                var yText = info.Height / 2 - textBound.MidY;
                canvas.DrawText(currentText, xText, yText, paint);
            }
        }
    }
}
