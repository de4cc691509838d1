/*
 * Checks the main menu from a launched device. Each of its three buttons must open its page and
 * back must return to the menu. The instructions page must show the rules, and the high score page
 * must list the stored board.
 */
using Xunit;

namespace hybridTest.Tests
{
    public class MenuTests
    {
        [Fact]
        public void MenuOpensEachPageAndBackReturns()
        {
            var device = Phone.Start();
            var menu = device.App.RootFrame.Content;

            device.Do("tap " + Phone.Number(device, "Play"));
            Assert.IsType<GamePage>(device.App.RootFrame.Content);
            device.Do("back");
            // The same menu instance comes back, so back returns to the existing page rather than
            // building a new one.
            Assert.Same(menu, device.App.RootFrame.Content);

            device.Do("tap " + Phone.Number(device, "Instructions"));
            Assert.IsType<Page3>(device.App.RootFrame.Content);
            device.Do("back");

            device.Do("tap " + Phone.Number(device, "High Scores"));
            Assert.IsType<WinLose>(device.App.RootFrame.Content);
            device.Do("back");
            Assert.Same(menu, device.App.RootFrame.Content);
        }

        [Fact]
        public void InstructionsTellHowToPlay()
        {
            var device = Phone.Start();

            device.Do("tap " + Phone.Number(device, "Instructions"));

            // Each check finds the first line holding a short phrase and then asserts on a longer
            // phrase within that same line.
            Assert.Contains("colour of the bar at the top", Phone.Line(device, "Tap the square"));
            Assert.Contains("costs a point", Phone.Line(device, "the background"));
            Assert.Contains("12 points within a minute", Phone.Line(device, "Score"));
            Assert.Contains("three levels", Phone.Line(device, "win"));
        }

        [Fact]
        public void HighScoresFromTheMenuListTheSeededBoardReadOnly()
        {
            // Deleting the score file first makes the board the seeded list rather than one left
            // behind by an earlier test.
            Phone.DeleteScores();
            var device = Phone.Start();

            device.Do("tap " + Phone.Number(device, "High Scores"));

            Assert.Equal("TextBlock pageTitle \"High Scores\"", Phone.Line(device, "pageTitle"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "playerName"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "saveButton"));
            Assert.Equal(Phone.Seeded, Phone.Line(device, "lstDisplay"));
        }
    }
}
