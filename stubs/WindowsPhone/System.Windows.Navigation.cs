// Stand-in for the phone's System.Windows.Navigation: a page's way to its frame, and the frame's event arguments.
using Microsoft.Phone.Controls;

namespace System.Windows.Navigation
{
    public class NavigationService
    {
        readonly PhoneApplicationFrame frame;

        internal NavigationService(PhoneApplicationFrame frame) { this.frame = frame; }

        public bool CanGoBack => frame.CanGoBack;

        public void GoBack() => frame.GoBack();

        public void Navigate(Uri source) => frame.Navigate(source);
    }

    public class NavigationEventArgs : EventArgs { }

    public class NavigationFailedEventArgs : EventArgs { }
}
