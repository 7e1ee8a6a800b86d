// Stand-in for the Xamarin.Forms Android renderers: shows the current page as text, numbering what takes input,
// and hands taps and typing to the elements as the renderers do. It also plays the Shell renderer's part:
// it creates the current ShellContent's page, shows the flyout and the tabs, and sends the back button.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Zalravel.MemoCard.Controls.WebView;
using Zalravel.MemoCard.Helpers.FontAwesome;

namespace MemoCardHost
{
    internal sealed class Renderer
    {
        private const int PageSize = 10;
        private static readonly BindablePropertyKey IsFocusedKey = (BindablePropertyKey)typeof(VisualElement)
            .GetField("IsFocusedPropertyKey", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);

        private readonly List<object> _targets = new List<object>();
        private readonly ConditionalWeakTable<object, object> _appeared = new ConditionalWeakTable<object, object>();
        /// <summary>
        /// How many rows past the first PageSize each list shows. Scroll raises it by PageSize and
        /// nothing lowers it, whereas a real list can scroll back as well as forward.
        /// </summary>
        private readonly ConditionalWeakTable<VisualElement, StrongBox<int>> _shown = new ConditionalWeakTable<VisualElement, StrongBox<int>>();
        private readonly ConditionalWeakTable<ListView, Dictionary<object, Cell>> _rows = new ConditionalWeakTable<ListView, Dictionary<object, Cell>>();
        private bool _raised;

        private Shell Shell => Application.Current?.MainPage as Shell;

        #region Shell

        /// <summary>
        /// Creates the page of the shown ShellContent, as the Shell renderer does when a section is shown.
        /// </summary>
        public bool CreateCurrentPage()
        {
            if (Shell?.CurrentItem?.CurrentItem?.CurrentItem is IShellContentController content && content.Page == null)
            {
                content.GetOrCreateContent();
                return true;
            }
            return false;
        }

        /// <summary>
        /// The page on the screen: the top modal page, else the shell's presented page, else the main page.
        /// </summary>
        private Page CurrentPage
        {
            get
            {
                var main = Application.Current?.MainPage;
                var page = main?.Navigation.ModalStack.LastOrDefault() ?? (main is Shell shell ? shell.CurrentPage : main);
                while (page is IPageContainer<Page> container && container.CurrentPage != null && !(page is TabbedPage))
                    page = container.CurrentPage;
                return page;
            }
        }

        /// <summary>
        /// The flyout items that are visible, as the flyout lists them.
        /// </summary>
        private List<Element> FlyoutItems() =>
            Shell == null ? new List<Element>() : ((IShellController)Shell).GenerateFlyoutGrouping().SelectMany(group => group).ToList();

        public void Menu()
        {
            var items = FlyoutItems();
            for (var i = 0; i < items.Count; i++)
            {
                var title = items[i] is BaseShellItem item ? item.Title : ((MenuItem)items[i]).Text;
                var current = items[i] == Shell.CurrentItem || items[i] == Shell.CurrentItem?.CurrentItem
                    || items[i] == Shell.CurrentItem?.CurrentItem?.CurrentItem ? " *" : "";
                Console.WriteLine($"[{i + 1}] {title}{current}");
            }
        }

        public void Go(string number)
        {
            var items = FlyoutItems();
            if (!int.TryParse(number, out var n) || n < 1 || n > items.Count)
                throw new ArgumentException($"no menu item numbered {number}");
            ((IShellController)Shell).OnFlyoutItemSelected(items[n - 1]);
        }

        /// <summary>
        /// The result of SendBackButtonPressed is dropped, so when no page handles the back button
        /// nothing happens. The Android activity would then go on to its default back behaviour.
        /// </summary>
        public void Back() => (Application.Current.MainPage).SendBackButtonPressed();

        #endregion

        #region Screen

        /// <summary>
        /// Prints the current page; first lets the items that come into view raise ItemAppearing, as scrolling does.
        /// </summary>
        public void Show(Action waitUntilIdle)
        {
            // A real list raises ItemAppearing as rows are drawn. Here each render may raise it
            // for newly shown rows, so up to five passes let handlers that add items settle before
            // the last render is printed.
            for (var pass = 0; pass < 5; pass++)
            {
                _raised = false;
                Render();
                if (!_raised)
                    break;
                waitUntilIdle();
            }
            foreach (var line in Render())
                Console.WriteLine(Regex.Replace(Regex.Replace(line, @"\s*\n\s*", " "), @"[\uE000-\uF8FF]", m => $"\\u{(int)m.Value[0]:x4}"));
        }

        private List<string> Render()
        {
            _targets.Clear();
            var lines = new List<string>();
            var page = CurrentPage;
            if (page == null)
                return lines;
            var title = page.Title;
            if (string.IsNullOrEmpty(title) && Shell?.CurrentItem?.CurrentItem is ShellSection section && section.Stack.Count <= 1)
                title = section.CurrentItem?.Title ?? section.Title;
            lines.Add($"== {title} ==");
            foreach (var item in page.ToolbarItems)
                lines.Add($"[{Number(item)}] toolbar: {item.Text ?? Icon(item, MenuItem.CommandProperty, item.IconImageSource)}");
            if (page == Shell?.CurrentPage)
            {
                var shellItem = Shell.CurrentItem;
                AddTabs(lines, shellItem.Items.Where(s => s.IsVisible), shellItem.CurrentItem);
                AddTabs(lines, shellItem.CurrentItem.Items.Where(c => c.IsVisible), shellItem.CurrentItem.CurrentItem);
            }
            if (page is TabbedPage tabbed)
            {
                AddTabs(lines, tabbed.Children, tabbed.CurrentPage);
                page = tabbed.CurrentPage;
            }
            Walk(page, lines);
            return lines;
        }

        private void AddTabs(List<string> lines, IEnumerable<Element> tabs, Element current)
        {
            var list = tabs.ToList();
            if (list.Count > 1)
                foreach (var tab in list)
                    lines.Add($"[{Number(tab)}] tab: {(tab as BaseShellItem)?.Title ?? (tab as Page)?.Title}{(tab == current ? " *" : "")}");
        }

        private int Number(object target)
        {
            _targets.Add(target);
            return _targets.Count;
        }

        private void Walk(Element element, List<string> lines)
        {
            // A transparent view, or one turned edge-on, isn't seen on the screen either.
            if (element is VisualElement visual && (!visual.IsVisible || visual.Opacity <= 0 || Math.Abs(visual.RotationY % 180) == 90))
                return;
            if (element is View view && !view.InputTransparent && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any()
                && !(element is Button) && !(element is RadioButton))
            {
                var number = Number(view);
                var inner = new List<string>();
                WalkOwn(element, inner);
                lines.Add($"[{number}] " + (inner.Count > 0 ? string.Join(" | ", inner) : "(tap)"));
                return;
            }
            WalkOwn(element, lines);
        }

        private void WalkOwn(Element element, List<string> lines)
        {
            var input = !(element is VisualElement v) || (v.IsEnabled && !v.InputTransparent);
            string Numbered(object target) => input ? $"[{Number(target)}] " : "";
            switch (element)
            {
                case Label label:
                    var text = label.FormattedText != null ? string.Concat(label.FormattedText.Spans.Select(s => s.Text))
                        : label.TextType == TextType.Html ? Html(label.Text) : label.Text;
                    if (!string.IsNullOrWhiteSpace(text))
                        lines.Add(text.Trim());
                    return;
                case Button button:
                    lines.Add($"{Numbered(button)}({(string.IsNullOrEmpty(button.Text) ? Icon(button, Button.CommandProperty, button.ImageSource) : button.Text)})");
                    return;
                case Entry entry:
                    lines.Add($"{Numbered(entry)}{entry.Placeholder}: {(entry.IsPassword && !string.IsNullOrEmpty(entry.Text) ? "****" : entry.Text)}");
                    return;
                case Editor editor:
                    lines.Add($"{Numbered(editor)}{editor.Placeholder}: {editor.Text}");
                    return;
                case SearchBar searchBar:
                    lines.Add($"{Numbered(searchBar)}{searchBar.Placeholder}: {searchBar.Text}");
                    return;
                case Switch toggle:
                    lines.Add($"{Numbered(toggle)}[{(toggle.IsToggled ? "x" : " ")}]");
                    return;
                case CheckBox checkBox:
                    lines.Add($"{Numbered(checkBox)}[{(checkBox.IsChecked ? "x" : " ")}]");
                    return;
                case RadioButton radio:
                    var content = new List<string>();
                    if (radio.Content is View contentView)
                        Walk(contentView, content);
                    lines.Add($"{Numbered(radio)}[{(radio.IsChecked ? "x" : " ")}] {(radio.Content is View ? string.Join(" | ", content) : radio.Content)}");
                    return;
                case Picker picker:
                    var selected = picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? picker.Items[picker.SelectedIndex] : picker.Title ?? "-";
                    lines.Add($"{Numbered(picker)}{selected} of {string.Join(" | ", picker.Items)}");
                    return;
                case HybridWebView hybrid:
                    lines.Add($"[{Number(hybrid)}] web view: {hybrid.Uri}");
                    return;
                case WebView web:
                    var shown = web.Source switch
                    {
                        HtmlWebViewSource html => Html(html.Html),
                        UrlWebViewSource url => "web view: " + url.Url,
                        _ => ""
                    };
                    if (shown.Length > 0)
                        lines.Add(shown);
                    return;
                case Microcharts.Forms.ChartView chart when chart.Chart != null:
                    lines.Add("chart: " + string.Join(" | ", chart.Chart.Entries.Select(e => $"{e.Label} {e.Value}".Trim())));
                    return;
                case ListView list:
                    WalkList(list, lines);
                    return;
                case TableView table:
                    foreach (var tableSection in table.Root)
                    {
                        if (!string.IsNullOrEmpty(tableSection.Title))
                            lines.Add(tableSection.Title);
                        // Only ViewCell rows appear, so a SwitchCell, EntryCell or TextCell in a
                        // table is left out, though the Android table renderer shows them.
                        foreach (var cell in tableSection.OfType<ViewCell>())
                            Walk(cell.View, lines);
                    }
                    return;
            }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, lines);
        }

        /// <summary>
        /// A list view: its header, then the shown items built from its template (PageSize more with each scroll).
        /// </summary>
        private void WalkList(ListView list, List<string> lines)
        {
            if (list.Header is View header)
                Walk(header, lines);
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            var shown = Math.Min(cells.Count, _shown.GetOrCreateValue(list).Value + PageSize);
            lines.Add($"[{Number(list)}] list: {shown} of {cells.Count}{(list.IsRefreshing ? " (refreshing)" : "")}");
            for (var i = 0; i < shown; i++)
            {
                // A shown row keeps its cell, as on the screen; a recycling list would build a new one on each access.
                var rows = _rows.GetOrCreateValue(list);
                var item = cells.ListProxy[i];
                if (item == null || !rows.TryGetValue(item, out var cell))
                {
                    cell = cells[i];
                    if (item != null)
                        rows[item] = cell;
                }
                lines.Add(CellLine(cell, list, i));
                if (!_appeared.TryGetValue(cell, out _))
                {
                    _appeared.Add(cell, null);
                    _raised = true;
                    list.SendCellAppearing(cell);
                }
            }
            if (list.Footer is View footer)
                Walk(footer, lines);
        }

        private string CellLine(Cell cell, ListView list, int index)
        {
            var number = Number((list, index, cell));
            var inner = new List<string>();
            // Only a ViewCell's view is shown. A TextCell, ImageCell or other built-in cell gives
            // an empty row here, where the Android renderers show its text.
            if (cell is ViewCell viewCell && viewCell.View != null)
                Walk(viewCell.View, inner);
            return $"[{number}] " + string.Join(" | ", inner.Where(s => !string.IsNullOrEmpty(s)));
        }

        /// <summary>
        /// The text that HTML shows.
        /// </summary>
        private static string Html(string html) => WebUtility.HtmlDecode(Regex.Replace(Regex.Replace(html ?? "", "<[^>]*>", " "), @"\s+", " ")).Trim();

        /// <summary>
        /// An icon button shows its command's binding path, else its glyph's name (or the glyph).
        /// </summary>
        private static string Icon(BindableObject bindable, BindableProperty command, ImageSource image)
        {
            var context = typeof(BindableObject).GetMethod("GetContext", BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(bindable, new object[] { command });
            if (context?.GetType().GetField("Binding")?.GetValue(context) is Binding binding)
                return binding.Path;
            var glyph = (image as FontImageSource)?.Glyph;
            return typeof(FontAwesomeIcons).GetFields().FirstOrDefault(f => Equals(f.GetValue(null), glyph))?.Name ?? glyph ?? "icon";
        }

        #endregion

        #region Commands

        private T Target<T>(string number) where T : class
        {
            if (!int.TryParse(number, out var n) || n < 1 || n > _targets.Count || !(_targets[n - 1] is T target))
                throw new ArgumentException($"no {typeof(T).Name.ToLowerInvariant()} numbered {number}");
            return target;
        }

        public void Tap(string number)
        {
            var target = Target<object>(number);
            switch (target)
            {
                case IButtonController button:
                    button.SendPressed();
                    button.SendReleased();
                    button.SendClicked();
                    break;
                case Switch toggle:
                    toggle.IsToggled = !toggle.IsToggled;
                    break;
                case CheckBox checkBox:
                    checkBox.IsChecked = !checkBox.IsChecked;
                    break;
                case RadioButton radio:
                    radio.IsChecked = true;
                    break;
                case ToolbarItem toolbarItem:
                    ((IMenuItemController)toolbarItem).Activate();
                    break;
                case ShellSection section:
                    ((ShellItem)section.Parent).CurrentItem = section;
                    break;
                case ShellContent content:
                    ((ShellSection)content.Parent).CurrentItem = content;
                    break;
                case Page page when page.Parent is TabbedPage tabbed:
                    var shownTab = tabbed.CurrentPage;
                    tabbed.CurrentPage = page;
                    // The tabbed page renderer sends Disappearing and Appearing when the user switches tabs.
                    if (shownTab != page)
                    {
                        shownTab?.SendDisappearing();
                        page.SendAppearing();
                    }
                    break;
                case ValueTuple<ListView, int, Cell> row:
                    row.Item1.NotifyRowTapped(row.Item2, row.Item3);
                    break;
                case View view when view.GestureRecognizers.OfType<TapGestureRecognizer>().Any():
                    foreach (var gesture in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                        gesture.SendTapped(view);
                    break;
                default:
                    throw new ArgumentException($"{number} can't be tapped");
            }
        }

        public void Type(string number, string text)
        {
            var input = Target<InputView>(number);
            // The text is set in one step, so TextChanged fires once with the whole text, whereas
            // typing on the phone changes it a key at a time.
            WhileFocused(input, () => input.Text = text);
        }

        public void Enter(string number)
        {
            switch (Target<InputView>(number))
            {
                case Entry entry:
                    ((IEntryController)entry).SendCompleted();
                    break;
                case SearchBar searchBar:
                    ((ISearchBarController)searchBar).OnSearchButtonPressed();
                    break;
                default:
                    throw new ArgumentException($"{number} has no return key");
            }
        }

        public void Pick(string number, string choice)
        {
            var picker = Target<Picker>(number);
            var index = picker.Items.IndexOf(choice);
            if (index < 0)
                throw new ArgumentException($"no choice \"{choice}\"");
            WhileFocused(picker, () => picker.SelectedIndex = index);
        }

        public void Refresh(string number)
        {
            var list = Target<ListView>(number);
            if (!list.IsPullToRefreshEnabled || !list.RefreshAllowed)
                throw new ArgumentException($"list {number} can't be refreshed");
            ((IListViewController)list).SendRefreshing();
        }

        public void Scroll(string number) => _shown.GetOrCreateValue(Target<ListView>(number)).Value += PageSize;

        public void Post(string number, string first, string second) => Target<HybridWebView>(number).InvokeAction(first, second);

        /// <summary>
        /// Focuses the element, does the change and takes the focus away, so Focused and Unfocused run as on the phone.
        /// </summary>
        private static void WhileFocused(VisualElement element, Action change)
        {
            ((IElementController)element).SetValueFromRenderer(IsFocusedKey, true);
            change();
            ((IElementController)element).SetValueFromRenderer(IsFocusedKey, false);
        }

        #endregion
    }
}
