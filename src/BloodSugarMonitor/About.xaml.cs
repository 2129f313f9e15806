/*
 * Backs an about page whose link buttons hand off to the phone's email composer or web browser,
 * and whose back button returns to the previous page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;

namespace BloodSugarMonitor
{
    public partial class About : PhoneApplicationPage
    {
        public About()
        {
            InitializeComponent();
        }

        private void linkButtonEmail_Click(object sender, RoutedEventArgs e)
        {
            // Display email task.
            EmailComposeTask emailComposeTask = new EmailComposeTask();
            // The recipient uses display-name form: a quoted name, then the address in angle
            // brackets.
            emailComposeTask.To = "\"App Support\" <support@weightapp.example>";
            emailComposeTask.Show();
        }

        private void linkButtonWebsite_Click(object sender, RoutedEventArgs e)
        {
            // Display website task.
            WebBrowserTask webBrowserTask = new WebBrowserTask();
            webBrowserTask.Uri = new Uri("http://www.weightapp.example");
            webBrowserTask.Show();
        }

        private void btnGoBack_Click(object sender, RoutedEventArgs e)
        {
            // GoBack throws when the back stack is empty, so without this check the button would
            // fail when nothing precedes this page.
            if (NavigationService.CanGoBack)
            {
                NavigationService.GoBack();
            }

        }
    }
}
