// Stand-in for the phone: starts Weight Monitor as the phone does, then takes one user action a line
// (type NAME [TEXT], tap NAME [ROW], turn ORIENTATION) and prints the page on show after each.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using WeightMonitor;

public static class Phone
{
    public static int Main() => Run(Console.In);

    public static int Run(TextReader input)
    {
        // The culture is fixed to en-US here, whereas the phone uses the user's regional settings.
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
        var app = new App();
        PhoneApplicationService.Current.RaiseLaunching();
        var frame = app.RootFrame;
        frame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        for (var line = ""; line != null; line = input.ReadLine())
        {
            var words = line.Split(' ', 3).Concat(new[] { "", "" }).ToArray();
            var page = (FrameworkElement)frame.Content;
            Action action = words[0] switch
            {
                "" => () => { },
                "type" when page.FindName(words[1]) is TextBox box => () => box.Text = words[2],
                "tap" when words[2] == "" && page.FindName(words[1]) is FrameworkElement element => element.OnTap,
                "tap" when int.TryParse(words[2], out var row) && Tree(page).OfType<ListBox>().SelectMany(l => l.Rows)
                    .ElementAtOrDefault(row - 1)?.FindName(words[1]) is FrameworkElement element => element.OnTap,
                "turn" when Enum.TryParse(words[1], out PageOrientation orientation) && Enum.IsDefined(orientation) => () => frame.Orientation = orientation,
                _ => null
            };
            if (action == null)
            {
                Console.WriteLine($"The phone cannot do \"{line}\" on this page.");
                continue;
            }
            try
            {
                action();
            }
            catch (Exception e)
            {
                if (!app.RaiseUnhandledException())
                {
                    Console.WriteLine($"The app closes on an unhandled {e.GetType().Name}: {e.Message}");
                    return 1;
                }
            }
            // The phone shows RootVisual: the frame, and in it the page.
            var shown = ((ContentControl)app.RootVisual).Content;
            Console.WriteLine($"== {shown.GetType().Name} ==");
            foreach (var text in Tree(shown).Select(Show).Where(t => t != null))
                Console.WriteLine(text);
        }
        // Closing comes at the end of the input here, whereas the phone raises it when the user
        // presses Back on the first page; this stub has no Back key action.
        PhoneApplicationService.Current.RaiseClosing();
        return 0;
    }

    static IEnumerable<FrameworkElement> Tree(object element) => element is FrameworkElement e
        ? new[] { e }.Concat(e is StackPanel panel ? panel.Children.SelectMany(Tree) : e is ContentControl control ? Tree(control.Content) : [])
        : [];

    static string Show(FrameworkElement element) => element switch
    {
        TextBlock block => block.Text,
        TextBox box => $"[{box.Name}: {box.Text}]",
        Button button => $"<{button.Name}: {button.Content}>",
        Image image => $"<{image.Name}>",
        ScrollViewer viewer => $"{viewer.Name} vertical scroll bar: {viewer.VerticalScrollBarVisibility}",
        ListBox list => $"{list.Name}:" + (list.Rows.Count == 0 ? " no rows" : string.Concat(list.Rows.Select((row, i) =>
            $"\n  {i + 1}. " + string.Join("  ", Tree(row).Select(Show).Where(t => t != null))))),
        _ => null
    };
}
