// Stand-in for the phone's Microsoft.Phone.Controls: pages, the frame that shows them, and turning the phone.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    /// <summary>
    /// This stub has only these three values, unlike the phone's PageOrientation, which also has
    /// None, Portrait, PortraitDown and Landscape.
    /// </summary>
    public enum PageOrientation { PortraitUp, LandscapeLeft, LandscapeRight }

    public class OrientationChangedEventArgs : EventArgs { }

    public class PhoneApplicationPage : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }

        public PageOrientation Orientation { get; internal set; }

        public event EventHandler<OrientationChangedEventArgs> OrientationChanged;

        internal void Turn(PageOrientation orientation)
        {
            Orientation = orientation;
            OrientationChanged?.Invoke(this, new OrientationChangedEventArgs());
        }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e) { }
    }

    public class PhoneApplicationFrame : ContentControl
    {
        readonly Stack<PhoneApplicationPage> backStack = new Stack<PhoneApplicationPage>();
        PageOrientation orientation;

        public event EventHandler<NavigationEventArgs> Navigated;

        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public bool CanGoBack => backStack.Count > 0;

        // The phone's part: turning it turns the page on show.
        public PageOrientation Orientation
        {
            get => orientation;
            set
            {
                orientation = value;
                (Content as PhoneApplicationPage)?.Turn(value);
            }
        }

        // Opens the page whose view is the application's resource of that name.
        public void Navigate(Uri source)
        {
            // Navigation here runs at once and returns nothing, unlike the phone's frame, whose
            // Navigate returns a bool and shows the page later.
            var assembly = Application.Current.GetType().Assembly;
            var view = assembly.GetManifestResourceStream(source.OriginalString.TrimStart('/'));
            if (view == null)
            {
                NavigationFailed?.Invoke(this, new NavigationFailedEventArgs());
                return;
            }
            var type = assembly.GetType(XElement.Load(view).Attribute(XamlLoader.x + "Class").Value);
            var page = (PhoneApplicationPage)Activator.CreateInstance(type);
            if (Content is PhoneApplicationPage current)
                backStack.Push(current);
            Show(page);
        }

        public void GoBack() => Show(backStack.Pop());

        void Show(PhoneApplicationPage page)
        {
            page.NavigationService = new NavigationService(this);
            page.Orientation = orientation;
            Content = page;
            var e = new NavigationEventArgs();
            Navigated?.Invoke(this, e);
            page.OnNavigatedTo(e);
        }
    }
}
