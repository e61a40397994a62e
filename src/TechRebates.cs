/*
 * Signs in to the desktop application started from the App setting and fills the variable dialog
 * of a query. AppLaunch opens the Winium session, and login works through the Add-ins connection
 * dialogs with the Password setting. OpenQuery opens a query from whichever start screen is
 * showing, and SetCustomerNo steps through the variable dialog with keystrokes and enters a fixed
 * value. Each method calls the next itself and prints any exception instead of rethrowing it, so a
 * failure ends the chain. The public Driver field is set only by AppLaunch, so the public methods
 * need it called first.
 */
using System;
using System.Configuration;
using OpenQA.Selenium.Remote;
using OpenQA.Selenium.Winium;
using OpenQA.Selenium;
using System.Threading;
using OpenQA.Selenium.Interactions;

namespace Rebates_Automation
{
    public class TechRebates
    {
        string App = ConfigurationManager.AppSettings.Get("App");
        string Password = ConfigurationManager.AppSettings.Get("Password");

        public RemoteWebDriver Driver;

        public void AppLaunch()
        {
            Console.WriteLine("Started");

            DesiredCapabilities option = new DesiredCapabilities();
            DesktopOptions optionWin = new DesktopOptions();
            option.SetCapability("app", App);
            Driver = new RemoteWebDriver(new Uri("http://localhost:9999"), option);
            Thread.Sleep(2000);
            login(0);
            Console.WriteLine("Finished");
            Console.ReadLine();
        }
        public void login(int OpnKey)
        {
            Thread.Sleep(5000);
            // This lookup sits outside the try, so calling login before AppLaunch has set Driver
            // throws out of the method instead of being printed.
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
                    if (Driver.FindElementsByName("OK").Count > 0)
                    {
                        Driver.FindElementByName("OK").Click();
                    }
                    else
                    {
                        Driver.FindElementById("butOk").Click();
                    }
                    Console.WriteLine(" Login Sucessfull");
                    
                    switch (OpnKey)
                    {
                        case 0: //TechRebates
                            OpenQuery();
                            break;
                        
                        
                    }
                }
                catch (Exception ex)
                {
                    Console.WriteLine("Unable to complete Login" + ex);
                }
            }
        }
        public void OpenQuery()
        {
            try
            {
                // The two checks are independent: if both the System Information and History
                // elements are present, both branches run in that order, and SetCustomerNo runs
                // even when neither is found.
                if (Driver.FindElementsByName("System Information").Count > 0) //New Opening
                {
                    Driver.FindElementByName("Open").Click();
                    Driver.FindElementByName("Open Query...").Click();
                }
                if (Driver.FindElementsByName("History").Count > 0) //Already Opened Windows
                {
                    Driver.FindElementByName("History").Click();
                    Driver.FindElementById("btnOK").Click();
                }
                SetCustomerNo();
            }
            catch (Exception ex)
            {
                Console.WriteLine( " Unable to Open Query"+ex);
                
            }
        }
        private void SetCustomerNo()
        {
            try
            {
                // The fixed 10 s wait gives the variable dialog time to open after the query is
                // chosen.
                Thread.Sleep(10000);
                AutoIt.AutoItX.WinActivate("Select Values for Variables", "");
                Actions actions = new Actions(Driver);
               
                // AutoIt sends keys to whichever window has focus, so the six Tabs and the Enter
                // reach the dialog only if the activation above succeeded; the number of Tabs
                // decides which control receives the Enter.
                AutoIt.AutoItX.Send("{Tab}");
                AutoIt.AutoItX.Send("{Tab}");
                AutoIt.AutoItX.Send("{Tab}");
                AutoIt.AutoItX.Send("{Tab}");
                AutoIt.AutoItX.Send("{Tab}");
                AutoIt.AutoItX.Send("{Tab}");
                AutoIt.AutoItX.Send("{Enter}");
                Thread.Sleep(2000);
           
                // More >> is clicked only when it is shown, and the value is entered only when the
                // mTree control exists; without that control the method ends without entering
                // anything or printing.
                if (Driver.FindElementsByName("More >>").Count > 0)
                {
                    Driver.FindElementByName("More >>").Click();
                }
                //Set PraramValue
                if (Driver.FindElementsById("mTree").Count > 0)
                {
                    Driver.FindElementById("mTree").Click();
                    Driver.FindElementById("mTree").SendKeys("2351344");
                    Driver.FindElementByName("OK").Click();
                    
                    Thread.Sleep(5000);
                }
                   }
            catch (Exception ex)
            {
                Console.WriteLine("Unable to Set ParaMeters"+ex);
                
            }
        }
                
    }
}
