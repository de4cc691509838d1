/*
 * Shows the end-of-game result and a five-entry best-times table kept in a text file in isolated
 * storage, with each name on one line and its time on the next. OnNavigatedTo seeds the file if it
 * is missing, reads the time, win and clicks query values, decides whether a win beats a stored
 * time, and loads the table into the list box. btnSave_Click rereads the file, merges in the new
 * entry through reevaluateScores and rewrites the whole file. The three flags set on navigation
 * decide whether leaving the page first warns about an unsaved qualifying score.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Phone.Controls;
using System.Windows.Navigation; //need to include.  allows us to navigate user using NavigationContext when page navigation occurs
using System.IO;
using System.IO.IsolatedStorage;






namespace hybridTest
{
    public partial class WinLose : PhoneApplicationPage
    {
        /// <summary>
        /// Time string of the finished run in mm:ss:mss form; set only on a win.
        /// </summary>
        String playerScore;
        private string sFile = "fastTap_highScores.txt";  //Define text file which is to be saved  
        IsolatedStorageFile myFile = IsolatedStorageFile.GetUserStoreForApplication();  //Save the isolated storage object in MyFile  
        /// <summary>
        /// These flags are rewritten on every OnNavigatedTo and read by the play_again and
        /// main_menu handlers.
        /// </summary>
        private bool got_here_from_back_button;
        private bool got_here_from_menu;
        private bool high;

        public WinLose()
        {
            InitializeComponent();
            // Focus goes to the name box only when the high flag computed during navigation says
            // the score qualifies.
            Loaded += new RoutedEventHandler(set_focus);
        }

        private void set_focus(object sender, RoutedEventArgs e)
        {
            if (high) playerName.Focus();
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            base.OnNavigatedTo(e);  // allow base class to do what it wants
            
            // Reset on each arrival, because coming back to the page through Back can reuse an
            // earlier page instance with stale values.
            got_here_from_back_button = false;
            got_here_from_menu = false;
            high = false;

            string time;
            string win;
            string clicks;

            // Returning with Back disables saving, so a score cannot be entered again from a page
            // already shown once.
            if (e.NavigationMode == NavigationMode.Back)
            {
                playerName.IsEnabled = false;
                saveButton.IsEnabled = false;

                got_here_from_back_button = true;
            }

            // Seeds five name/time pairs in ascending time order; reevaluateScores and LoadData
            // both depend on this alternating, sorted layout.
            if (!myFile.FileExists(sFile))
            {
                StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream(sFile, FileMode.Append, myFile));
                writer.WriteLine("Kira");
                writer.WriteLine("00:35:000");
                writer.WriteLine("Milo");
                writer.WriteLine("00:45:000");
                writer.WriteLine("Petra");
                writer.WriteLine("01:00:000");
                writer.WriteLine("Jonas");
                writer.WriteLine("01:20:000");
                writer.WriteLine("Wes");
                writer.WriteLine("02:00:000");
                writer.Close();
            }

            // Each TryGetValue leaves its out variable null when the key is absent.
            bool timeExists = this.NavigationContext.QueryString.TryGetValue("time", out time);
            bool winExists = this.NavigationContext.QueryString.TryGetValue("win", out win);
            bool clicksExists = this.NavigationContext.QueryString.TryGetValue("clicks", out clicks);

            // Only a visit carrying all three values counts as a finished game; anything else is
            // handled as a menu visit.
            if (timeExists && winExists && clicksExists)
            {
                // Any value other than the exact text "true" is treated as a loss.
                if (win == "true")
                {
                    pageTitle.Text = "You Won!";
                    playerScore = time;
                    // The file was created above if missing, so score_is_high can open it for
                    // reading.
                    high = score_is_high();
                }
                else
                { 
                    pageTitle.Text = "You Lost =(";
                    playerName.IsEnabled = false;
                    saveButton.IsEnabled = false;
                    high = false;
                }   
            }
            else
            {
                playerName.IsEnabled = false;
                saveButton.IsEnabled = false;
                got_here_from_menu = true;
            }

             LoadData();
        }

        private void play_again(object sender, RoutedEventArgs e)
        {
            // A prompt appears only after a winning game whose time qualifies and has not yet been
            // saved; Cancel keeps the player on this page.
            if (!got_here_from_back_button && !got_here_from_menu && high)
            {
                if (saveButton.IsEnabled)
                {
                    MessageBoxResult result = MessageBox.Show("You have not saved your score.  Would you like to skip saving?", "Want to skip saving?", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                { 
                    NavigationService.Navigate(new Uri("/GamePage.xaml", UriKind.Relative));
                    return;
                }
            }


            NavigationService.Navigate(new Uri("/GamePage.xaml?", UriKind.Relative));
        }

        private void main_menu(object sender, RoutedEventArgs e)
        {
            
            // Same rule as play_again, but the destination is the main menu.
            if (!got_here_from_back_button && !got_here_from_menu && high)
            {
                if (saveButton.IsEnabled)
                {
                    MessageBoxResult result = MessageBox.Show("You have not saved your score.  Would you like to skip saving?", "Want to skip saving?", MessageBoxButton.OKCancel);
                    if (result == MessageBoxResult.OK)
                    {
                        NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                        return;
                    }
                    else
                    {
                        return;
                    }
                }
                else
                { 
                    NavigationService.Navigate(new Uri("/MainPage.xaml", UriKind.Relative));
                    return;
                }
            }

            NavigationService.Navigate(new Uri("/MainPage.xaml?", UriKind.Relative));
        }


        /// <summary>
        /// Builds one display row per name/time pair, binds the rows to lstDisplay and also returns
        /// them.
        /// </summary>
        public List<MyDataClass> LoadData()
        {
            // An empty file is created here so the read below cannot fail on a missing file; it
            // then yields no rows.
            if (!myFile.FileExists(sFile))
            {
                IsolatedStorageFileStream fileStream = myFile.CreateFile(sFile);
                fileStream.Close();
            }

            
            //Open the store file into read mode  
            StreamReader reader = new StreamReader(new IsolatedStorageFileStream(sFile, System.IO.FileMode.Open, myFile));  
            String sLine = reader.ReadToEnd();
            reader.Close();
            // Splits on Environment.NewLine, which WriteLine ends lines with. Blank entries are
            // dropped, so pairing stays aligned only if no name or time is empty.
            string[] lines = sLine.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            int cntr = 0;
            string existingName = "";
            List<string> rows = new List<string>();

            foreach (string item in lines)
            {
                // Even positions hold names and odd positions hold times; a trailing name without
                // a time adds no row.
                if (cntr % 2 == 0)
                {
                    existingName = item;
                }
                else
                {
                    // Pads the name to 25 characters so the times line up; e.g. a 4-letter name
                    // gets 21 spaces, and a name of 25 or more characters gets none.
                    int length = 25 - existingName.Length;
                    String spaces = "";
                    for (int i = 0; i < length; i++)
                    {
                        spaces += " ";
                    }
                    rows.Add(existingName + spaces + item);
                }
                cntr++;
            }

            List<MyDataClass> display = new List<MyDataClass>();
            for (int i = 0; i < rows.Count; i++)
            {
                display.Add(new MyDataClass() { MSG = rows[i] });
            }

            //Display fetched data from isolated storage  
            lstDisplay.ItemsSource = display;
            return display;

        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            // A name of only whitespace is ignored and the controls stay enabled.
            if (playerName.Text.Trim() != "")
            {
                // Disabling the controls before writing keeps a second tap from saving the same
                // score twice.
                playerName.IsEnabled = false;
                saveButton.IsEnabled = false;

                //Open the store file into read mode  
                StreamReader reader = new StreamReader(new IsolatedStorageFileStream(sFile, System.IO.FileMode.Open, myFile));
                String sLine = reader.ReadToEnd();
                reader.Close();
                string[] lines = sLine.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

                List<string> newData = reevaluateScores(lines, playerScore, playerName.Text);

                // The "-1" marker from reevaluateScores means the time did not place, so the file
                // is left as it is.
                if (newData[0] != "-1") //update data
                {
                    //Open the store file into write mode  
                    StreamWriter writer = new StreamWriter(new IsolatedStorageFileStream(sFile, System.IO.FileMode.Truncate, myFile));
                    for (int i = 0; i < newData.Count; i++)
                    {
                        writer.WriteLine(newData[i]);
                    }

                    writer.Close();

                    LoadData();  //To view current contents of the file  
                }
            }
        }


        /// <summary>
        /// Splits the stored lines into names at even positions and times at odd positions, then
        /// adds the new entry if its time is strictly faster than any stored time. It sorts the
        /// times, drops the slowest, and rebuilds the alternating name/time list. If the time does
        /// not place, the result is just ["-1"].
        /// </summary>
        private List<string> reevaluateScores(string[] arrData, String newScore, String newName)
        {
            //create list and place string[] in it
            List<string> strlst = new List<string>();
            foreach (string strTime in arrData)
            {
                strlst.Add(strTime);
            }

            List<string> times = new List<string>();
            List<string> oldTimes = new List<string>();
            List<string> names = new List<string>();

            //Split scores (strlst) into seperate containers of times and names
            for (int i = 0; i < strlst.Count; i++)
            {
                if (i % 2 == 1)
                {
                    times.Add(strlst[i]);
                }
                else
                {
                    names.Add(strlst[i]);
                }
            }

            //copy times list to oldTimes list
            for (int i = 0; i < times.Count; i++)
            {
                // The untouched copy lets the rebuild below find the first position where the
                // sorted list differs from the stored one.
                oldTimes.Add(times[i]);
            }

            //check if newTime is faster than the slowest time already in the list
            bool haveNewScore = false;
            for (int i = 0; i < times.Count; i++)
            {
                // The scan stops at the first slower stored time, so the new entry is added at
                // most once; an equal time does not qualify.
                if (timeCompare(newScore, times[i]))
                {
                    times.Add(newScore);
                    names.Add(newName);
                    haveNewScore = true;
                    break;
                }
            }

            //if newScore is not better than any previous, delete strlst and return "-1". Else sort and return strlst
            if (haveNewScore == false)
            {
                strlst.Clear();
                strlst.Add("-1");
            }
            else
            {
                times = sort_times(times);

                // After sorting, the slowest time is last, so the table goes back to its previous
                // length.
                times.RemoveAt(times.Count - 1);  //remove last (slowest) time from sorted list

                //reassemble strlst.  If a newScore was placed then it will remove the wrong old score.  Make sure 
                //place the old score in the correct spot
                strlst.Clear();
                bool lastInsert = false;
                // This relies on the stored times already being in ascending order. Example:
                // stored 00:35, 00:45, 01:00, 01:20, 02:00 and new 00:50 sort to 00:35, 00:45,
                // 00:50, 01:00, 01:20. Positions 0 and 1 match and keep their names, position 2
                // takes the new name, and positions 3 and 4 take names[2] and names[3].
                for (int i = 0; i < times.Count; i++)
                {
                    if (lastInsert == true)
                    {
                        strlst.Add(names[i-1]);
                        strlst.Add(times[i]);
                    }
                    else if (times[i] == oldTimes[i])
                    {
                        strlst.Add(names[i]);
                        strlst.Add(times[i]);
                    }
                    else
                    {
                        // The new name was appended last in names.
                        strlst.Add(names[names.Count - 1]);
                        strlst.Add(times[i]);
                        lastInsert = true;
                    }
                }
            }
            return strlst;

        }  //end reevaluateScores()

        /// <summary>
        /// Sorts the list in place into ascending order: for each position i, it swaps in any later
        /// element that timeCompare finds faster. It returns the same list instance.
        /// </summary>
        private List<string> sort_times(List<string> scores)
        {
            for (int i = 0; i < scores.Count; i++)
            {
                for (int j = i; j < scores.Count; j++)
                {
                    if (timeCompare(scores[j], scores[i]))
                    {
                        String temp = scores[i];
                        scores[i] = scores[j];
                        scores[j] = temp;
                    }
                }
            }
            return scores;
        }

        /// <summary>
        /// Returns true only when newTime is strictly earlier than oldTime.
        /// </summary>
        private bool timeCompare(String newTime, String oldTime)
        {
            //Very simple function compares if timer string (mm:ss:mss) is less than first argument
            //returns true if new time is faster, else returns false

            if (newTime.Length > 9) return false;

            /* Breaking game clock into mm:ss:mss
             * 
             * minutes = mm
             * seconds = ss
             * milliseconds = mss
             */
            int newMinutes = 0;
            int newSeconds = 0;
            int newMilliseconds = 0;

            // Fields are read at fixed offsets (minutes 0-1, seconds 3-4, milliseconds 6-8), and
            // the separators are never checked. A string shorter than 9 characters makes Substring
            // throw, and non-digit text makes Convert.ToInt32 throw.
            newMilliseconds = Convert.ToInt32(newTime.Substring(6, 3));
            newSeconds = Convert.ToInt32(newTime.Substring(3, 2));
            newMinutes = Convert.ToInt32(newTime.Substring(0, 2));


            int oldMinutes = 0;
            int oldSeconds = 0;
            int oldMilliseconds = 0;

            oldMilliseconds = Convert.ToInt32(oldTime.Substring(6, 3));
            oldSeconds = Convert.ToInt32(oldTime.Substring(3, 2));
            oldMinutes = Convert.ToInt32(oldTime.Substring(0, 2));

            // Fields are compared from most to least significant; e.g. "00:45:000" against
            // "01:00:000" returns true on the minutes alone.
            if (newMinutes < oldMinutes)
                return true;
            else if (newMinutes == oldMinutes && newSeconds < oldSeconds)
                return true;
            else if (newMinutes == oldMinutes && newSeconds == oldSeconds && newMilliseconds < oldMilliseconds)
                return true;
            else
                return false;
        }  //end timeCompare

        /// <summary>
        /// Runs the merge with a placeholder name purely to test whether playerScore would place;
        /// nothing is written.
        /// </summary>
        private bool score_is_high()
        {
            StreamReader reader = new StreamReader(new IsolatedStorageFileStream(sFile, System.IO.FileMode.Open, myFile));
            String sLine = reader.ReadToEnd();
            reader.Close();
            string[] lines = sLine.Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            List<string> newData = reevaluateScores(lines, playerScore, "error");

            if (newData[0] != "-1") return true;
            else return false;
        }  


    }
}
