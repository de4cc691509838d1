/*
 * Interstitial page shown between levels. It reads the finished level and its time from the query
 * string, shows them, and colours a shape by the next level number. A DispatcherTimer then opens
 * the game page after four seconds, passing the next level and the running total time.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Microsoft.Phone.Controls;
using System.Windows.Threading;
using System.Windows.Navigation;


namespace hybridTest
{
    public partial class Page1 : PhoneApplicationPage
    {
        private int nextLevel;
        private string time;
        DispatcherTimer timer = new DispatcherTimer();

        public Page1()
        {
            
            // The timer starts when the page is constructed, so the four seconds count from
            // creation, not from navigation.
            timer.Interval = TimeSpan.FromSeconds(4);
            timer.Tick += new EventHandler(updateTime);
            timer.Start();
            InitializeComponent();
        }
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {

            base.OnNavigatedTo(e);

            bool timeExists, levelExists;
            string lvl;

            timeExists = this.NavigationContext.QueryString.TryGetValue("time", out time);
            levelExists =  this.NavigationContext.QueryString.TryGetValue("lvl", out lvl);

            if (timeExists && levelExists)
            {
                timeBox.Text = "Finished Level " + lvl + " in " + time;
                // Convert.ToInt32 throws if lvl is not numeric.
                nextLevel = Convert.ToInt32(lvl) + 1;
                levelBox.Text = "Starting Level " + nextLevel;
                // Only levels 2 and 3 change the fill; any other level keeps the colour set in
                // XAML.
                if (nextLevel == 2) newColor.Fill = new SolidColorBrush(Colors.Yellow);
                else if (nextLevel == 3) newColor.Fill = new SolidColorBrush(Colors.Blue);

            }
        }

        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            // Going back removes this page, so its timer must not open the game page afterwards.
            if (e.NavigationMode == NavigationMode.Back) timer.Stop();
            base.OnNavigatedFrom(e);
        }

        public void updateTime(object sender, EventArgs e)
        {
            // Stopping first makes the tick fire only once.
            timer.Stop();
            // Without query values, nextLevel stays 0 and the null time concatenates as empty
            // text.
            NavigationService.Navigate(new Uri("/GamePage.xaml?level="+nextLevel+"&runningTotalTime="+time, UriKind.Relative));
        }



    }
}
