// Stand-in for the phone's System.Windows.Input: the arguments of a tap.
namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs { }
}
