// Stand-in for the phone's Microsoft.Phone.Tasks: prints what the phone would open.
using System;

namespace Microsoft.Phone.Tasks
{
    public class EmailComposeTask
    {
        public string To { get; set; }

        public void Show() => Console.WriteLine("Email compose to: " + To);
    }

    public class WebBrowserTask
    {
        public Uri Uri { get; set; }

        public void Show() => Console.WriteLine("Web browser opens: " + Uri);
    }
}
