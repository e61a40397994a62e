using System;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Text;
using System.Threading;
using Xunit;

namespace Rebates_Automation.Tests
{
    /// <summary>
    /// Hosts the desktop driver stand-in that the Driver setting names for the whole run, from the
    /// repository root, and keeps what it prints; the copy that Program starts finds the port taken.
    /// </summary>
    public class DriverHost : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(AppContext.BaseDirectory, "../../../.."));
        private readonly StringBuilder record = new StringBuilder();
        private readonly Process driver;

        public DriverHost()
        {
            driver = Start(ConfigurationManager.AppSettings.Get("Driver"), record);
            Shows("listening");
        }

        public string Record
        {
            get { lock (record) { return record.ToString(); } }
        }

        /// <summary>
        /// Whether the stand-in prints the text within 10 s: its output arrives after its answers.
        /// </summary>
        public bool Shows(string text)
        {
            for (int tries = 0; tries < 100 && !Record.Contains(text); tries++)
            {
                Thread.Sleep(100);
            }
            return Record.Contains(text);
        }

        /// <summary>
        /// Starts a built program from the repository root with its standard input closed.
        /// </summary>
        public static Process Start(string file, StringBuilder output)
        {
            ProcessStartInfo info = new ProcessStartInfo(Path.Combine(Root, file));
            info.WorkingDirectory = Root;
            info.RedirectStandardInput = true;
            info.RedirectStandardOutput = true;
            Process process = Process.Start(info);
            process.OutputDataReceived += (sender, line) => { lock (output) { output.AppendLine(line.Data); } };
            process.BeginOutputReadLine();
            process.StandardInput.Close();
            return process;
        }

        public void Dispose()
        {
            driver.Kill();
            driver.WaitForExit();
        }
    }

    // One class, so that the tests that share port 9999 run one at a time.
    public class FlowTests : IClassFixture<DriverHost>
    {
        private readonly DriverHost host;

        public FlowTests(DriverHost host)
        {
            this.host = host;
            Console.SetIn(new StringReader(""));
        }

        [Fact]
        public void ProgramSignsInOpensTheWorkbookAndTheVariableDialog()
        {
            StringBuilder output = new StringBuilder();
            using (Process program = DriverHost.Start("src/bin/Debug/net10.0/Rebates_Automation", output))
            {
                if (!program.WaitForExit(60000))
                {
                    program.Kill(true);
                }
                program.WaitForExit();
            }
            string printed = output.ToString();
            int at = 0;
            foreach (string line in new[] { "Started", "Login Sucessfull", "Button1", "BW Openning Successfull", "WindowsForms10.BUTTON.app.0.3d904342", "Finished" })
            {
                at = printed.IndexOf(line, at);
                Assert.True(at >= 0, "missing in order: " + line + "\n" + printed);
            }
            Assert.True(host.Shows("Type \"" + ConfigurationManager.AppSettings.Get("Password") + "\" into txtPassword"), host.Record);
            Assert.True(host.Shows("Type \"" + ConfigurationManager.AppSettings.Get("FileName") + "\" into File name:"), host.Record);
        }

        [Fact]
        public void TechRebatesTypesTheCustomerNumber()
        {
            new TechRebates().AppLaunch();

            Assert.True(host.Shows("Type \"2351344\" into mTree"), host.Record);
        }

        [Fact]
        public void TestCaseClicksValueHelp()
        {
            new TestCase().AppLaunch();

            Assert.True(host.Shows("Click cmdValueHelp"), host.Record);
        }
    }
}
