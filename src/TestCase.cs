/*
 * Starts a desktop application through a remote driver on a local endpoint, using the app path
 * from configuration, then runs one UI step and prints any failure to the console.
 */
using System;
using OpenQA.Selenium;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Winium;
using System.IO;
using System.Configuration;

namespace Rebates_Automation
{
    public class TestCase
    {
        String App = ConfigurationManager.AppSettings.Get("App");
        String Password = ConfigurationManager.AppSettings.Get("Password");
        private RemoteWebDriver Driver;
        private StreamWriter Writer;

        public void AppLaunch()
        {
            Console.WriteLine("Started");
            DesiredCapabilities Cap = new DesiredCapabilities();
            DesktopOptions Opt = new DesktopOptions();
            Cap.SetCapability("app", App);
            // StartTest relies on Driver being set here first.
            Driver = new RemoteWebDriver(new Uri("http://localhost:9999"), Cap);
            StartTest();
            Console.WriteLine("Finished");
            Console.ReadLine();
        }
        public void StartTest()
        {
            try
            {
                // FindElements returns an empty list rather than throwing, so the count picks a
                // branch without an exception.
                if (Driver.FindElementsByName("cmdValueHelp").Count > 0)
                {
                    Driver.FindElementByName("cmdValueHelp").Click();
                }
                else
                {
                    Driver.FindElementByName("Edit1").SendKeys("1223");
                }
            }
            catch (Exception E)
            {
                // Failures are printed, not rethrown, so AppLaunch still prints Finished.
                Console.WriteLine("Test Failed" + E);
            }
        }
    }
}
