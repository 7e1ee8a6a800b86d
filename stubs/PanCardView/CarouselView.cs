// Stand-in for the CardsView package (assembly PanCardView): a carousel of views with dot indicators and arrows.
using System.Collections;
using System.ComponentModel;
using System.Linq;
using Xamarin.Forms;

namespace PanCardView
{
    /// <summary>
    /// Shows the ItemsSource view at SelectedIndex over the whole layout; the arrow controls page back
    /// and forward, round from the last to the first only when IsCyclical.
    /// Its other children (the controls) stay on top.
    /// </summary>
    public class CarouselView : AbsoluteLayout
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource),
            typeof(IList), typeof(CarouselView), propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex),
            typeof(int), typeof(CarouselView), 0, BindingMode.TwoWay, propertyChanged: (b, o, n) => ((CarouselView)b).ShowSelected());

        public static readonly BindableProperty IsCyclicalProperty = BindableProperty.Create(nameof(IsCyclical),
            typeof(bool), typeof(CarouselView), true);

        private View _current;

        public IList ItemsSource
        {
            get => (IList)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        public int SelectedIndex
        {
            get => (int)GetValue(SelectedIndexProperty);
            set => SetValue(SelectedIndexProperty, value);
        }

        public bool IsCyclical
        {
            get => (bool)GetValue(IsCyclicalProperty);
            set => SetValue(IsCyclicalProperty, value);
        }

        public int ItemsCount => ItemsSource?.Count ?? 0;

        /// <summary>
        /// Whether paging to this index shows another item.
        /// </summary>
        public bool CanGoTo(int index) =>
            index != SelectedIndex && (IsCyclical ? ItemsCount > 1 : index >= 0 && index < ItemsCount);

        public void GoTo(int index)
        {
            if (CanGoTo(index))
                SelectedIndex = (index % ItemsCount + ItemsCount) % ItemsCount;
        }

        private void ShowSelected()
        {
            if (_current != null)
                Children.Remove(_current);
            _current = ItemsCount == 0 ? null : ItemsSource[System.Math.Max(0, System.Math.Min(SelectedIndex, ItemsCount - 1))] as View;
            if (_current == null)
                return;
            SetLayoutBounds(_current, new Rectangle(0, 0, 1, 1));
            SetLayoutFlags(_current, AbsoluteLayoutFlags.All);
            Children.Insert(0, _current);
        }
    }
}

namespace PanCardView.Controls
{
    /// <summary>
    /// Keeps a control of a CarouselView up to date with the carousel it sits in.
    /// </summary>
    internal sealed class CarouselWatcher
    {
        private readonly VisualElement _control;
        private readonly System.Action<CarouselView> _update;

        public CarouselWatcher(VisualElement control, System.Action<CarouselView> update)
        {
            _control = control;
            _update = update;
        }

        public CarouselView Carousel { get; private set; }

        public void ParentSet()
        {
            if (Carousel != null)
                Carousel.PropertyChanged -= OnCarouselChanged;
            Carousel = _control.Parent as CarouselView;
            if (Carousel != null)
                Carousel.PropertyChanged += OnCarouselChanged;
            _update(Carousel);
        }

        private void OnCarouselChanged(object sender, PropertyChangedEventArgs e) => _update(Carousel);
    }

    /// <summary>
    /// One dot per item of the carousel, the shown one filled; at the bottom centre.
    /// </summary>
    public class IndicatorsControl : Label
    {
        private readonly CarouselWatcher _watcher;

        public IndicatorsControl()
        {
            AbsoluteLayout.SetLayoutBounds(this, new Rectangle(0.5, 1, -1, -1));
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
            InputTransparent = true;
            _watcher = new CarouselWatcher(this, carousel => Text = carousel == null ? string.Empty
                : string.Join(" ", Enumerable.Range(0, carousel.ItemsCount).Select(i => i == carousel.SelectedIndex ? "●" : "○")));
        }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            _watcher.ParentSet();
        }
    }

    /// <summary>
    /// A button that pages the carousel it sits in by Step; hidden where there is no page that way.
    /// </summary>
    public abstract class ArrowControl : Button
    {
        private readonly CarouselWatcher _watcher;

        protected ArrowControl()
        {
            AbsoluteLayout.SetLayoutFlags(this, AbsoluteLayoutFlags.PositionProportional);
            BackgroundColor = Color.Transparent;
            _watcher = new CarouselWatcher(this, carousel => IsVisible = carousel?.CanGoTo(carousel.SelectedIndex + Step) == true);
            Clicked += (sender, e) => _watcher.Carousel?.GoTo(_watcher.Carousel.SelectedIndex + Step);
        }

        protected abstract int Step { get; }

        protected override void OnParentSet()
        {
            base.OnParentSet();
            _watcher.ParentSet();
        }
    }

    public class LeftArrowControl : ArrowControl
    {
        protected override int Step => -1;
    }

    public class RightArrowControl : ArrowControl
    {
        protected override int Step => 1;
    }
}
