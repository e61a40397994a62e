// Stand-in for Winium.WebDriver's DesktopOptions, which no registry serves: the flows only
// create it, so the class alone stands here.
namespace OpenQA.Selenium.Winium
{
    public class DesktopOptions
    {
    }
}
