/*
 * Runs a timed tapping game on one page: each round shows one scoring square and one to three
 * penalty squares at random margins, in colors that may swap between rounds. A GameTimer drives
 * rounds through OnUpdate, and a tap on a square also starts a new round at once, while a tap on
 * the black background only costs a point. A zero-interval DispatcherTimer shows the Stopwatch
 * time and checks for a win (12 points within the first minute) or a loss, then navigates away
 * with the tap count and accumulated time. A two-second timer lowers high scores and resets the
 * round interval from the score. Navigating away stops all clocks and returning resumes them.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Threading;
using System.Diagnostics;
using Microsoft.Phone.Shell;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Color = System.Windows.Media.Color;
using Rectangle = System.Windows.Shapes.Rectangle;


namespace hybridTest
{
    public partial class GamePage : PhoneApplicationPage
    {
        /// <summary>
        /// Ranges for the random margins in OnUpdate: a horizontal margin is drawn from 0 to 399
        /// and a vertical one from 0 to 599.
        /// </summary>
        private const int SCREEN_SIZE_DOWN = 600;
        private const int SCREEN_SIZE_RIGHT = 400;
        private const int SQUARE_SIZE = 65;
        /// <summary>
        /// With a zero interval, updateTime runs as often as the dispatcher allows, refreshing the
        /// clock text and checking for a win or loss.
        /// </summary>
        private DispatcherTimer dispTimer = new DispatcherTimer();
        /// <summary>
        /// Measures play time on this page only; recalculate_total_time adds it onto total_time
        /// when a level ends.
        /// </summary>
        private Stopwatch stopWatch = new Stopwatch();
        private DispatcherTimer scoreDecayTimer = new DispatcherTimer();
         private ContentManager contentManager;
        /// <summary>
        /// Drives rounds: each Update calls OnUpdate, and decreaseScore changes its interval.
        /// </summary>
        private GameTimer timer;
        /// <summary>
        /// A double because decreaseScore takes 0.10 off at a time; taps add or remove whole
        /// points, so it can drop below zero.
        /// </summary>
        private double score;
        /// <summary>
        /// Round interval in seconds used while the score is 3 or less; it grows by 0.10 on each
        /// such decay tick and is not reset.
        /// </summary>
        private double speed;
        private int total_taps;
        /// <summary>
        /// Running time as "MM:SS:mmm", or a longer message once the limit is passed; starts at
        /// zero or at the value passed in by navigation.
        /// </summary>
        private string total_time;
        private static Random rand = new Random();
        /// <summary>
        /// Fill colors for the scoring square and the three penalty squares; changeTheColor
        /// reassigns all four together.
        /// </summary>
        private Color currColorSuccess;
        private Color currColorFail1;
        private Color currColorFail2;
        private Color currColorFail3;
        /// <summary>
        /// Set from the query string in OnNavigatedTo, so it is still 0 while the constructor runs;
        /// level 2 adds a second penalty square and level 3 a third.
        /// </summary>
        private int currentLevel;
        /// <summary>
        /// Each list is a margin as left, top, right, bottom, with one value of each side pair
        /// zero, so the square is placed from one horizontal and one vertical edge. OnUpdate draws
        /// squares at these values and then picks the values for the next round.
        /// </summary>
        private List<int> successPos = new List<int>();
        private List<int> failPos1 = new List<int>();
        private List<int> failPos2 = new List<int>();
        private List<int> failPos3 = new List<int>();
        /// <summary>
        /// Squares of the current round; only these carry tap handlers.
        /// </summary>
        private List<Rectangle> rects = new List<Rectangle>();
        /// <summary>
        /// Full-grid black layer added before the squares, so the squares sit above it and a tap
        /// that misses every square lands on it.
        /// </summary>
        private Rectangle backgroundRect = new Rectangle();
        private List<double> levelSpeeds = new List<double>();
        
        // Constructor
        public GamePage()
        {
            InitializeComponent();
            contentManager = (Application.Current as App).Content;
            dispTimer.Interval = TimeSpan.Zero;
            dispTimer.Tick += new EventHandler(updateTime);
            dispTimer.Start();
            stopWatch.Start();
            scoreDecayTimer.Interval = TimeSpan.FromSeconds(2.0);
            scoreDecayTimer.Tick += new EventHandler(decreaseScore);
            scoreDecayTimer.Start();
            timer = new GameTimer();
            speed = 1.50;
            // The first round lasts one second; decreaseScore replaces this interval within two
            // seconds.
            timer.UpdateInterval = TimeSpan.FromSeconds(1.00);
            timer.Update += OnUpdate;
            timer.Draw += OnDraw;

            
            // Starting margins for the first round, before OnUpdate randomizes them.
            successPos.Add(35);
            successPos.Add(60);
            successPos.Add(0);
            successPos.Add(0);

            
            failPos1.Add(240);
            failPos1.Add(75);
            failPos1.Add(0);
            failPos1.Add(0);

            
            failPos2.Add(500);
            failPos2.Add(240);
            failPos2.Add(0);
            failPos2.Add(0); 

            
            failPos3.Add(410);
            failPos3.Add(140);
            failPos3.Add(0);
            failPos3.Add(0); 
            
            score = 0;
            total_taps = 0;
            total_time = "00:00:000";

           
            currColorSuccess = Colors.Green;
            // topRec shows the color that scores.
            topRec.Fill = new SolidColorBrush(currColorSuccess);
            currColorFail1 = Colors.Red;
            currColorFail2 = Colors.Yellow;
            currColorFail3 = Colors.Blue;
            backgroundRect.Fill = new SolidColorBrush(Colors.Black);
            backgroundRect.Tap += new EventHandler<GestureEventArgs>(miss_tap);
            GameGrid.Children.Add(backgroundRect);


            
            // The first round's squares are built here so the page can be played before the
            // timer's first update.
            Rectangle rectSuccess = new Rectangle();
            rects.Add(rectSuccess);
            rectSuccess.Height = SQUARE_SIZE;
            rectSuccess.Width = SQUARE_SIZE;
            rectSuccess.Tap += new EventHandler<GestureEventArgs>(Button_Click);
            rectSuccess.Fill = new SolidColorBrush(currColorSuccess);
            rectSuccess.Margin = new Thickness(successPos[0], successPos[1], successPos[2], successPos[3]);
            GameGrid.Children.Add(rectSuccess);

            
            Rectangle rectFail1 = new Rectangle();
            rects.Add(rectFail1);
            rectFail1.Height = SQUARE_SIZE;
            rectFail1.Width = SQUARE_SIZE;
            rectFail1.Tap += new EventHandler<GestureEventArgs>(Button_Click_Fail);
            rectFail1.Fill = new SolidColorBrush(currColorFail1);
            rectFail1.Margin = new Thickness(failPos1[0], failPos1[1], failPos1[2], failPos1[3]);
            GameGrid.Children.Add(rectFail1);

            
            if (currentLevel >= 2)
            {
                Rectangle rectFail2 = new Rectangle();
                rects.Add(rectFail2);
                rectFail2.Height = SQUARE_SIZE;
                rectFail2.Width = SQUARE_SIZE;
                rectFail2.Tap += new EventHandler<GestureEventArgs>(Button_Click_Fail);
                rectFail2.Fill = new SolidColorBrush(currColorFail1);
                rectFail2.Margin = new Thickness(failPos1[0], failPos1[1], failPos1[2], failPos1[3]);
                GameGrid.Children.Add(rectFail2);
            }
            if (currentLevel >= 3)
            {
                Rectangle rectFail3 = new Rectangle();
                rects.Add(rectFail3);
                rectFail3.Height = SQUARE_SIZE;
                rectFail3.Width = SQUARE_SIZE;
                rectFail3.Tap += new EventHandler<GestureEventArgs>(Button_Click_Fail);
                rectFail3.Fill = new SolidColorBrush(currColorFail1);
                rectFail3.Margin = new Thickness(failPos1[0], failPos1[1], failPos1[2], failPos1[3]);
                GameGrid.Children.Add(rectFail3);
            }
        }
       /// <summary>
       /// Elapsed.Minutes is only the minutes part of the elapsed time, which is all the one-minute
       /// limit below needs.
       /// </summary>
       public void updateTime(Object sender, EventArgs e)
        {
            string elapsedTime = String.Format("{0:00}:{1:00}:{2:000}",
               stopWatch.Elapsed.Minutes,
               stopWatch.Elapsed.Seconds,
               stopWatch.Elapsed.Milliseconds
                );
            timeBox.Text = elapsedTime;
           
            // A win needs 12 points while the minutes part is still zero, and a full minute below
            // 12 is a loss; both branches stop the clocks and fold this level's time into
            // total_time before navigating.
            if (score >= 12 && stopWatch.Elapsed.Minutes < 1)
            {
                stopWatch.Stop();
                dispTimer.Stop();
                recalculate_total_time();
               
                if (currentLevel >= 3)
                {
                    // The game is won at level 3 or above; returning keeps the transPage navigation
                    // below from replacing this one.
                    NavigationService.Navigate(new Uri("/WinLose.xaml?win=true&clicks=" + total_taps.ToString() + "&time=" + total_time, UriKind.Relative));
                    return;
                }
                // Below level 3 the finished level and the time so far go to transPage.
                NavigationService.Navigate(new Uri("/transPage.xaml?lvl=" + currentLevel.ToString() + "&time=" + total_time, UriKind.Relative));
            }
            else if (score < 12 && stopWatch.Elapsed.Minutes >= 1)
            {
                stopWatch.Stop();
                dispTimer.Stop();
                recalculate_total_time();
                // The loss page gets win=false, the tap count and the accumulated time.
                NavigationService.Navigate(new Uri("/WinLose.xaml?win=false&clicks=" + total_taps.ToString() + "&time=" + total_time, UriKind.Relative));
            }
          }
        /// <summary>
        /// Runs every two seconds; a score above 5 loses 0.10, so a lead shrinks while the player
        /// waits.
        /// </summary>
        public void decreaseScore(Object sender, EventArgs e)
        {
            
            if (score > 5)
            {
                score -= 0.10;
                scoreBox.Text = "Score: " + Math.Round(score, 2);
            }
           // Above 3 points the round interval is 6 divided by the score: 6 points give 1 second
           // and 12 give 0.5 seconds, so better play means faster rounds. At 3 or less, speed
           // grows by 0.10 on each call and becomes the interval, e.g. 1.50 turns into 1.60, then
           // 1.70.
           if (score > 3)
                timer.UpdateInterval = (TimeSpan.FromSeconds(Math.Abs(6 / score)));
            else
                timer.UpdateInterval = (TimeSpan.FromSeconds(Math.Abs(speed += 0.10)));
        }
       /// <summary>
       /// Adds the Stopwatch's elapsed time onto total_time field by field with carries. Example:
       /// stored "00:50:700" plus 0:15:400 gives 1100 ms, so 100 with one second carried; 50 + 15 +
       /// 1 = 66 seconds, so 6 with one minute carried; the result is "01:06:100".
       /// </summary>
       private void recalculate_total_time()
        {
            
            // A string longer than "MM:SS:mmm" is the message from an earlier call and is kept as
            // it is.
            if (total_time.Length > 9)
            {
                total_time = "You took way too long";
                return;
            }

        
            int stored_minutes = 0, stored_seconds = 0, stored_milliseconds = 0;
            
            string currMilli = "000";
            string currSec = "00";
            string currMin = "00";

            int carryOverMinute = 0;
            int carryOverSecond = 0;

            // The substrings assume exactly "MM:SS:mmm"; a shorter or non-numeric value makes
            // Substring or Convert.ToInt32 throw.
            stored_milliseconds = Convert.ToInt32(total_time.Substring(6,3));
            stored_seconds = Convert.ToInt32(total_time.Substring(3, 2));
            stored_minutes = Convert.ToInt32(total_time.Substring(0,2));

            
            if (stopWatch.Elapsed.Milliseconds + stored_milliseconds >= 1000)
            {
                currMilli = (stopWatch.Elapsed.Milliseconds + stored_milliseconds - 1000).ToString();
                carryOverSecond = 1;
            }
            else
                currMilli = (stopWatch.Elapsed.Milliseconds + stored_milliseconds).ToString();

            if (stopWatch.Elapsed.Seconds + stored_seconds + carryOverSecond >= 60)
            {
                currSec = (stopWatch.Elapsed.Seconds + stored_seconds + carryOverSecond - 60).ToString();
                carryOverMinute = 1;
            }
            else
                currSec = (stopWatch.Elapsed.Seconds + stored_seconds + carryOverSecond).ToString();


            // A sum of 59 minutes or more replaces the time with the message instead of a number.
            if (stopWatch.Elapsed.Minutes + stored_minutes + carryOverMinute < 59)
                currMin = (stopWatch.Elapsed.Minutes + stored_minutes + carryOverMinute).ToString();
            else
            {
                total_time = "You took way too long";
                return;
            }

            // Pads back to two and three digits: 6 seconds become "06", and 5 or 50 milliseconds
            // become "005" or "050".
            if (currMin.Length != 2)
                currMin = "0" + currMin;
            if (currSec.Length != 2)
                currSec = "0" + currSec;
            if (currMilli.Length < 2)
                currMilli = "00" + currMilli;
            else if (currMilli.Length < 3)
                currMilli = "0" + currMilli;

            total_time = currMin + ":" + currSec + ":" + currMilli;
        }
       
        /// <summary>
        /// Sets the level and running time from the query string and restarts the clocks; a
        /// non-numeric level makes Convert.ToInt32 throw, and without one the level is 1.
        /// </summary>
        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            timer.Start();
            levelSpeeds.Add(1.50);
            levelSpeeds.Add(1.30);
            levelSpeeds.Add(1.20);
            string level;
            string runningTotalTime;
            bool paramExists = NavigationContext.QueryString.TryGetValue("level", out level);
            bool runningTimeExists = NavigationContext.QueryString.TryGetValue("runningTotalTime", out runningTotalTime);
            if (paramExists)
            {
                currentLevel = Convert.ToInt32(level);
                
            }
            else
            {
                currentLevel = 1;
            }

            if (runningTimeExists)
                total_time = runningTotalTime;

            // Returning to a game that is neither won nor lost resumes what OnNavigatedFrom stopped.
            if (score < 12 && stopWatch.Elapsed.Minutes < 1)
            {
                dispTimer.Start();
                stopWatch.Start();
                scoreDecayTimer.Start();
            }
            
            base.OnNavigatedTo(e);
        }
        /// <summary>
        /// Stops every clock while the page is not shown, so neither play time nor score decay runs
        /// in the background.
        /// </summary>
        protected override void OnNavigatedFrom(NavigationEventArgs e)
        {
            timer.Stop();
            dispTimer.Stop();
            stopWatch.Stop();
            scoreDecayTimer.Stop();
            base.OnNavigatedFrom(e);
        }

        /// <summary>
        /// Starts a new round: it may reshuffle colors, retires the old squares, draws new ones at
        /// the stored margins, then picks fresh margins for the next call. The GameTimer calls it
        /// with real arguments and the tap handlers with nulls, which it does not read.
        /// </summary>
        private void OnUpdate(object sender, GameTimerEventArgs e)
        {
            // Colors change in about half the rounds.
            int randColor = rand.Next(0, 2);
            if (randColor == 0)
            {
                changeTheColor();
            }
          
            // Old squares are blacked out and lose their tap handlers but stay in GameGrid; they no
            // longer take taps, so a tap on one reaches the background like any other miss.
            for (int i = 0; i < rects.Count; i++)
            {
                rects[i].Fill = new SolidColorBrush(Colors.Black);
                rects[i].IsHitTestVisible = false;
            }
            removeAllTapEvents();

            // Clearing drops the old squares from the list, so later calls no longer touch them.
            rects.Clear();

            // The new squares use colors just set by changeTheColor but margins chosen in the
            // previous call.
            Rectangle rectSuccess = new Rectangle();
            rects.Add(rectSuccess);
            rectSuccess.Height = SQUARE_SIZE;
            rectSuccess.Width = SQUARE_SIZE;
            rectSuccess.Tap += new EventHandler<GestureEventArgs>(Button_Click);
            rectSuccess.Fill = new SolidColorBrush(currColorSuccess);
            rectSuccess.Margin = new Thickness(successPos[0], successPos[1], successPos[2], successPos[3]);
            GameGrid.Children.Add(rectSuccess);

            Rectangle rectFail1 = new Rectangle();
            rects.Add(rectFail1);
            rectFail1.Height = SQUARE_SIZE;
            rectFail1.Width = SQUARE_SIZE;
            rectFail1.Tap += new EventHandler<GestureEventArgs>(Button_Click_Fail);
            rectFail1.Fill = new SolidColorBrush(currColorFail1);
            rectFail1.Margin = new Thickness(failPos1[0], failPos1[1], failPos1[2], failPos1[3]);
            GameGrid.Children.Add(rectFail1);


            // A second penalty square appears from level 2 and a third from level 3.
            if (currentLevel > 1)
            {
                Rectangle rectFail2 = new Rectangle();
                rects.Add(rectFail2);
                rectFail2.Height = SQUARE_SIZE;
                rectFail2.Width = SQUARE_SIZE;
                rectFail2.Tap += new EventHandler<GestureEventArgs>(Button_Click_Fail);
                rectFail2.Fill = new SolidColorBrush(currColorFail2);
                rectFail2.Margin = new Thickness(failPos2[0], failPos2[1], failPos2[2], failPos2[3]);
                GameGrid.Children.Add(rectFail2);
            }
            if (currentLevel > 2)
            {
                Rectangle rectFail3 = new Rectangle();
                rects.Add(rectFail3);
                rectFail3.Height = SQUARE_SIZE;
                rectFail3.Width = SQUARE_SIZE;
                rectFail3.Tap += new EventHandler<GestureEventArgs>(Button_Click_Fail);
                rectFail3.Fill = new SolidColorBrush(currColorFail3);
                rectFail3.Margin = new Thickness(failPos3[0], failPos3[1], failPos3[2], failPos3[3]);
                GameGrid.Children.Add(rectFail3);
            }
            // Generate a new location for my default square button
            int randX = rand.Next(0, 2);
            int randY = rand.Next(0, 2);

            // Each axis picks one edge to measure from: 0 sets the left or top margin to a random
            // value and zeroes the opposite one, and 1 does the reverse.
            if (randX == 0)
            {
                successPos[0] = rand.Next(SCREEN_SIZE_RIGHT);
                successPos[2] = 0;
            }
            else
            {
                successPos[0] = 0;
                successPos[2] = rand.Next(SCREEN_SIZE_RIGHT);
            }
            if (randY == 0)
            {
                successPos[1] = rand.Next(SCREEN_SIZE_DOWN);
                successPos[3] = 0;
            }
            else
            {
                successPos[1] = 0;
                successPos[3] = rand.Next(SCREEN_SIZE_DOWN);
            }

            // Generate a new location for my fail square button
            int fail_randX = rand.Next(0, 2);
            int fail_randY = rand.Next(0, 2);

            if (fail_randX == 0)
            {
                failPos1[0] = rand.Next(SCREEN_SIZE_RIGHT);
                failPos1[2] = 0;
            }
            else
            {
                failPos1[0] = 0;
                failPos1[2] = rand.Next(SCREEN_SIZE_RIGHT);
            }
            if (fail_randY == 0)
            {
                failPos1[1] = rand.Next(SCREEN_SIZE_DOWN);
                failPos1[3] = 0;
            }
            else
            {
                failPos1[1] = 0;
                failPos1[3] = rand.Next(SCREEN_SIZE_DOWN);
            }


           // The extra squares get new positions only at levels that show them; otherwise their
           // lists keep old values.
           if (currentLevel > 1)
            {
                //Generate a new location for my 2nd fail square button 
                int fail_randX2 = rand.Next(0, 2);
                int fail_randY2 = rand.Next(0, 2);

                if (fail_randX2 == 0)
                {
                    failPos2[0] = rand.Next(SCREEN_SIZE_RIGHT);
                    failPos2[2] = 0;
                }
                else
                {
                    failPos2[0] = 0;
                    failPos2[2] = rand.Next(SCREEN_SIZE_RIGHT);
                }
                if (fail_randY2 == 0)
                {
                    failPos2[1] = rand.Next(SCREEN_SIZE_DOWN);
                    failPos2[3] = 0;
                }
                else
                {
                    failPos2[1] = 0;
                    failPos2[3] = rand.Next(SCREEN_SIZE_DOWN);
                }
            }
           if (currentLevel > 2)
           {
               //Generate a new location for my 3rd fail square button 
               int fail_randX3 = rand.Next(0, 2);
               int fail_randY3 = rand.Next(0, 2);

               if (fail_randX3 == 0)
               {
                   failPos3[0] = rand.Next(SCREEN_SIZE_RIGHT);
                   failPos3[2] = 0;
               }
               else
               {
                   failPos3[0] = 0;
                   failPos3[2] = rand.Next(SCREEN_SIZE_RIGHT);
               }
               if (fail_randY3 == 0)
               {
                   failPos3[1] = rand.Next(SCREEN_SIZE_DOWN);
                   failPos3[3] = 0;
               }
               else
               {
                   failPos3[1] = 0;
                   failPos3[3] = rand.Next(SCREEN_SIZE_DOWN);
               }
           }


        }

        private void OnDraw(object sender, GameTimerEventArgs e)
        {
            
        }
        /// <summary>
        /// Tap on the scoring square: one point and one counted tap, then the round advances at
        /// once; the timer is stopped for the direct OnUpdate call and started again after it.
        /// </summary>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            score++;
            scoreBox.Text = "Score: " + Math.Round(score,2);
            removeAllTapEvents(); /* Remove all the event handlers */
            total_taps++;
            timer.Stop();
            OnUpdate(null, null);
            timer.Start();
        }
        /// <summary>
        /// Same as Button_Click, but takes a point for tapping a penalty square.
        /// </summary>
        private void Button_Click_Fail(object sender, RoutedEventArgs e)
        {
            score--;
           scoreBox.Text = "Score: " + Math.Round(score, 2);
           removeAllTapEvents(); /* Remove all the event handlers */
           total_taps++; 
           timer.Stop();
           OnUpdate(null, null);
           timer.Start();
        }


        /// <summary>
        /// A tap on the black background costs a point and counts as a tap but keeps the current
        /// round.
        /// </summary>
        private void miss_tap(object sender, RoutedEventArgs e)
        {
           
            score--;
            scoreBox.Text = "Score: " + Math.Round(score, 2);
            total_taps++;
        }
        /// <summary>
        /// Picks a scheme from 0 to currentLevel, so level 1 only swaps green and red, level 2 can
        /// also make yellow the scoring color, and level 3 blue; a value above 3 keeps the previous
        /// colors. Text is set white first and turns black only on the yellow scheme.
        /// </summary>
        private void changeTheColor()
        {
            int colorChoice = rand.Next(0, currentLevel + 1);
            scoreBox.Foreground = new SolidColorBrush(Colors.White);
            timeBox.Foreground = new SolidColorBrush(Colors.White);
            if (colorChoice == 0)
            {
                currColorSuccess = Colors.Green;
                currColorFail1 = Colors.Red;
                currColorFail2 = Colors.Yellow;
                currColorFail3 = Colors.Blue;
                topRec.Fill = new SolidColorBrush(currColorSuccess);
            }
            else if (colorChoice == 1)
            {
                currColorSuccess = Colors.Red;
                currColorFail1 = Colors.Green;
                currColorFail2 = Colors.Yellow;
                currColorFail3 = Colors.Blue;
                topRec.Fill = new SolidColorBrush(currColorSuccess);
            }
            else if (colorChoice == 2)
            {
                currColorSuccess = Colors.Yellow;
                currColorFail1 = Colors.Red;
                currColorFail2 = Colors.Green;
                currColorFail3 = Colors.Blue;
                topRec.Fill = new SolidColorBrush(currColorSuccess);
                scoreBox.Foreground = new SolidColorBrush(Colors.Black);
                timeBox.Foreground = new SolidColorBrush(Colors.Black);
            }
            else if (colorChoice == 3)
            {
                currColorSuccess = Colors.Blue;
                currColorFail1 = Colors.Red;
                currColorFail2 = Colors.Green;
                currColorFail3 = Colors.Yellow;
                topRec.Fill = new SolidColorBrush(currColorSuccess);
            }
        }

        /// <summary>
        /// A new delegate removes a matching handler because delegates compare equal on target and
        /// method; each square has only one of the two attached, and removing the other does
        /// nothing.
        /// </summary>
        private void removeAllTapEvents()
        {
            for (int i = 0; i < rects.Count; i++)
            {
                rects[i].Tap -= new EventHandler<GestureEventArgs>(Button_Click);
                rects[i].Tap -= new EventHandler<GestureEventArgs>(Button_Click_Fail);
            }
        }
        private bool overlaps(List<int> x, List<int> y)
        {
            int x_right_down = x[0] + SQUARE_SIZE + 50;
            int x_right_top = x[0];
            int x_left_top = x[1];
            int x_left_down = x[1] + SQUARE_SIZE + 50;

            int y_right_down = y[0] + SQUARE_SIZE + 50;
            int y_right_top = y[0];
            int y_left_top = y[1];
            int y_left_down = y[1] + SQUARE_SIZE + 50;

            // The following is only for squares, not rectangles:
            /*
             * 
             * x_left_top   *  *  *  *
             * *                     *
             * *                     *
             * *                     *
             * *                     *
             * *  *  *  *  *  *  *  x_right_down
             * 
             */
            if ((y_right_top <= x_right_down && y_left_top <= x_left_down) && (y_right_top >= x_right_top && y_left_top >= x_left_top))
                return true;

            else if ((y_right_down <= x_right_down && y_left_top <= x_left_down) && (y_right_down >= x_right_top && y_left_top >= x_left_top))
                return true;

            else if ((y_right_top <= x_right_down && y_left_down <= x_left_down) && (y_right_top >= x_right_top && y_left_down >= x_left_top))
                return true;

            else if ((y_right_down <= x_right_down && y_left_down <= x_left_down) && (y_right_down >= x_right_top && y_left_down >= x_left_top))
                return true;

            else
                return false;
        }

        
    }
}
