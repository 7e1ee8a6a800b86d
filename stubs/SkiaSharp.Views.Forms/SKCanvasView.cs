// Stand-in for the SkiaSharp.Views.Forms package: a Xamarin.Forms view that paints with the real SkiaSharp.
using System;
using Xamarin.Forms;

namespace SkiaSharp.Views.Forms
{
    /// <summary>
    /// A view whose content OnPaintSurface paints onto an SKSurface of the view's size.
    /// </summary>
    public class SKCanvasView : View
    {
        /// <summary>
        /// The size in pixels of the surface last painted.
        /// </summary>
        public SKSize CanvasSize { get; private set; }

        /// <summary>
        /// Paints the view again; a view that has no size yet has nothing to paint.
        /// </summary>
        public void InvalidateSurface()
        {
            var info = new SKImageInfo((int)Math.Round(Width), (int)Math.Round(Height));
            if (info.Width <= 0 || info.Height <= 0)
                return;
            using (var surface = SKSurface.Create(info))
            {
                CanvasSize = new SKSize(info.Width, info.Height);
                OnPaintSurface(new SKPaintSurfaceEventArgs(surface, info));
            }
        }

        protected virtual void OnPaintSurface(SKPaintSurfaceEventArgs e)
        {
        }

        protected override void OnSizeAllocated(double width, double height)
        {
            base.OnSizeAllocated(width, height);
            InvalidateSurface();
        }
    }

    /// <summary>
    /// The surface to paint and what it is.
    /// </summary>
    public class SKPaintSurfaceEventArgs : EventArgs
    {
        public SKPaintSurfaceEventArgs(SKSurface surface, SKImageInfo info)
        {
            Surface = surface;
            Info = info;
        }

        public SKSurface Surface { get; }

        public SKImageInfo Info { get; }
    }

    public static class Extensions
    {
        /// <summary>
        /// The Xamarin.Forms colour as a SkiaSharp colour; Color.Default becomes transparent.
        /// </summary>
        public static SKColor ToSKColor(this Color color) =>
            new SKColor(ToByte(color.R), ToByte(color.G), ToByte(color.B), ToByte(color.A));

        private static byte ToByte(double component) => (byte)Math.Round(Math.Max(0, Math.Min(1, component)) * 255);
    }
}
