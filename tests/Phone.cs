using System.Collections.Generic;
using System.IO;
using System.IO.IsolatedStorage;
using System.Linq;
using Emulator;
using Xunit;

// The tests share the app, its dispatcher and the store, so they run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace hybridTest.Tests
{
    /// <summary>
    /// Starts the app as the device does, and reads and taps its screen as a player does.
    /// </summary>
    static class Phone
    {
        /// <summary>
        /// The board as the device lists it on a fresh store.
        /// </summary>
        public const string Seeded = "ListBox lstDisplay"
            + "\n     Kira                     00:35:000"
            + "\n     Milo                     00:45:000"
            + "\n     Petra                    01:00:000"
            + "\n     Jonas                    01:20:000"
            + "\n     Wes                      02:00:000";

        public static Device Start(TextWriter screen = null)
        {
            var device = new Device(screen ?? TextWriter.Null);
            device.Launch();
            return device;
        }

        /// <summary>
        /// The lines the device shows for the page, without their numbers.
        /// </summary>
        public static List<string> Screen(Device device)
        {
            return device.Listed().Select(Device.Describe).ToList();
        }

        /// <summary>
        /// The number the device gives the first element whose line contains text.
        /// </summary>
        public static int Number(Device device, string text)
        {
            int index = Screen(device).FindIndex(line => line.Contains(text));
            Assert.True(index >= 0, text + " is not on the screen");
            return index + 1;
        }

        public static string Line(Device device, string text)
        {
            return Screen(device)[Number(device, text) - 1];
        }

        /// <summary>
        /// The lines of the game's squares, which take a tap and are not the black background.
        /// </summary>
        public static List<string> Squares(Device device)
        {
            return Screen(device).Where(line => line.StartsWith("Rectangle ") && line.EndsWith("(tap)") && !line.Contains("Black")).ToList();
        }

        /// <summary>
        /// Taps the square whose colour the top bar shows.
        /// </summary>
        public static void TapTarget(Device device)
        {
            string colour = Line(device, "topRec").Split(' ').Last();
            device.Do("tap " + Number(device, "Rectangle " + colour + " (tap)"));
        }

        /// <summary>
        /// Taps the top bar's colour until the level's page gives way to the next.
        /// </summary>
        public static void FinishLevel(Device device)
        {
            while (device.App.RootFrame.Content is GamePage)
                TapTarget(device);
        }

        public static void DeleteScores()
        {
            IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication();
            if (store.FileExists("fastTap_highScores.txt"))
                store.DeleteFile("fastTap_highScores.txt");
        }
    }
}
