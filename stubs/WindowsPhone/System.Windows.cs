// Stand-in for the phone's System.Windows: the application, message box and element base classes.
using System.Collections;
using System.Collections.Generic;
using System.Windows.Input;
using System.Xml.Linq;

namespace System.Windows
{
    public class Application
    {
        public static Application Current { get; private set; }

        public Application() { Current = this; }

        public FrameworkElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; } = new List<object>();

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        // The phone's part: returns whether a handler marked the exception handled.
        public bool RaiseUnhandledException()
        {
            var args = new ApplicationUnhandledExceptionEventArgs();
            UnhandledException?.Invoke(this, args);
            return args.Handled;
        }

        // The view is the resource of the component's assembly named by the URI's file name.
        public static void LoadComponent(object component, Uri resourceLocator)
        {
            var view = component.GetType().Assembly.GetManifestResourceStream(IO.Path.GetFileName(resourceLocator.OriginalString));
            XamlLoader.Load(XElement.Load(view), component, component, null, null);
        }
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public class RoutedEventArgs : EventArgs { }

    public static class MessageBox
    {
        public static void Show(string messageBoxText) => Console.WriteLine("MessageBox: " + messageBoxText);
    }

    public class FrameworkElement
    {
        internal readonly Dictionary<string, object> names = new Dictionary<string, object>();

        public string Name { get; set; }

        public object DataContext { get; set; }

        public object FindName(string name) => names.TryGetValue(name, out var element) ? element : null;

        public event EventHandler<GestureEventArgs> Tap;

        // The phone's touch.
        public virtual void OnTap() => Tap?.Invoke(this, new GestureEventArgs());
    }

    // A row's XAML, loaded once for each item of a list.
    public class DataTemplate
    {
        internal XElement content;
        internal object component;

        internal FrameworkElement LoadContent(object item) => (FrameworkElement)XamlLoader.Load(content, null, component, item, null);
    }
}
