using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Collections.ObjectModel;
using BloodSugarMonitor.Model;


namespace WeightMonitor
{
    public partial class MainPage : PhoneApplicationPage
    {
        // Declare the PropertyChanged event.
        public event PropertyChangedEventHandler PropertyChanged;

        // Create the OnPropertyChanged method to raise the event
        private void NotifyPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// One context is kept for the page's lifetime. The rows it loads are the same objects
        /// later handed to DeleteOnSubmit, which only accepts entities tracked by this context.
        /// </summary>
        WeightDataContext weightDB;
        
        //This object collection is used to bind data to the main user interface.
        ObservableCollection<Weight> bloodSugarItems;
        /// <summary>
        /// Assigning the same collection instance raises no change notification; only a different
        /// instance does.
        /// </summary>
        public ObservableCollection<Weight> BloodSugarItems
        {
            get
            {
                return bloodSugarItems;
            }
            set
            {
                if (bloodSugarItems != value)
                {
                    bloodSugarItems = value;
                    NotifyPropertyChanged("BloodSugarItems");
                }
            }
        }

        // Constructor
        public MainPage()
        {
            InitializeComponent();
            weightDB = new WeightDataContext(WeightDataContext.DBConnectionString);

            // Set the data context of the page to the page itself.
            this.DataContext = this;
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // This runs on every navigation to the page, including the return from About, so the
            // list is rebuilt from the database each time.
            var MyWeight = from r in weightDB.weightTable
                           select r;

            BloodSugarItems = new ObservableCollection<Weight>(MyWeight);

            lstData.ItemsSource = BloodSugarItems;

            // The check is repeated here because a page that is entered already in landscape gets
            // no OrientationChanged event.
            if (Orientation == PageOrientation.LandscapeLeft || Orientation == PageOrientation.LandscapeRight)
            {
                ScrollViewerAdd.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            }
            else
            {
                ScrollViewerAdd.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            }


            base.OnNavigatedTo(e);
        }

        // Click event is for the Delete Data button
        private void deleteTaskButton_Click(object sender, System.Windows.Input.GestureEventArgs e)
        {
            //Gets us the data binding context.
            Weight personForDeletion = (sender as Image).DataContext as Weight;

            //Gets us the appropriate record that we want to delete.
            var recordToDelete = (from r in weightDB.weightTable
                                  where r.Id == personForDeletion.Id
                                  select r).FirstOrDefault<Weight>();

            //Removes the record from the data context.
            BloodSugarItems.Remove(recordToDelete);

            //Delete the data
            weightDB.weightTable.DeleteOnSubmit(recordToDelete);

            // Save all changes made to the database
            weightDB.SubmitChanges();

            MessageBox.Show("The value was deleted.");
        }

        // Click event is for the Add Data button
        private void btnAdd_Click(object sender, EventArgs e)
        {
            try
            {
                //Check to see if the weight reading is nothing, if so show an error.
                if (txtWeight.Text.ToString() != "")
                {
                    //Check to see if the weight is not above 500.
                    if (Convert.ToDouble(txtWeight.Text.ToString()) <= 500)
                    {
                        //Check to see if the weight is greater than 0.
                        if (Convert.ToDouble(txtWeight.Text.ToString()) > 0)
                        {
                            // Create a new weight reading
                            Weight myWeight = new Weight();

                            // Set the weight property 
                            myWeight.WeightReading = txtWeight.Text.ToString();
                            // The time is stored as text in the current culture's default format.
                            // Weight.TimeOfReading parses it back when the value is read.
                            myWeight.TimeOfReading = DateTime.Now.ToString();

                            // The item shows in the list at once. Its Id is only filled in by
                            // SubmitChanges (AutoSync on insert), and deleting by Id relies on
                            // that value.
                            BloodSugarItems.Add(myWeight);

                            // Add the reading to the weightTable table
                            weightDB.weightTable.InsertOnSubmit(myWeight);

                            // Save all changes made to the database
                            weightDB.SubmitChanges();

                            // Notify the user that a reading has been added.
                            MessageBox.Show("The reading has been added!");

                            //Clear the text fields for convenience.
                            txtWeight.Text = "";

                        }
                        else
                        {
                            MessageBox.Show("Weight needs to be above 0.");
                        }
                    }
                    else
                    {
                        MessageBox.Show("Weight needs to be below 500.");
                    }
                }
                else
                {
                    MessageBox.Show("Weight is required.");
                }
            }
            catch (FormatException)
            {
                MessageBox.Show("Please enter a valid number.");
            }
        }

        /// <summary>
        /// This uses the same rule as OnNavigatedTo: the add panel can scroll in landscape, where
        /// it may not fit on screen.
        /// </summary>
        private void PhoneApplicationPage_OrientationChanged(object sender, OrientationChangedEventArgs e)
        {
            // Allow scrolling of the add panel in landscape
            if (Orientation == PageOrientation.LandscapeLeft || this.Orientation == PageOrientation.LandscapeRight)
            {
                ScrollViewerAdd.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Visible;
            }
            else
            {
                ScrollViewerAdd.VerticalScrollBarVisibility = System.Windows.Controls.ScrollBarVisibility.Disabled;
            }
        }

        /// <summary>
        /// The URI is relative to the application package root.
        /// </summary>
        private void linkButtonAbout_Click(object sender, RoutedEventArgs e)
        {
            this.NavigationService.Navigate(new Uri("/About.xaml", UriKind.Relative));
        }
    }
}
