using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Xml.Linq;
using BrilaRa;
using EA;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BrilaRa.Tests
{
    /// <summary>
    /// A repository in a temporary file, opened by the add-in as EA opens it; with sample, it holds
    /// the host example's small model (an information layer diagram "Layer").
    /// </summary>
    public sealed class TestRepository : IDisposable
    {
        private readonly string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".eadb");

        public TestRepository(bool sample = true)
        {
            Repository = new Repository();
            Repository.OpenFile(path);
            if (sample)
            {
                EAHost.Sample.Fill(Repository);
            }
            Addin = new Addin();
            Addin.EA_Connect(Repository);
            Addin.EA_FileOpen(Repository);
        }

        public Repository Repository { get; }
        public Addin Addin { get; }

        public Diagram OpenDiagram(string name = "Layer")
        {
            Diagram diagram = EAHost.Sample.FindDiagram(Repository.Models, name);
            Repository.OpenDiagram(diagram.DiagramID);
            Addin.EA_OnPostOpenDiagram(Repository, diagram.DiagramID);
            return diagram;
        }

        /// <summary>
        /// Clicks a menu item as EA does, after asking for the menu at that location.
        /// </summary>
        public void Click(string item, string location = "MainMenu")
        {
            var header = (string)Addin.EA_GetMenuItems(Repository, location, "");
            Assert.Contains(item, (string[])Addin.EA_GetMenuItems(Repository, location, header));
            Addin.EA_MenuClick(Repository, location, header, item);
        }

        /// <summary>
        /// The values of one column of a query's answer.
        /// </summary>
        public string[] Query(string sql, string column)
        {
            return XDocument.Parse(Repository.SQLQuery(sql)).Descendants("Row").Select(row => row.Element(column).Value).ToArray();
        }

        public Element Element(string name)
        {
            return Repository.GetElementByID(Repository.Storage.Ids("SELECT Object_ID FROM t_object WHERE Name = @p0", name).Single());
        }

        public void Dispose()
        {
            Repository.CloseFile();
            File.Delete(path);
        }

        /// <summary>
        /// Runs action while a timer on the UI thread hands each form that shows up, modal dialogs
        /// and message boxes alike, once to answer.
        /// </summary>
        public static void Answering(Action<Form> answer, Action action)
        {
            var handled = new System.Collections.Generic.HashSet<Form>();
            using (var timer = new Timer { Interval = 100 })
            {
                timer.Tick += (sender, e) =>
                {
                    foreach (Form form in Application.OpenForms.Cast<Form>().Where(form => form.Visible && handled.Add(form)).ToList())
                    {
                        // Answered from the message loop, not inside Tick: a tick that waits on a
                        // nested dialog would keep the timer from ticking again.
                        form.BeginInvoke(answer, form);
                    }
                };
                timer.Start();
                action();
            }
        }

        public static void Click(Form form, string button)
        {
            ((Button)form.Controls.Find(button, true).Single()).PerformClick();
        }
    }
}
