// The start: the phone on the console. It launches the app, then reads the user's commands from
// standard input while the timers run, and ends at the end of its input.
using System;
using System.Threading;

namespace Emulator
{
    public static class Program
    {
        public static int Main()
        {
            var device = new Device(Console.Out);
            Console.WriteLine("hybridTest on the phone stand-in; " + Device.Commands);
            var reader = new Thread(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                    device.Send(line);
                device.EndInput();
            });
            reader.IsBackground = true;
            try
            {
                device.Launch();
                reader.Start();
                device.Run();
                return 0;
            }
            catch (Exception e)
            {
                Console.WriteLine("The app stopped: " + e);
                return 1;
            }
        }
    }
}
