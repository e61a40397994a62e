/*
 * Drives a desktop application through a Winium session and opens a file in it. AppLaunch starts
 * the session on the App setting. login signs in through the Add-ins connection dialogs with the
 * Password setting. openBWFile opens the FileName setting through the Open dialog, and
 * ParameterSelect opens the variable dialog and presses one of its buttons. Each step calls the
 * next itself, so a step that fails prints its exception and the chain stops there. All steps
 * share the Driver field, which only AppLaunch sets, and they wait with fixed sleeps instead of
 * polling for windows.
 */
using System;
using System.Configuration;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Winium;
using OpenQA.Selenium;
using System.Threading;

namespace Rebates_Automation
{
    class MHSBw
    {
        string App = ConfigurationManager.AppSettings.Get("App");
        string Password = ConfigurationManager.AppSettings.Get("Password");
        string FileName = ConfigurationManager.AppSettings.Get("FileName");

        private RemoteWebDriver Driver;

        public void AppLaunch()
        {
            Console.WriteLine("Started");

            DesiredCapabilities option = new DesiredCapabilities();
            DesktopOptions optionWin = new DesktopOptions();
            option.SetCapability("app", App);
            // The app capability tells the Winium server which executable to start; the session
            // talks to the driver process that Program starts before this runs.
            Driver = new RemoteWebDriver(new Uri("http://localhost:9999"), option);
            Thread.Sleep(2000);
            login(0);
            Console.WriteLine("Finished");
            // Blocks until Enter is pressed, so Program's finally block, which kills the driver,
            // runs only after that.
            Console.ReadLine();
        }
        private void login(int OpnKey)
        {
            Thread.Sleep(5000);
            // If the main window is not found after the 5 s wait, login returns without any output
            // and none of the later steps run.
            if (Driver.FindElementsByClassName("XLMAIN").Count > 0)
            {
                try
                {
                    Driver.FindElementByClassName("XLMAIN").Click();
                    Driver.FindElementByName("Maximize").Click();
                    Driver.FindElementByName("Add-ins").Click();
                    Driver.FindElementByName("BExConnectionDisconnected").Click();
                    Driver.FindElementByName("00a BELDEVIA HANA").Click();
                    Driver.FindElementByName("OK").Click();
                    Driver.FindElementById("txtPassword").SendKeys(Password);
                    // After the password, the confirm button is found by the name OK when one is
                    // present, otherwise by the id butOk.
                    if (Driver.FindElementsByName("OK").Count > 0)
                    {
                        Driver.FindElementByName("OK").Click();
                    }
                    else
                    {
                        Driver.FindElementById("butOk").Click();
                    }
                    Console.WriteLine(" Login Sucessfull");

                    // Only key 0 continues into openBWFile; any other key ends after the sign-in.
                    switch (OpnKey)
                    {
                        case 0: //Open MHSBw
                            openBWFile();
                            break;


                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Unable to complete Login" + ex);
                }
            }
        }
        private void openBWFile()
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
                // The FileName setting is typed into the first Edit control found, and the AutoIt
                // calls below confirm it by clicking Button1 of the window titled Open.
                Driver.FindElementByClassName("Edit").SendKeys(FileName);
                AutoIt.AutoItX.WinActivate("Open", "");
                AutoIt.AutoItX.ControlClick("Open", "", "Button1", "left", 1);
                Console.WriteLine("BW Openning Successfull");
                ParameterSelect();
            }
            catch (Exception ex)
            {
                Console.WriteLine("Open BW File Failed " + ex);
                
            }
        }
        public void ParameterSelect()
        {
            try
            {
                // Reached only from openBWFile after the file opens; the 3 s sleep below gives the
                // variable dialog time to appear before AutoIt looks for it by title.
                Driver.FindElementByName("Add-ins").Click();
                Driver.FindElementByName("Change Variable Values").Click();
                Thread.Sleep(3000);
                // The dialog is activated first, then waited for at most 10 s, so a window that
                // keeps the focus or a dialog that never opens does not block the run.
                AutoIt.AutoItX.WinActivate("Select Values for Variables", "");
                AutoIt.AutoItX.WinWaitActive("Select Values for Variables", "",10);
                AutoIt.AutoItX.ControlClick("Select Values for Variables", "", "WindowsForms10.BUTTON.app.0.3d904342", "left", 1);
            }
            catch (Exception ex)
            {
                Console.WriteLine(""+ex);
            }
        }
    }
}
