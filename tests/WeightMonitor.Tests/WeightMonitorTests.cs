/*
 * Checks Weight Monitor end to end. Most tests feed action lines to Phone.Run and search its
 * captured console text, while others build App, navigate its RootFrame and tap named elements
 * directly. Data is seeded and checked through new WeightDataContext objects. The tests share the
 * console, the isostore folder, the current culture and the static Application.Current, so
 * parallel runs are turned off for the assembly.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using BloodSugarMonitor;
using BloodSugarMonitor.Model;
using WeightMonitor;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The jobs, driven as the stand-in phone drives the app, each on an empty isostore.
public class WeightMonitorTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so this runs before every one; the culture is
    /// reset because one test switches it to en-GB.
    /// </summary>
    public WeightMonitorTests()
    {
        var isostore = Path.Combine(AppContext.BaseDirectory, "isostore");
        if (Directory.Exists(isostore))
            Directory.Delete(isostore, true);
        CultureInfo.CurrentCulture = new CultureInfo("en-US");
    }

    /// <summary>
    /// The returned string holds everything Phone.Run prints: pages, MessageBox text and task
    /// lines. Exit code 0 means no unhandled exception closed the app.
    /// </summary>
    static string Run(string actions)
    {
        var output = new StringWriter();
        Console.SetOut(output);
        Assert.Equal(0, Phone.Run(new StringReader(actions)));
        return output.ToString();
    }

    static WeightDataContext Database() => new WeightDataContext(WeightDataContext.DBConnectionString);

    /// <summary>
    /// Unlike Phone.Run, this raises no Launching event, so the test drives the frame and pages
    /// itself.
    /// </summary>
    static App Start(string page)
    {
        var app = new App();
        app.RootFrame.Navigate(new Uri(page, UriKind.Relative));
        return app;
    }

    /// <summary>
    /// Looks only on the page on show, not inside list rows.
    /// </summary>
    static void Tap(App app, string name) => ((FrameworkElement)((FrameworkElement)app.RootFrame.Content).FindName(name)).OnTap();

    [Fact]
    public void StartCreatesDatabaseOnceAndShowsMainPage()
    {
        var app = new App();
        Assert.True(Database().DatabaseExists());
        Assert.Null(app.RootVisual);
        app.RootFrame.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
        // No resource has this name, so the frame raises NavigationFailed and keeps MainPage on
        // show.
        app.RootFrame.Navigate(new Uri("/Missing.xaml", UriKind.Relative));
        Assert.Same(app.RootFrame, app.RootVisual);
        Assert.IsType<MainPage>(app.RootFrame.Content);

        // Each Run is a new App on the same isostore, so the 80 still listed by the next run shows
        // that starting again keeps the stored rows.
        Run("type txtWeight 80\ntap btnAdd");
        Assert.Contains("lstData:\n  1. 80 ", Run(""));
    }

    [Fact]
    public void ListShowsWeightAndTime()
    {
        Database().CreateDatabase();
        var db = Database();
        // Stored as en-US text: 3/5 is read as March 5 and listed as 05/03 20:30, and 72.50 is
        // listed as 72.5.
        db.weightTable.InsertOnSubmit(new Weight { WeightReading = "72.50", TimeOfReading = "3/5/2026 8:30:00 PM" });
        db.SubmitChanges();
        Assert.Contains("lstData:\n  1. 72.5  05/03 20:30  <deleteTaskButton>\n", Run(""));
    }

    [Fact]
    public void AddStoresReadingWithCurrentTime()
    {
        // Taking the minute both before and after lets the check pass if the clock moves on during
        // the run.
        var before = DateTime.Now.ToString("dd/MM HH:mm");
        var output = Run("type txtWeight 72.50\ntap btnAdd");
        var after = DateTime.Now.ToString("dd/MM HH:mm");

        // The empty txtWeight line shows that the box is cleared after a reading is added.
        Assert.Matches(@"MessageBox: The reading has been added!\n(.*\n){4}\[txtWeight: \]\n.*\nlstData:\n  1\. 72\.5  ", output);
        var stored = Assert.Single(Database().weightTable);
        Assert.Contains(stored.TimeOfReading, new[] { before, after });
    }

    [Theory]
    [InlineData("", "Weight is required.")]
    [InlineData("600", "Weight needs to be below 500.")]
    [InlineData("0", "Weight needs to be above 0.")]
    [InlineData("abc", "Please enter a valid number.")]
    public void AddRejectsBadWeights(string weight, string message)
    {
        // An empty weight gives the line "type txtWeight ", which splits into type, txtWeight and
        // an empty text.
        Assert.Contains("MessageBox: " + message + "\n", Run("type txtWeight " + weight + "\ntap btnAdd"));
        Assert.Empty(Database().weightTable);
    }

    [Fact]
    public void DeleteRemovesRowsOfEarlierAndSameRun()
    {
        Run("type txtWeight 70\ntap btnAdd");
        // Row 2 is 71 from this run and row 1 is 70 from the earlier run. Splitting on the delete
        // message leaves the page after the first delete in shown[1] and after the second in
        // shown[2].
        var shown = Run("type txtWeight 71\ntap btnAdd\ntap deleteTaskButton 2\ntap deleteTaskButton 1").Split("MessageBox: The value was deleted.\n");

        Assert.Matches(@"lstData:\n  1\. 70  .*\n<", shown[1]);
        Assert.Contains("lstData: no rows\n", shown[2]);
        Assert.Empty(Database().weightTable);
    }

    [Fact]
    public void TurningMakesAddPanelScrollInLandscapeOnly()
    {
        // Only MainPage prints the ScrollViewerAdd line, so About prints none. The start in
        // portrait gives Disabled. Back in landscape gives Visible, because the frame gives a page
        // its orientation when showing it. PortraitUp gives Disabled and LandscapeRight gives
        // Visible.
        var output = Run("tap linkButtonAbout\nturn LandscapeLeft\ntap btnGoBack\nturn PortraitUp\nturn LandscapeRight");
        var bars = Regex.Matches(output, @"ScrollViewerAdd vertical scroll bar: (\w+)").Select(m => m.Groups[1].Value);
        Assert.Equal(new[] { "Disabled", "Visible", "Disabled", "Visible" }, bars);
    }

    [Fact]
    public void AboutGoesBackToRebuiltList()
    {
        Run("type txtWeight 70\ntap btnAdd");
        var app = Start("/MainPage.xaml");
        var main = (MainPage)app.RootFrame.Content;
        Tap(app, "linkButtonAbout");
        Assert.IsType<About>(app.RootFrame.Content);
        // The row is deleted while About is on show, so an empty list after going back means the
        // same MainPage rebuilt its list on return.
        var db = Database();
        db.weightTable.DeleteOnSubmit(db.weightTable.Single());
        db.SubmitChanges();
        Tap(app, "btnGoBack");
        Assert.Same(main, app.RootFrame.Content);
        Assert.Empty(((ListBox)main.FindName("lstData")).Rows);
    }

    [Fact]
    public void GoBackWithNothingBehindStaysOnAbout()
    {
        var app = Start("/About.xaml");
        // With nothing behind, popping the back stack would throw out of Tap, so this passes only
        // if About stays put.
        Tap(app, "btnGoBack");
        Assert.IsType<About>(app.RootFrame.Content);
    }

    [Fact]
    public void ContactLinksOpenEmailAndBrowser()
    {
        var output = Run("tap linkButtonAbout\ntap linkButtonEmail\ntap linkButtonWebsite");
        Assert.Contains("Email compose to: \"App Support\" <support@weightapp.example>\n", output);
        Assert.Contains("Web browser opens: http://www.weightapp.example/\n", output);
    }

    [Fact]
    public void WeightNotifiesNewValuesAndReadsItsText()
    {
        var weight = new Weight();
        var seen = new List<string>();
        // The handler reads the property when notified, so it records what the getter gives back,
        // not the text that was set.
        weight.PropertyChanged += (sender, e) => seen.Add(e.PropertyName + "=" + typeof(Weight).GetProperty(e.PropertyName).GetValue(weight));
        weight.Id = 7;
        weight.WeightReading = "72.50";
        weight.TimeOfReading = "3/5/2026 8:30:00 PM";
        Assert.Equal(new[] { "Id=7", "WeightReading=72.5", "TimeOfReading=05/03 20:30" }, seen);

        // Text already in dd/MM HH:mm form reads back as it was; under en-GB, 13/12/2026 is read
        // day first.
        weight.TimeOfReading = "25/12 08:30";
        Assert.Equal("25/12 08:30", weight.TimeOfReading);
        CultureInfo.CurrentCulture = new CultureInfo("en-GB");
        weight.TimeOfReading = "13/12/2026 19:41:17";
        Assert.Equal("13/12 19:41", weight.TimeOfReading);
        Assert.Throws<FormatException>(() => weight.WeightReading = "");
    }
}
