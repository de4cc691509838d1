/*
 * Exercises the result page of a won game: entering a name, saving it into the five-place board,
 * keeping it across a new device, and the prompt shown before leaving without saving. Won clears
 * the score file and navigates straight to the page with a given time, so each test begins from
 * the seeded board. Save types into the name box and taps the save button in one command.
 */
using System;
using System.IO;
using Emulator;
using Xunit;

namespace hybridTest.Tests
{
    public class ResultTests
    {
        /// <summary>
        /// Opens the result page of a won game on a fresh board, as the level-3 finish does.
        /// </summary>
        static Device Won(string time, TextWriter screen = null)
        {
            Phone.DeleteScores();
            var device = Phone.Start(screen);
            device.App.RootFrame.Navigate(new Uri("/WinLose.xaml?win=true&clicks=40&time=" + time, UriKind.Relative));
            device.Do("show");
            return device;
        }

        static void Save(Device device, string name)
        {
            device.Do("type " + Phone.Number(device, "playerName") + " " + name, "tap " + Phone.Number(device, "saveButton"));
        }

        [Fact]
        public void AHighScoreIsSavedAtItsRankAndKeptAcrossARestart()
        {
            var device = Won("00:50:000");
            Assert.EndsWith("(focused)", Phone.Line(device, "playerName"));

            // A name made only of spaces saves nothing, so the board stays seeded and the button
            // stays enabled for another try.
            Save(device, "   ");
            Assert.Equal(Phone.Seeded, Phone.Line(device, "lstDisplay"));
            Assert.DoesNotContain("(disabled)", Phone.Line(device, "saveButton"));

            // A time of 00:50:000 ranks between 00:45:000 and 01:00:000, so Ana takes third place
            // and the last seeded entry drops off, keeping five rows.
            Save(device, "Ana");
            string saved = "ListBox lstDisplay"
                + "\n     Kira                     00:35:000"
                + "\n     Milo                     00:45:000"
                + "\n     Ana                      00:50:000"
                + "\n     Petra                    01:00:000"
                + "\n     Jonas                    01:20:000";
            Assert.Equal(saved, Phone.Line(device, "lstDisplay"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "playerName"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "saveButton"));

            // A fresh device reads the same board, so the save reached the store.
            device = Phone.Start();
            device.Do("tap " + Phone.Number(device, "High Scores"));
            Assert.Equal(saved, Phone.Line(device, "lstDisplay"));
        }

        /// <summary>
        /// A tie is placed after the stored time, so a tie with the last entry falls off the board
        /// and leaves it unchanged.
        /// </summary>
        [Theory]
        [InlineData("00:45:000", "ListBox lstDisplay\n     Kira                     00:35:000\n     Milo                     00:45:000\n     Ana                      00:45:000\n     Petra                    01:00:000\n     Jonas                    01:20:000")]
        [InlineData("02:00:000", Phone.Seeded)]
        public void ATimeEqualToAStoredOneGoesAfterItOrNowhere(string time, string board)
        {
            var device = Won(time);

            Save(device, "Ana");
            device = Phone.Start();
            device.Do("tap " + Phone.Number(device, "High Scores"));

            Assert.Equal(board, Phone.Line(device, "lstDisplay"));
        }
    

        [Fact]
        public void LeavingAnUnsavedHighScoreAsksFirst()
        {
            var screen = new StringWriter();
            var device = Won("00:50:000", screen);

            // The dialog text is written to the screen writer, and cancelling keeps the page with
            // saving still possible.
            device.Do("tap " + Phone.Number(device, "Main Menu"), "cancel");
            Assert.Contains("[Want to skip saving?]", screen.ToString());
            Assert.IsType<WinLose>(device.App.RootFrame.Content);
            Assert.DoesNotContain("(disabled)", Phone.Line(device, "saveButton"));

            device.Do("tap " + Phone.Number(device, "Play Again"), "ok");
            Assert.IsType<GamePage>(device.App.RootFrame.Content);
            Phone.TapTarget(device);
            // Two squares after one correct tap show the game restarted at level one.
            Assert.Equal(2, Phone.Squares(device).Count);

            device = Won("00:50:000");
            Save(device, "Ana");
            // Once the score is saved, the menu button gets no dialog answer and the menu opens.
            device.Do("tap " + Phone.Number(device, "Main Menu"));
            Assert.IsType<MainPage>(device.App.RootFrame.Content);
        }

        [Fact]
        public void BackToTheResultPageDisablesSaving()
        {
            var device = Won("00:50:000");
            device.Do("tap " + Phone.Number(device, "Play Again"), "ok");

            // Back from the new game returns to the result page, which then disables name entry
            // and saving.
            device.Do("back");

            Assert.IsType<WinLose>(device.App.RootFrame.Content);
            Assert.EndsWith("(disabled)", Phone.Line(device, "playerName"));
            Assert.EndsWith("(disabled)", Phone.Line(device, "saveButton"));
        }
    }
}
