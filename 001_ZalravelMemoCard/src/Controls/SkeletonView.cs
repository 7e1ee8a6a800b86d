/*
 * A BoxView whose opacity pulses from 0.2 up to 1 and back over a two-second cycle, starting at
 * construction.
 */
using Xamarin.Forms;

namespace Zalravel.MemoCard.Controls
{
    public class SkeletonView: BoxView
    {
        public SkeletonView()
        {
            Animation mainAnimation = new Animation();

            mainAnimation.WithConcurrent((f) => Opacity = f, 0.2, 1.0, null, 0, 0.5);
            mainAnimation.WithConcurrent((f) => Opacity = f, 1.0, 0.2, null, 0.5, 1);

            // The repeat check always returns true, so the cycle loops without end.
            this.Animate("FadeInOut", mainAnimation, 26, 2000, Easing.Linear, null, () => true);
        }
    }
}
