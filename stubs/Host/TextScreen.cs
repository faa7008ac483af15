// Stands in for the Android renderers: shows the page on top as numbered lines of text and does what
// a finger does (tap, type, pick, toggle, swipe to an item, pull a list to refresh, choose a tab, press
// back, answer a dialog); a list's rows come into view as they are first shown.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Stubs.Host
{
    public sealed class TextScreen
    {
        /// <summary>One item of a list, collection or carousel, as shown.</summary>
        sealed class Item
        {
            public Element Owner;
            public int Index;
            public object Data;
        }

        readonly List<object> _elements = new List<object>();
        readonly ConditionalWeakTable<Element, Dictionary<object, View>> _itemViews = new ConditionalWeakTable<Element, Dictionary<object, View>>();
        readonly ConditionalWeakTable<ListView, HashSet<object>> _appeared = new ConditionalWeakTable<ListView, HashSet<object>>();
        StringBuilder _text;

        public Dialogs Dialogs { get; } = new Dialogs();

        /// <summary>What each number of the last Show stands for (number N is at N-1).</summary>
        public IReadOnlyList<object> Elements => _elements;

        /// <summary>The list rows the last Show showed for the first time, each coming into view (the list renderer's ItemAppearing).</summary>
        public List<Action> Appearing { get; } = new List<Action>();

        /// <summary>The pages shown, outermost first: modal (or main) page, then the navigation, tab and page inside.</summary>
        public static List<Page> ShownPages(Application app)
        {
            var pages = new List<Page>();
            var page = app?.MainPage;
            if (page == null)
                return pages;
            var modals = page.Navigation.ModalStack;
            if (modals.Count > 0)
                page = modals[modals.Count - 1];
            while (page != null)
            {
                pages.Add(page);
                if (page is NavigationPage nav) page = nav.CurrentPage;
                else if (page is MultiPage<Page> multi) page = multi.CurrentPage;
                else if (page is FlyoutPage flyout) page = flyout.Detail;
                else page = null;
            }
            return pages;
        }

        public static Page TopPage(Application app) => ShownPages(app).LastOrDefault();

        /// <summary>Every page a renderer would hold: main and modal pages and their stacks and tabs.</summary>
        public static IEnumerable<Page> AllPages(Application app)
        {
            var roots = new List<Page>();
            if (app?.MainPage != null)
            {
                roots.Add(app.MainPage);
                roots.AddRange(app.MainPage.Navigation.ModalStack);
            }
            var seen = new HashSet<Page>();
            var todo = new Stack<Page>(roots);
            while (todo.Count > 0)
            {
                var page = todo.Pop();
                if (page == null || !seen.Add(page))
                    continue;
                yield return page;
                if (page is NavigationPage nav) foreach (var p in ((IElementController)nav).LogicalChildren.OfType<Page>()) todo.Push(p);
                if (page is MultiPage<Page> multi) foreach (var p in multi.Children) todo.Push(p);
                if (page is FlyoutPage flyout) { todo.Push(flyout.Flyout); todo.Push(flyout.Detail); }
            }
        }

        /// <summary>The screen as text, numbering what can be pointed at.</summary>
        public string Show(Application app)
        {
            _elements.Clear();
            Appearing.Clear();
            _text = new StringBuilder();
            foreach (var dialog in Dialogs.Pending)
                _text.AppendLine("dialog: " + dialog.Text);
            var pages = ShownPages(app);
            var shown = pages.Where(p => !(p is NavigationPage)).ToList();
            if (shown.Count == 0)
            {
                _text.AppendLine("== (no page) ==");
                return _text.ToString();
            }
            _text.AppendLine("== " + string.Join(" › ", shown.Select(p => (string.IsNullOrEmpty(p.Title) ? "" : p.Title + " ") + "[" + p.GetType().Name + "]")) + " ==");
            foreach (var page in shown.OfType<MultiPage<Page>>())
                _text.AppendLine("tabs: " + string.Join(" | ", page.Children.Select((c, i) => (c == page.CurrentPage ? "*" : "") + i + " " + c.Title)));
            foreach (var page in pages)
                foreach (var tool in page.ToolbarItems)
                    Add(tool, "toolbar " + Quote(tool.Text) + (tool.IconImageSource != null ? " " + Source(tool.IconImageSource) : ""), 0);
            var top = shown[shown.Count - 1];
            Walk(top, 0);
            return _text.ToString();
        }

        void Add(object element, string line, int depth)
        {
            _elements.Add(element);
            _text.Append(' ', depth * 2).Append(_elements.Count).Append(' ').AppendLine(line);
        }

        void Walk(Element element, int depth)
        {
            if (element is VisualElement visual && !visual.IsVisible)
                return;
            var line = Describe(element);
            var view = element as View;
            bool tappable = view != null && (view.GestureRecognizers.OfType<TapGestureRecognizer>().Any() || view is FenviVex.Control.LongPressMaskingView);
            if (tappable)
                line = line == null ? "tap-area" : line + " (tap)";
            if (line != null && IsDisabled(element))
                line += " [disabled]";
            if (line != null)
                Add(element, line, depth);
            int inner = line != null ? depth + 1 : depth;

            if (element is ListView list) { WalkList(list, inner); return; }
            if (element is ItemsView items) { WalkItems(element, items.ItemsSource, items.ItemTemplate, inner, items.EmptyView); return; }
            if (ItemsControl(element, out var source, out var template)) { WalkItems(element, source, template, inner, null); return; }
            foreach (var child in ((IElementController)element).LogicalChildren.ToList())
                Walk(child, inner);
        }

        static bool IsDisabled(Element element) => element is VisualElement v && !v.IsEnabled;

        static string Describe(Element element)
        {
            switch (element)
            {
                case Label label: return "label " + Quote(label.FormattedText?.ToString() ?? label.Text);
                case Entry entry: return Input("entry", entry.Text, entry.Placeholder, entry.IsPassword);
                case Editor editor: return Input("editor", editor.Text, editor.Placeholder, false);
                case SearchBar search: return Input("search", search.Text, search.Placeholder, false);
                case Button button: return "button " + Quote(button.Text) + (button.ImageSource != null ? " " + Source(button.ImageSource) : "");
                case ImageButton imageButton: return "imagebutton " + Source(imageButton.Source);
                case Switch toggle: return "switch " + (toggle.IsToggled ? "on" : "off");
                case CheckBox check: return "checkbox " + (check.IsChecked ? "on" : "off");
                case Picker picker: return "picker " + (picker.SelectedIndex >= 0 && picker.SelectedIndex < picker.Items.Count ? Quote(picker.Items[picker.SelectedIndex]) : "(" + picker.Title + ")") + " [" + string.Join(" | ", picker.Items.Select((s, i) => i + " " + s)) + "]";
                case DatePicker date: return "date " + date.Date.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture);
                case TimePicker time: return "time " + time.Time.ToString(@"hh\:mm", CultureInfo.InvariantCulture);
                case Image image: return "image " + Source(image.Source);
                case WebView web: return "web " + (web.Source is UrlWebViewSource url ? url.Url : web.Source is HtmlWebViewSource html ? "(html " + html.Html?.Length + " chars)" : "");
                case ListView list: return "list (" + Count(list.ItemsSource) + " items)";
                case Xamarin.Forms.CarouselView carousel: return "carousel (" + Count(carousel.ItemsSource) + " items, at " + carousel.Position + ")";
                case ItemsView items: return "collection (" + Count(items.ItemsSource) + " items)";
            }
            var type = element.GetType();
            if (ItemsControl(element, out var source, out _))
                return "carousel (" + Count(source) + " items" + (type.GetProperty("Position") != null ? ", at " + type.GetProperty("Position").GetValue(element) : "") + ")";
            var checkedProperty = type.GetProperty("Checked");
            if (checkedProperty != null && checkedProperty.PropertyType == typeof(bool))
                return "checkbox " + ((bool)checkedProperty.GetValue(element) ? "on" : "off");
            return null;
        }

        /// <summary>A control of a plug-in that shows ItemsSource through ItemTemplate (e.g. CarouselViewControl).</summary>
        static bool ItemsControl(Element element, out IEnumerable source, out DataTemplate template)
        {
            source = null;
            template = null;
            if (element is ItemsView || element is ListView)
                return false;
            var type = element.GetType();
            var sourceProperty = type.GetProperty("ItemsSource");
            var templateProperty = type.GetProperty("ItemTemplate");
            if (sourceProperty == null || templateProperty == null || !typeof(IEnumerable).IsAssignableFrom(sourceProperty.PropertyType) || !typeof(DataTemplate).IsAssignableFrom(templateProperty.PropertyType))
                return false;
            source = sourceProperty.GetValue(element) as IEnumerable;
            template = templateProperty.GetValue(element) as DataTemplate;
            return true;
        }

        static string Input(string kind, string text, string placeholder, bool password)
        {
            if (string.IsNullOrEmpty(text))
                return kind + (password ? " [password]" : "") + " (" + placeholder + ")";
            return kind + (password ? " [password] " + Quote(new string('*', text.Length)) : " " + Quote(text));
        }

        static string Quote(string text) => "\"" + (text ?? "").Replace("\n", "\\n") + "\"";

        static string Source(ImageSource source)
        {
            switch (source)
            {
                case null: return "(none)";
                case FileImageSource file: return file.File;
                case UriImageSource uri: return uri.Uri?.ToString();
                case FontImageSource font: return "(glyph " + font.Glyph + ")";
                case StreamImageSource _: return "(stream)";
                default: return source.ToString();
            }
        }

        static int Count(IEnumerable items) => items == null ? 0 : items.Cast<object>().Count();

        void WalkList(ListView list, int depth)
        {
            if (list.Header is View header)
                Walk(header, depth);
            var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
            int index = 0;
            if (list.IsGroupingEnabled)
            {
                for (int g = 0; g < cells.Count; g++)
                {
                    var group = cells.GetGroup(g);
                    if (group.HeaderContent != null)
                        WalkCell(group.HeaderContent, null, depth);
                    for (int i = 0; i < group.Count; i++)
                        WalkCell(group[i], new Item { Owner = list, Index = index++, Data = group[i].BindingContext }, depth);
                }
            }
            else
            {
                for (int i = 0; i < cells.Count; i++)
                    WalkCell(cells[i], new Item { Owner = list, Index = index++, Data = cells[i].BindingContext }, depth);
            }
            if (list.Footer is View footer)
                Walk(footer, depth);
        }

        void WalkCell(Cell cell, Item item, int depth)
        {
            if (item != null)
                Add(item, "item " + item.Index, depth);
            else
                _text.Append(' ', depth * 2).AppendLine("group");
            // Every row this walk reaches counts as coming into view, however long the list is.
            // The Android list renderer raises ItemAppearing only for rows that scroll into the
            // visible part of the screen.
            if (item?.Owner is ListView list && _appeared.GetOrCreateValue(list).Add(item.Data))   // by item: a RecycleElement list gives new cells on each read
                Appearing.Add(() => list.SendCellAppearing(cell));
            switch (cell)
            {
                case ViewCell viewCell when viewCell.View != null: Walk(viewCell.View, depth + 1); break;
                case TextCell text: _text.Append(' ', depth * 2 + 2).AppendLine("text " + Quote(text.Text) + (string.IsNullOrEmpty(text.Detail) ? "" : " " + Quote(text.Detail))); break;
                case SwitchCell toggle: _text.Append(' ', depth * 2 + 2).AppendLine("switch " + Quote(toggle.Text) + (toggle.On ? " on" : " off")); break;
                case EntryCell entry: _text.Append(' ', depth * 2 + 2).AppendLine("entry " + Quote(entry.Label) + " " + Quote(entry.Text)); break;
            }
        }

        void WalkItems(Element owner, IEnumerable source, DataTemplate template, int depth, object emptyView)
        {
            var data = source?.Cast<object>().ToList() ?? new List<object>();
            if (data.Count == 0)
            {
                if (emptyView is View emptyContent) Walk(emptyContent, depth);
                else if (emptyView != null) _text.Append(' ', depth * 2).AppendLine("empty " + Quote(emptyView.ToString()));
                return;
            }
            // Views are built for all items at once and then kept, one per data item, for as long
            // as the owner lives. The Android CollectionView renderer builds views only for the
            // items in view and recycles them as the list scrolls.
            var views = _itemViews.GetOrCreateValue(owner);
            for (int i = 0; i < data.Count; i++)
            {
                Add(new Item { Owner = owner, Index = i, Data = data[i] }, "item " + i, depth);
                if (data[i] == null)
                    continue;
                if (!views.TryGetValue(data[i], out var view))
                {
                    var chosen = template is DataTemplateSelector selector ? selector.SelectTemplate(data[i], owner) : template;
                    view = chosen?.CreateContent() as View ?? new Label { Text = data[i].ToString() };
                    view.Parent = owner;
                    view.BindingContext = data[i];
                    views[data[i]] = view;
                }
                Walk(view, depth + 1);
            }
        }

        /// <summary>Does one command on the shown screen; returns what to tell the user, or null.</summary>
        public string Do(Application app, string verb, string rest)
        {
            var args = (rest ?? "").Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            if (verb != "answer" && Dialogs.Pending.Count > 0)
                return "a dialog is open: answer it first";
            switch (verb)
            {
                case "tap": return Tap(Element(args));
                case "type":
                    if (!(Element(args) is InputView input)) return "not a text field";
                    if (!input.IsEnabled || input.IsReadOnly) return "that field is read-only";
                    Type(input, args.Length > 1 ? args[1] : "");
                    return null;
                case "pick":
                    if (!(Element(args) is Picker picker)) return "not a picker";
                    picker.SelectedIndex = Index(args, picker.Items.Count);
                    return null;
                case "item":
                    var owner = Element(args) as Element;
                    var data = ItemsOf(owner);
                    int index = Index(args, data.Count);
                    return Choose(new Item { Owner = owner, Index = index, Data = data[index] });
                case "toggle": return Toggle(Element(args));
                case "date":
                    if (!(Element(args) is DatePicker datePicker)) return "not a date picker";
                    datePicker.Date = DateTime.ParseExact(args.Length > 1 ? args[1].Trim() : "", "yyyy-MM-dd", CultureInfo.InvariantCulture);
                    return null;
                case "tab":
                    var tabs = ShownPages(app).OfType<MultiPage<Page>>().LastOrDefault();
                    if (tabs == null) return "no tabs here";
                    tabs.CurrentPage = tabs.Children[int.Parse(args[0])];
                    return null;
                case "back": return Back(app);
                case "answer": return Dialogs.Answer(rest ?? "");
                case "js": return Js(Element(args), args.Length > 1 ? args[1] : "");
                case "refresh":
                    if (!(Element(args) is ListView pulled)) return "not a list";
                    if (!pulled.IsPullToRefreshEnabled || !pulled.RefreshAllowed) return "that list does not refresh when pulled";
                    pulled.SendRefreshing();   // the list renderer on a pull: IsRefreshing, Refreshing, RefreshCommand
                    return null;
                default: return "unknown command: " + verb;
            }
        }

        /// <summary>A finger on the field, the text typed, then the keyboard's done key (as the Android renderers pass them on).</summary>
        static void Type(InputView input, string text)
        {
            ((IVisualElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, true);
            // The whole text replaces the field's text in one step, so the field raises a single
            // TextChanged carrying the full string. On Android the renderer passes each keystroke
            // on as it is typed into the existing text, so a real field sees one change per
            // character.
            input.Text = text;
            ((IVisualElementController)input).SetValueFromRenderer(VisualElement.IsFocusedPropertyKey, false);
            switch (input)
            {
                case FenviVex.Control.EntryExt ext: ext.SendCompleted(); ext.SearchPressed?.Invoke(); break;   // its renderer sets the search key
                case Entry entry: entry.SendCompleted(); break;
                case Editor editor: editor.SendCompleted(); break;
                case SearchBar search: ((ISearchBarController)search).OnSearchButtonPressed(); break;
            }
        }

        object Element(string[] args)
        {
            if (args.Length == 0 || !int.TryParse(args[0], out var number) || number < 1 || number > _elements.Count)
                throw new ArgumentException("no element with that number (see the numbers on the screen)");
            return _elements[number - 1];
        }

        static int Index(string[] args, int count)
        {
            if (args.Length < 2 || !int.TryParse(args[1].Trim(), out var index) || index < 0 || index >= count)
                throw new ArgumentException("give an index from 0 to " + (count - 1));
            return index;
        }

        List<object> ItemsOf(Element owner)
        {
            switch (owner)
            {
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    if (!list.IsGroupingEnabled)
                        return Enumerable.Range(0, cells.Count).Select(i => cells[i].BindingContext).ToList();
                    return Enumerable.Range(0, cells.Count).SelectMany(g => { var group = cells.GetGroup(g); return Enumerable.Range(0, group.Count).Select(i => group[i].BindingContext); }).ToList();
                case ItemsView items: return items.ItemsSource?.Cast<object>().ToList() ?? new List<object>();
            }
            if (owner != null && ItemsControl(owner, out var source, out _))
                return source?.Cast<object>().ToList() ?? new List<object>();
            throw new ArgumentException("not a list, collection or carousel");
        }

        /// <summary>A finger on an item: a list row is tapped, a collection item selected, a carousel swiped to.</summary>
        string Choose(Item item)
        {
            switch (item.Owner)
            {
                case ListView list:
                    var cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                    int flat = 0;
                    for (int g = 0; g < (list.IsGroupingEnabled ? cells.Count : 1); g++)
                    {
                        var group = list.IsGroupingEnabled ? cells.GetGroup(g) : cells;
                        for (int i = 0; i < group.Count; i++, flat++)
                            if (flat == item.Index)
                            {
                                list.NotifyRowTapped(list.IsGroupingEnabled ? g : 0, i, group[i]);
                                return null;
                            }
                    }
                    return "no such row";
                case Xamarin.Forms.CarouselView carousel:
                    carousel.Position = item.Index;
                    ((IElementController)carousel).SetValueFromRenderer(Xamarin.Forms.CarouselView.CurrentItemProperty, item.Data);   // its renderer's current item follows
                    return null;
                case ItemsView items when items is SelectableItemsView selectable:
                    // In multiple mode the tapped item becomes the whole selection. On Android a
                    // tap adds the item to the current selection, or removes it if it is already
                    // selected.
                    if (selectable.SelectionMode == SelectionMode.Multiple)
                        selectable.SelectedItems = new List<object> { item.Data };
                    else
                        selectable.SelectedItem = item.Data;
                    return null;
            }
            var position = item.Owner.GetType().GetProperty("Position");
            if (position != null)
            {
                position.SetValue(item.Owner, item.Index);
                return null;
            }
            return "this list does not react to its items";
        }

        string Tap(object target)
        {
            if (target is Item item)
                return Choose(item);
            if (target is ToolbarItem tool)
            {
                if (!tool.IsEnabled) return "that is disabled";
                ((IMenuItemController)tool).Activate();
                return null;
            }
            if (target is VisualElement visual && !visual.IsEnabled)
                return "that is disabled";
            if (target is IButtonController button)
            {
                button.SendClicked();
                return null;
            }
            if (target is FenviVex.Control.LongPressMaskingView press)
            {
                press.HandTapUped(press, EventArgs.Empty);   // what its Android renderer does on a tap
                return null;
            }
            if (target is View view)
            {
                var taps = view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList();
                foreach (var tap in taps)
                    tap.SendTapped(view);
                if (taps.Count > 0)
                    return null;
                if (target is Switch || target is CheckBox)
                    return Toggle(target);
            }
            return "nothing happens when that is tapped";
        }

        static string Toggle(object target)
        {
            switch (target)
            {
                case Switch toggle: toggle.IsToggled = !toggle.IsToggled; return null;
                case CheckBox check: check.IsChecked = !check.IsChecked; return null;
            }
            if (target is View view && view.GestureRecognizers.OfType<TapGestureRecognizer>().Any())
            {
                foreach (var tap in view.GestureRecognizers.OfType<TapGestureRecognizer>().ToList())
                    tap.SendTapped(view);
                return null;
            }
            var checkedProperty = target?.GetType().GetProperty("Checked");
            if (checkedProperty == null || checkedProperty.PropertyType != typeof(bool))
                return "not a switch";
            checkedProperty.SetValue(target, !(bool)checkedProperty.GetValue(target));
            return null;
        }

        /// <summary>
        /// Text the page's script sends to the app: a JsWebview's renderer hands it to InvokeAction; the
        /// CustomWebView2 renderer's "CShap" script interface sends it as the "NewsH5" message.
        /// </summary>
        static string Js(object target, string text)
        {
            switch (target)
            {
                case FenviVex.Control.JsWebview web: web.InvokeAction(text); return null;
                case FenviVex.Control.CustomWebView2 _: MessagingCenter.Send(text, "NewsH5"); return null;
            }
            return "not a web view with a script interface";
        }

        /// <summary>
        /// The back key, as the Android platform passes it on: the top modal page (or the main page)
        /// handles it; when nothing does, Android closes the activity.
        /// </summary>
        static string Back(Application app)
        {
            var modals = app.MainPage.Navigation.ModalStack;
            var root = modals.Count > 0 ? modals[modals.Count - 1] : app.MainPage;
            if (root.SendBackButtonPressed())
                return null;
            Device.PlatformServices.QuitApplication();
            return "[back] nothing goes back from here: Android closes the app";
        }
    }

    /// <summary>Alerts, action sheets and prompts that pages show (the platform's part), answered with `answer`.</summary>
    public sealed class Dialogs
    {
        public sealed class Dialog
        {
            public string Text;
            public string[] Choices;
            public Func<string, bool> Answer;
        }

        readonly List<Dialog> _pending = new List<Dialog>();
        public IReadOnlyList<Dialog> Pending { get { lock (_pending) return _pending.ToList(); } }

        public void Subscribe()
        {
            MessagingCenter.Subscribe<Page, AlertArguments>(this, Page.AlertSignalName, (page, a) =>
            {
                var choices = new[] { a.Accept, a.Cancel }.Where(c => c != null).ToArray();
                Show(new Dialog
                {
                    Text = $"[alert] {a.Title} {a.Message} ({string.Join(" | ", choices)})".Replace("  ", " "),
                    Choices = choices,
                    Answer = text =>
                    {
                        if (a.Accept != null && text == a.Accept) { a.SetResult(true); return true; }
                        if (text == a.Cancel || choices.Length == 1) { a.SetResult(a.Accept != null && a.Cancel == null); return true; }
                        return false;
                    }
                });
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName, (page, a) =>
            {
                var choices = (a.Buttons ?? Enumerable.Empty<string>()).Concat(new[] { a.Destruction, a.Cancel }).Where(c => c != null).ToArray();
                Show(new Dialog
                {
                    Text = $"[choose] {a.Title} ({string.Join(" | ", choices)})",
                    Choices = choices,
                    Answer = text =>
                    {
                        if (!choices.Contains(text)) return false;
                        a.SetResult(text);
                        return true;
                    }
                });
            });
            MessagingCenter.Subscribe<Page, PromptArguments>(this, Page.PromptSignalName, (page, a) =>
            {
                Show(new Dialog
                {
                    Text = $"[prompt] {a.Title} {a.Message} (type the answer, or {a.Cancel})",
                    Choices = new string[0],
                    Answer = text =>
                    {
                        a.SetResult(text == a.Cancel ? null : text);
                        return true;
                    }
                });
            });
        }

        public void Unsubscribe()
        {
            MessagingCenter.Unsubscribe<Page, AlertArguments>(this, Page.AlertSignalName);
            MessagingCenter.Unsubscribe<Page, ActionSheetArguments>(this, Page.ActionSheetSignalName);
            MessagingCenter.Unsubscribe<Page, PromptArguments>(this, Page.PromptSignalName);
        }

        void Show(Dialog dialog)
        {
            lock (_pending)
                _pending.Add(dialog);
            StandIn.Log?.Invoke(dialog.Text);
        }

        /// <summary>Answers the oldest open dialog.</summary>
        public string Answer(string text)
        {
            Dialog dialog;
            lock (_pending)
                dialog = _pending.FirstOrDefault();
            if (dialog == null)
                return "no dialog is open";
            if (!dialog.Answer(text.Trim()))
                return "answer one of: " + string.Join(" | ", dialog.Choices);
            lock (_pending)
                _pending.Remove(dialog);
            return null;
        }
    }
}
