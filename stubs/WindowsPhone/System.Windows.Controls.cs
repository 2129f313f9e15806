// Stand-in for the phone's System.Windows.Controls: the controls that the views use.
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;

namespace System.Windows.Controls
{
    public class StackPanel : FrameworkElement
    {
        public List<FrameworkElement> Children { get; } = new List<FrameworkElement>();
    }

    public class ContentControl : FrameworkElement
    {
        public object Content { get; set; }
    }

    public class Button : ContentControl
    {
        public event EventHandler<RoutedEventArgs> Click;

        public override void OnTap()
        {
            base.OnTap();
            Click?.Invoke(this, new RoutedEventArgs());
        }
    }

    public class HyperlinkButton : Button { }

    /// <summary>
    /// Only two values here; the phone's ScrollBarVisibility also has Auto and Hidden.
    /// </summary>
    public enum ScrollBarVisibility { Disabled, Visible }

    public class ScrollViewer : ContentControl
    {
        public ScrollBarVisibility VerticalScrollBarVisibility { get; set; }
    }

    public class TextBlock : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; } = "";
    }

    public class Image : FrameworkElement { }

    public class ListBox : FrameworkElement
    {
        IEnumerable itemsSource;

        public DataTemplate ItemTemplate { get; set; }

        // One row of ItemTemplate for each item, rebuilt when the items change.
        public List<FrameworkElement> Rows { get; } = new List<FrameworkElement>();

        public IEnumerable ItemsSource
        {
            get => itemsSource;
            set
            {
                itemsSource = value;
                if (value is INotifyCollectionChanged collection)
                    collection.CollectionChanged += (sender, e) => { if (sender == itemsSource) MakeRows(); };
                MakeRows();
            }
        }

        void MakeRows()
        {
            Rows.Clear();
            // Setting ItemsSource to null throws here, unlike the phone's ListBox, which then
            // shows no items.
            foreach (var item in itemsSource)
                Rows.Add(ItemTemplate.LoadContent(item));
        }
    }
}
