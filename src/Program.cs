using System.Configuration;
using System.Threading;

namespace Rebates_Automation
{
    /// <summary>
    /// Starts the Winium driver executable from the Driver setting, runs the MHSBw flow, then stops
    /// the driver.
    /// </summary>
    class Program
    {
        static void Main(string[] args)
        {
            string driver = ConfigurationManager.AppSettings.Get("Driver");
            System.Diagnostics.ProcessStartInfo processInfo = new System.Diagnostics.ProcessStartInfo();
            processInfo.FileName = driver;
            processInfo.CreateNoWindow = false;
            // UseShellExecute must be false to launch the file directly; the server window stays
            // visible.
            processInfo.UseShellExecute = false;
            System.Diagnostics.Process process = new System.Diagnostics.Process();
            process.StartInfo = processInfo;

            process.Start();
            // Gives the server time to start listening before the first session request; too short
            // a wait makes the connection fail.
            Thread.Sleep(2000);
            
            MHSBw MHSBw = new MHSBw();
            try
            {
                MHSBw.AppLaunch();
            }
            finally
            {
                // The driver server does not end by itself; stopping it frees port 9999.
                process.Kill();
                process.WaitForExit();
                process.Dispose();
            }
        }
    }
}
