// The host's part: starts the app on the phone and reads one command a line from standard input.
// Commands: tap ID, type ID TEXT ("TEXT" keeps spaces), item LIST N, longtap ID | longtap LIST N, tapin LIST N ID,
// dialog ID|TEXT, back, wait [S], quit, push KEY=VALUE..., notification N, scan TEXT, pick PATH,
// facebook [EMAIL|ERROR], wifi [SSID [FREQ]]. The data folder is the first argument, else ALRERIA_PHONE_DATA,
// else ./phone-data.
using System;
using System.IO;
using Android.App;

namespace AlreRia.Phone
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var dataDir = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("ALRERIA_PHONE_DATA") ?? Path.GetFullPath("phone-data");
            Phone.Boot(dataDir);
            Console.Write(Phone.Describe());
            string line;
            while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
            {
                Console.WriteLine("> " + line);
                try
                {
                    Phone.Execute(line);
                }
                catch (Exception e) when (e is ArgumentException || e is FormatException || e is IndexOutOfRangeException || e is InvalidCastException)
                {
                    Console.WriteLine("! " + e.Message);
                }
                Console.Write(Phone.Describe());
            }
            AndroidHost.Shutdown();
        }
    }
}
