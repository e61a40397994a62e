/*
 * Opens a blank workbook in the application from the App setting, then goes through the File Tab,
 * Open and Browse steps to submit the literal text Files in the Open dialog.
 */
using System;
using System.Configuration;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Winium;
using OpenQA.Selenium;
using System.Threading;

namespace Rebates_Automation
{
    class Testing
    {
        string App = ConfigurationManager.AppSettings.Get("App");
        string Password = ConfigurationManager.AppSettings.Get("Password");

        private RemoteWebDriver Driver;

        public void AppLaunch()
        {
           
            Console.WriteLine("Started");

            DesiredCapabilities option = new DesiredCapabilities();
            DesktopOptions optionWin = new DesktopOptions();
            option.SetCapability("app", App);
            Driver = new RemoteWebDriver(new Uri("http://localhost:9999"), option);
            Thread.Sleep(2000);
            // Clicked right after the 2 s wait with no try, so if the start screen is not showing
            // yet, the exception leaves AppLaunch before test1 runs.
            Driver.FindElementByName("Blank workbook").Click();
            test1();
            Console.WriteLine("Finished");
            Console.ReadLine();
        }
        
        public void test1()
        {
            try
            {
                Thread.Sleep(3000);
                Driver.FindElementByName("File Tab").Click();
                Driver.FindElementByName("Open").Click();
                Driver.FindElementByName("Browse").Click();
                Thread.Sleep(3000);
                Driver.SwitchTo().ActiveElement();
                Driver.FindElementByClassName("Edit").Click();
                // The literal Files is typed here, and a failure at any step is printed with the
                // same message that MHSBw's openBWFile uses.
                Driver.FindElementByClassName("Edit").SendKeys("Files");
                AutoIt.AutoItX.WinActivate("Open", "");
                AutoIt.AutoItX.ControlClick("Open", "", "Button1", "left", 1);
            }
            catch (Exception ex)
            {
                Console.WriteLine("Open BW File Failed " + ex);

            }
        }
        
    }
}
