/*
 * Drives the FREDOSAR generation form end to end through the add-in's main menu, against a
 * temporary repository holding the sample model and a fresh destination folder per test. The
 * constructor puts stubs/bin at the front of PATH, so the commands that generation, building,
 * deploying and the network scan start are found there first. Most tests go through Generate,
 * which uses TestRepository.Answering to fill the form, click Generate, read the status box and
 * close every other dialog that appears. Environment variables a test sets are cleared in finally
 * blocks, because they last for the whole test process.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrilaRa.Functions.FredosarCodeGen;
using BrilaRa.Logic;
using EA;
using Xunit;

namespace BrilaRa.Tests
{
    /// <summary>
    /// Generating and building FREDOSAR code from an activity and finding the Pis, with the
    /// stand-ins of stubs/bin (cmd, mvn, arp, the Pi's pscp) on the path.
    /// </summary>
    public class FredosarTests : IDisposable
    {
        /// <summary>
        /// Expected Java lines are joined with the platform newline, so the generated file is
        /// expected to end its lines with Environment.NewLine.
        /// </summary>
        private static readonly string NL = Environment.NewLine;

        /// <summary>
        /// xUnit builds a new instance for each test and calls Dispose after it, so each test gets
        /// its own repository and destination.
        /// </summary>
        private readonly TestRepository test = new TestRepository();
        /// <summary>
        /// The GUID name keeps folders of different runs apart; the folder is created in the
        /// constructor and removed recursively in Dispose.
        /// </summary>
        private readonly string destination = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public FredosarTests()
        {
            // Four levels up from the assembly folder, then stubs/bin; GetFullPath makes the path
            // absolute so the prefix check below compares like with like.
            string stubs = Path.GetFullPath(Path.Combine(DBLogic.AssemblyDirectory, "..", "..", "..", "..", "stubs", "bin"));
            // PATH changes last for the process, so without this check every test instance would
            // prepend the folder again.
            if (!Environment.GetEnvironmentVariable("PATH").StartsWith(stubs))
            {
                Environment.SetEnvironmentVariable("PATH", stubs + Path.PathSeparator + Environment.GetEnvironmentVariable("PATH"));
            }
            Directory.CreateDirectory(destination);
        }

        public void Dispose()
        {
            // The repository file is closed and deleted before the destination tree goes.
            test.Dispose();
            Directory.Delete(destination, true);
        }

        [Fact]
        public void GenerateWritesTheRuleCheckerRecordsItAndBuildsTheJar()
        {
            string selected = null;
            string status = Generate(form =>
            {
                // Read before Generate is clicked: the form preselects the sample's activity,
                // expected to be Night.
                selected = form.Controls.Find("textboxSelected", true).Single().Text;
                ((CheckBox)form.Controls.Find("checkBoxBuild", true).Single()).Checked = true;
            });

            Assert.Equal("Night", selected);
            Assert.Contains("Code Generation for FREDOSAR finished!", status);
            string java = File.ReadAllText(Path.Combine(destination, "bin", "src", "org", "dalvarix", "application", "enosarintro", "RuleChecker.java"));
            // The sample rule: the 'before' branch of the 7:05 time decision sends the push, the
            // 'after' branch only terminates, and each step is logged first.
            Assert.Contains("log(\"checking rule...\");" + NL
                + "if(TimeDecision.before(\"7:05\")) {" + NL
                + "log(\"Sending MobilePushNotification...\");" + NL
                + "MobilePushAction.push(\"Late\", \"Lights off\", 2);" + NL
                + "log(\"Branch terminated\");" + NL
                + "}" + NL
                + "if(TimeDecision.after(\"7:05\")) {" + NL
                + "log(\"Branch terminated\");" + NL
                + "}" + NL, java);
            // Generation also records the written Java file as the only element of the package of
            // that name.
            Package fredosar = EAHost.Sample.FindPackage(test.Repository.Models, "Fredosar Code Generation");
            Assert.Equal(new[] { "RuleChecker.java" }, fredosar.Elements.Cast<Element>().Select(element => element.Name));
            // With Build checked, the build must leave the jar under bin/target.
            Assert.True(File.Exists(Path.Combine(destination, "bin", "target", "rulechecker-1.0.0.jar")));
        }

        [Fact]
        public void WithoutAnActivityTheFormTellsSoAndStaysClosed()
        {
            var shown = new List<Form>();

            // Without the sample the repository has no activity to generate from.
            using (var empty = new TestRepository(sample: false))
            {
                // Every form that shows up is recorded and closed at once, so the menu click
                // returns.
                TestRepository.Answering(form => { shown.Add(form); form.Close(); }, () => empty.Click("Generate Code for &FREDOSAR"));
            }

            // Exactly one form appears, and it is a message rather than the generation form.
            Assert.IsNotType<FredosarCodeForm>(shown.Single());
        }

        [Fact]
        public void AnInvalidGuardIsReportedThroughTheForm()
        {
            // Single throws unless the 7:05 decision has exactly one flow guarded 'before'.
            Connector flow = test.Element("7:05").Connectors.Cast<Connector>().Single(connector => connector.TransitionGuard == "before");
            flow.TransitionGuard = "later";
            // Update stores the changed guard in the repository that generation then reads.
            flow.Update();

            // No options are set, so the status shows only the guard error and no completion.
            string status = Generate(form => { });

            Assert.Contains("ERROR: Invalid guard 'later' used on TimeDecision named '7:05'.", status);
            Assert.DoesNotContain("finished", status);
        }

        [Fact]
        public void AnInvalidIpAddressIsClearedAndNothingIsGenerated()
        {
            string ip = null;

            // The after callback runs once the click is handled, so it sees the IP box as
            // validation left it.
            Generate(form =>
            {
                ((CheckBox)form.Controls.Find("checkboxDeploy", true).Single()).Checked = true;
                // A malformed address with an octet above 255 and only three parts.
                form.Controls.Find("textBoxIp", true).Single().Text = "300.1.1";
            }, form => ip = form.Controls.Find("textBoxIp", true).Single().Text);

            // The bad address is cleared, and the check comes before anything is written, so the
            // destination stays empty.
            Assert.Equal("", ip);
            Assert.Empty(Directory.GetFileSystemEntries(destination));
        }

        [Fact]
        public void GenerateAgainAfterUncheckingDeployOnlyGenerates()
        {
            string status = Generate(form =>
            {
                Control path = form.Controls.Find("textboxPath", true).Single();
                var deploy = (CheckBox)form.Controls.Find("checkboxDeploy", true).Single();
                // The first click has an empty path and Deploy checked; afterwards Deploy and
                // Build are unchecked and the path restored, and Generate's own click must still
                // finish.
                path.Text = "";
                deploy.Checked = true;
                TestRepository.Click(form, "buttonGenerate");
                deploy.Checked = false;
                ((CheckBox)form.Controls.Find("checkBoxBuild", true).Single()).Checked = false;
                path.Text = destination;
            });

            Assert.Contains("Code Generation for FREDOSAR finished!", status);
            // No build was asked for the second time, so no target folder exists.
            Assert.False(Directory.Exists(Path.Combine(destination, "bin", "target")));
        }

        [Fact]
        public void DeployCopiesTheBuiltJarToThePiAndReportsAFailedBuild()
        {
            string pi = Path.Combine(destination, "pi");
            // Deployed files are checked under this root, in a folder per target address.
            Environment.SetEnvironmentVariable("FREDOSAR_PI_ROOT", pi);
            try
            {
                // Shared by both runs: output goes to destination/out, with Deploy checked and a
                // target address.
                Action<Form> deploy = form =>
                {
                    form.Controls.Find("textboxPath", true).Single().Text = Path.Combine(destination, "out");
                    ((CheckBox)form.Controls.Find("checkboxDeploy", true).Single()).Checked = true;
                    form.Controls.Find("textBoxIp", true).Single().Text = "192.0.2.20";
                };
                // The chosen output folder must exist before the first run.
                Directory.CreateDirectory(Path.Combine(destination, "out"));
                Assert.Contains("Success: Code deployed to FREDOSAR!", Generate(deploy));
                // The file on the target is named after the activity.
                Assert.True(File.Exists(Path.Combine(pi, "192.0.2.20", "home", "pi", "Night.jar")));

                // A source in the chosen folder that does not compile makes the Maven build fail.
                Directory.Delete(Path.Combine(destination, "out"), true);
                Directory.Delete(pi, true);
                string java = Path.Combine(destination, "out", "bin", "src", "Broken.java");
                Directory.CreateDirectory(Path.GetDirectoryName(java));
                // The missing closing brace keeps this file from compiling.
                File.WriteAllText(java, "class Broken {");
                string status = Generate(deploy);
                Assert.Contains("ERROR: Code could not be deployed to FREDOSAR!", status);
                Assert.DoesNotContain("Success", status);
                // The failed build stops the run before any copy, so the deleted root is not
                // recreated.
                Assert.False(Directory.Exists(pi));
            }
            finally
            {
                // Cleared so later tests do not deploy under this root.
                Environment.SetEnvironmentVariable("FREDOSAR_PI_ROOT", null);
            }
        }

        [Fact]
        public void FindIpListsThePisOfTheArpTable()
        {
            string table = Path.Combine(destination, "arp");
            // Written in the column layout of the arp output; the scan reads the file that
            // ARP_TABLE names.
            File.WriteAllText(table, "IP address       HW type     Flags       HW address            Mask     Device\n"
                + "192.0.2.1        0x1         0x2         02:fc:00:00:00:05     *        eth0\n"
                + "192.0.2.20       0x1         0x2         B8:27:EB:12:34:56     *        eth0\n");
            Environment.SetEnvironmentVariable("ARP_TABLE", table);
            try
            {
                var fredosarForm = new FredosarCodeForm();
                var findIpForm = new FindIpForm { Toolbox = test.Addin, fredosarForm = fredosarForm };
                findIpForm.scanNetwork();

                // showIps is expected to report true once the scan found an address.
                Assert.True(findIpForm.showIps());
                // Only the second row's address is listed; the first row is filtered out by its
                // hardware address.
                Assert.Equal(new[] { "192.0.2.20" }, ((ListBox)findIpForm.Controls.Find("listBoxIps", true).Single()).Items.Cast<string>());
                // Clicking Select hands the chosen address to the form set as fredosarForm.
                TestRepository.Answering(form => TestRepository.Click(form, "buttonSelect"), () => findIpForm.ShowDialog());
                Assert.Equal("192.0.2.20", fredosarForm.Controls.Find("textBoxIp", true).Single().Text);
            }
            finally
            {
                Environment.SetEnvironmentVariable("ARP_TABLE", null);
            }
        }

        /// <summary>
        /// Opens the form from the menu, sets the destination, lets set choose, clicks Generate
        /// (cancelling the hints) and gives back the status text.
        /// </summary>
        private string Generate(Action<Form> set, Action<Form> after = null)
        {
            string status = null;
            TestRepository.Answering(form =>
            {
                // Message boxes and hint dialogs are closed unanswered.
                if (!(form is FredosarCodeForm))
                {
                    form.Close();
                    return;
                }
                // Set before set runs, so a test can override the destination.
                form.Controls.Find("textboxPath", true).Single().Text = destination;
                set(form);
                // PerformClick runs the handler synchronously, so the status read next holds its
                // result.
                TestRepository.Click(form, "buttonGenerate");
                status = form.Controls.Find("textboxStatus", true).Single().Text;
                after?.Invoke(form);
                // Closing ends the modal loop, so the menu click, and with it Answering, returns.
                form.Close();
            }, () => test.Click("Generate Code for &FREDOSAR"));
            // Stays null if the generation form never showed.
            return status;
        }
    }
}
