/*
 * Drives the game through a launched device and checks scoring, level changes and the clocks from
 * the lines the screen lists. Tests reach a level either by tapping Play or by navigating with a
 * query. They tap squares through Phone and move time on with the device's wait command. A level
 * counts as finished once the frame no longer shows a GamePage.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Emulator;
using Xunit;

namespace hybridTest.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Takes the text between the first pair of quotes on the score line, drops its first seven
        /// characters and parses the rest with the invariant culture, so a decimal point reads the
        /// same under any locale.
        /// </summary>
        static double Score(Device device)
        {
            return double.Parse(Phone.Line(device, "scoreBox").Split('"')[1].Substring(7), CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Opens a page as the game's own navigation does, with its query.
        /// </summary>
        static void Open(Device device, string uri)
        {
            device.App.RootFrame.Navigate(new Uri(uri, UriKind.Relative));
            device.Do("show");
        }

        [Fact]
        public void TapsScoreAndMoveTheSquaresAndTheScoreDecays()
        {
            var device = Phone.Start();
            device.Do("tap " + Phone.Number(device, "Play"));

            var before = device.Listed();
            Phone.TapTarget(device);
            Assert.Equal(1, Score(device));
            // Exactly two of the elements listed before the scoring tap are no longer listed after
            // it, and every other element stays.
            Assert.Equal(before.Count - 2, before.Intersect(device.Listed()).Count());

            before = device.Listed();
            string colour = Phone.Line(device, "topRec").Split(' ').Last();
            // Picks the first square whose line lacks the bar's colour, so the tap is a wrong one
            // and takes the score from 1 back to 0.
            device.Do("tap " + Phone.Number(device, Phone.Squares(device).First(line => !line.Contains(colour))));
            Assert.Equal(0, Score(device));
            Assert.Equal(before.Count - 2, before.Intersect(device.Listed()).Count());

            before = device.Listed();
            device.Do("tap " + Phone.Number(device, "Rectangle Black (tap)"));
            Assert.Equal(-1, Score(device));
            // A tap on the black background costs a point but leaves every listed element in
            // place.
            Assert.Equal(before, device.Listed());

            // The score is raised to 6 before waiting, and over 2.1 seconds it must fall by
            // between 0.05 and 0.25 while the time box text changes.
            while (Score(device) < 6)
                Phone.TapTarget(device);
            double score = Score(device);
            string clock = Phone.Line(device, "timeBox");
            device.Do("wait 2.1");
            Assert.InRange(score - Score(device), 0.05, 0.25);
            Assert.NotEqual(clock, Phone.Line(device, "timeBox"));
        }

        [Fact]
        public void FinishingLevelOneOpensLevelTwoWithAYellowSquare()
        {
            var device = Phone.Start();
            device.Do("tap " + Phone.Number(device, "Play"));

            Phone.FinishLevel(device);
            Assert.Matches("\"Finished Level 1 in 00:0\\d:\\d{3}\"", Phone.Line(device, "timeBox"));
            Assert.Equal("TextBlock levelBox \"Starting Level 2\"", Phone.Line(device, "levelBox"));
            Assert.Equal("Rectangle newColor Yellow", Phone.Line(device, "newColor"));
            string time = Regex.Match(Phone.Line(device, "timeBox"), "\\d\\d:\\d\\d:\\d{3}").Value;

            device.Do("wait 4.5");
            var level = Assert.IsType<GamePage>(device.App.RootFrame.Content);
            Assert.Equal(time, level.NavigationContext.QueryString["runningTotalTime"]);
            Phone.TapTarget(device);
            var squares = Phone.Squares(device);
            Assert.Equal(3, squares.Count);
            Assert.Contains(squares, line => line.Contains("Yellow"));
        }

        [Fact]
        public void BackFromTheLevelPageIsNotUndoneByItsTimer()
        {
            var device = Phone.Start();
            Open(device, "/transPage.xaml?lvl=1&time=00:02:000");

            // Back leaves the transition page before its wait runs out, and 4.5 seconds later the
            // menu must still show, so the page's timer must not navigate once the page is left.
            device.Do("back", "wait 4.5");

            Assert.IsType<MainPage>(device.App.RootFrame.Content);
        }

        [Fact]
        public void TotalTimeCarriesSecondsIntoTheNextMinute()
        {
            var device = Phone.Start();
            // The level starts with 59.999 seconds already counted, and the tenth of a second
            // waited pushes the total past a full minute, so the finish text must read 01:0x.
            Open(device, "/GamePage.xaml?level=1&runningTotalTime=00:59:999");
            device.Do("wait 0.1");

            Phone.FinishLevel(device);

            Assert.Matches("\"Finished Level 1 in 01:0\\d:\\d{3}\"", Phone.Line(device, "timeBox"));
        }

        [Fact]
        public void FinishingLevelThreeWins()
        {
            var device = Phone.Start();
            Open(device, "/GamePage.xaml?level=3&runningTotalTime=00:10:000");

            Phone.FinishLevel(device);

            var result = Assert.IsType<WinLose>(device.App.RootFrame.Content);
            Assert.Equal("TextBlock pageTitle \"You Won!\"", Phone.Line(device, "pageTitle"));
            Assert.StartsWith("00:1", result.NavigationContext.QueryString["time"]);
        }

        [Fact]
        public void AMinuteBelowTwelvePointsLoses()
        {
            var device = Phone.Start();
            device.Do("tap " + Phone.Number(device, "Play"));

            // With no taps the score stays below twelve, so 61 seconds end level one in a loss and
            // the result page disables name entry and saving.
            device.Do("wait 61");

            Assert.Equal("TextBlock pageTitle \"You Lost =(\"", Phone.Line(device, "pageTitle"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "playerName"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "saveButton"));
            Assert.StartsWith("01:0", ((WinLose)device.App.RootFrame.Content).NavigationContext.QueryString["time"]);
        }
    }
}
