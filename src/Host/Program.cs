/*
 * Starts the back end from a data file named by the first argument or by the DataFile setting;
 * Build, Initialize and Open must run in that order, and the process then waits for Ctrl+C.
 */
using System;
using System.Configuration;
using System.Threading;
using RalmeNo.ControlService.Stub;

namespace RalmeNo.ControlPanel.Host
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string dataFile = args.Length > 0 ? args[0] : ConfigurationManager.AppSettings["DataFile"];
            ControlPanelHost host = ControlPanelHost.Build(ControlServiceRecords.Load(dataFile));
            host.Initialize();
            foreach (string address in host.Open(ConfigurationManager.AppSettings["BaseAddress"]))
            {
                Console.WriteLine(address);
            }
            Console.WriteLine("Control panel back end started; Ctrl+C stops it.");
            var stopped = new ManualResetEvent(false);
            // Setting Cancel keeps the process alive after Ctrl+C, so the wait ends normally and
            // Dispose runs.
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stopped.Set(); };
            stopped.WaitOne();
            host.Dispose();
        }
    }
}
