/*
 * Lists the activity diagrams in the Enterprise Architect repository, lets the user pick one plus
 * a destination folder, and passes them with the build and deploy choices to FredosarCodeGen. The
 * caller sets Toolbox and then calls initFredosarCodeGen, which fills ActivityList and binds it to
 * the list box. A Generate click copies the checkboxes into fields, resolves the selected diagram,
 * validates input, may ask about deployment, recreates the FREDOSAR package and starts generation.
 * The generator and FindIpForm get this form and can report back through the public methods: log
 * messages, progress steps and the IP. Whether the result box shows SUCCESS or FAILURE depends
 * only on the text collected in the status log.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows.Forms;
using System.Drawing;
using System.Text.RegularExpressions;
using BrilaRa.Functions.FredosarCodeGen;
using EA;
using BrilaRa.Functions.FredosarCodeGen.Deployment;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Logic;
using Toolbox.Core.Helpers;
using DialogResult = System.Windows.Forms.DialogResult;

namespace BrilaRa.Functions.FredosarCodeGen {
    public partial class FredosarCodeForm : Form {
    
        /// <summary>
        /// Must be set before initFredosarCodeGen, because Repository and Logger are both read
        /// through it on every access.
        /// </summary>
        public IToolboxInfo Toolbox { get; set; }

        private Repository Repository => Toolbox.AddIn.App.Repository;

        private Logger Logger => Toolbox.Logger;

        /// <summary>
        /// Created in the constructor and used as the list box DataSource, so items added here
        /// appear in the list. It holds only diagrams whose package is not named "impl".
        /// </summary>
        private ObservableCollection<IDualElement> ActivityList { get; }

        /// <summary>
        /// Every repository element of type "Activity", before the "impl" filter is applied.
        /// </summary>
        private List<IDualElement> DiagramList;

        /// <summary>
        /// Assigned only when generateFredosarPackage creates a new package.
        /// </summary>
        private Package fredosarPackage;

        /// <summary>
        /// Set by getSelectedDiagram, which keeps the earlier value when no name matches.
        /// </summary>
        private IDualElement selectedDiagram;

        /// <summary>
        /// Copied from the text box only after checkIp accepts it; getIp returns this copy, not the
        /// live text.
        /// </summary>
        private string ip;

        private string password;

        /// <summary>
        /// The three flags record the checkbox states when Generate is clicked; showHint may later
        /// change deploy and deployToRepo.
        /// </summary>
        private bool deploy;

        private bool deployToRepo;

        private bool build;

        public FredosarCodeForm(){
            InitializeComponent();
            this.ActivityList = new ObservableCollection<IDualElement>();
        }

        /// <summary>
        /// When no diagram is found, the user is told and the form is closed. The list box binding
        /// below still runs.
        /// </summary>
        public void initFredosarCodeGen()
        {
            this.addLogMessage("Searching for Activity Diagrams...");
            this.searchActivityDiagrams();

            if (this.ActivityList.Count == 0)
            {
                MessageBox.Show(
                    "At least one Activity Diagram is necessary for a successful code generation.",
                    "Generate Code for FREDOSAR", MessageBoxButtons.OK, MessageBoxIcon.Information);
                this.Close();
            }
            else
            {
                this.addLogMessage("found all Activity Diagrams in project" + Environment.NewLine);
            }
            this.listboxActivityDiag.DisplayMember = "Name";
            this.listboxActivityDiag.DataSource = this.ActivityList;

        }

        public string getIp()
        {
            return ip;
        }

        public string getPassword()
        {
            return password;
        }

        /// <summary>
        /// Writes only the text box. The ip field is updated on the next generateAndDeploy.
        /// </summary>
        public void setIp(string ip)
        {
            this.textBoxIp.Text = ip;
        }

        private void buttonBrowse_Click(object sender, EventArgs e)
        {
            if (this.folderBrowserDialog.ShowDialog() == DialogResult.OK)
            {
                this.textboxPath.Text = this.folderBrowserDialog.SelectedPath;
            }
        }

        /// <summary>
        /// The flags are read before the hints, so a "Yes" or "No" in showHint sets both the
        /// checkbox and its flag.
        /// </summary>
        private void buttonGenerate_Click(object sender, EventArgs e) {
            this.deploy = this.checkboxDeploy.Checked;
            this.deployToRepo = this.checkBoxDeployRepo.Checked;
            this.build = this.checkBoxBuild.Checked;

            this.getSelectedDiagram();

            if (this.validArguments())
            {
                if (!this.deployToRepo)
                {
                    this.showHint(
                        "\"Deploy to Repository\" is not selected. Should the code be deployed to the FREDOSAR Repository?");
                }
                if (!this.deploy)
                {
                    this.showHint(
                        "\"Deploy to Raspberry Pi\" is not selected. Should the code be deployed to the FREDOSAR Raspberry Pi?");
                }

                // This warning does not stop the flow. generateAndDeploy then runs, and checkIp
                // rejects the empty text.
                if (this.deploy && string.IsNullOrEmpty(this.textBoxIp.Text))
                {
                    this.showWarning("Please enter the IP Address of the Raspberry Pi!");
                }

                if (this.deploy)
                {
                    this.generateAndDeploy();
                }
                else
                {
                    this.generate();
                }
            }
        }

        /// <summary>
        /// The new form receives this form as fredosarForm, so it can call back into it. It is
        /// shown only when showIps returns true.
        /// </summary>
        private void buttonFindIp_Click(object sender, EventArgs e)
        {
            FindIpForm findIpForm = new FindIpForm {Toolbox = this.Toolbox, fredosarForm = this};
            findIpForm.scanNetwork();

            if(findIpForm.showIps())
            {
                findIpForm.Show();
            }
        }

        /// <summary>
        /// An invalid IP clears the text box and skips generation entirely, so ip and password keep
        /// their old values.
        /// </summary>
        private void generateAndDeploy()
        {
            if (checkIp())
            {
                ip = this.textBoxIp.Text;
                password = this.textBoxPassword.Text;
                generate();
            }
            else
            {
                showWarning("Please enter a valid IP Address!");
                textBoxIp.Text = null;
            }
        }

        /// <summary>
        /// Controls are disabled first so no input can change while generating. The package is
        /// rebuilt before the generator receives it. The template path is AssemblyDirectory
        /// followed by the template-folder constant.
        /// </summary>
        private void generate()
        {
            this.disableElements();
            this.generateFredosarPackage();

            FredosarCodeGen fredosarCodeGen = new FredosarCodeGen(this.Toolbox,
                this.Toolbox.Info.AssemblyDirectory + CoSimulation.Constants.fredosarTemplateFolder,
                this
                );

            fredosarCodeGen.generateCode(this.fredosarPackage, this.selectedDiagram, this.textboxPath.Text, deploy, deployToRepo, build);
        }

        private void listboxActivityDiag_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.textboxSelected.Text = this.listboxActivityDiag.GetItemText(this.listboxActivityDiag.SelectedItem);
        }

        /// <summary>
        /// Checking deploy forces "Build generated code" on and locks it. Unchecking re-enables the
        /// build box but leaves it checked.
        /// </summary>
        private void checkboxDeploy_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkboxDeploy.Checked)
            {
                this.textBoxIp.Enabled = true;
                this.textBoxPassword.Enabled = true;
                this.label2.Enabled = true;
                this.label3.Enabled = true;
                this.buttonFindIp.Enabled = true;
                this.checkBoxBuild.Enabled = false;
                this.checkBoxBuild.Checked = true;
            }
            else
            {
                this.textBoxIp.Enabled = false;
                this.textBoxPassword.Enabled = false;
                this.label2.Enabled = false;
                this.label3.Enabled = false;
                this.buttonFindIp.Enabled = false;
                this.checkBoxBuild.Enabled = true;
            }
        }

        /// <summary>
        /// The same build lock as for Raspberry Pi deployment, driven here by the repository
        /// checkbox.
        /// </summary>
        private void checkBoxDeployRepo_CheckedChanged(object sender, EventArgs e)
        {
            if (this.checkBoxDeployRepo.Checked)
            {
                this.checkBoxBuild.Enabled = false;
                this.checkBoxBuild.Checked = true;
            }
            else
            {
                this.checkBoxBuild.Enabled = true;
            }
        }

        /// <summary>
        /// Matches by the displayed name. With duplicate names, the last matching element in
        /// ActivityList wins.
        /// </summary>
        private void getSelectedDiagram()
        {
            foreach (IDualElement currentElement in this.ActivityList)
            {
                if (currentElement.Name.Equals(this.listboxActivityDiag.GetItemText(this.listboxActivityDiag.SelectedItem)))
                {
                    this.selectedDiagram = currentElement;
                }
            }
        }

        private void disableElements()
        {
            this.buttonGenerate.Enabled = false;
            this.buttonBrowse.Enabled = false;
            this.listboxActivityDiag.Enabled = false;
            this.checkboxDeploy.Enabled = false;
            this.checkBoxDeployRepo.Enabled = false;
            this.textBoxIp.Enabled = false;
            this.textBoxPassword.Enabled = false;
            this.label2.Enabled = false;
            this.label3.Enabled = false;
            this.buttonFindIp.Enabled = false;
            this.checkBoxBuild.Enabled = false;
        }

        private void searchActivityDiagrams()
        {
            this.DiagramList = this.Repository.ExtractElementsByType<IDualElement>("Activity");

            this.findActivityDiagrams();
        }

        /// <summary>
        /// The owning package is looked up by PackageID. Elements in a package named exactly "impl"
        /// are skipped, and every other element is added and logged.
        /// </summary>
        private void findActivityDiagrams()
        {
            foreach (IDualElement currentElement in this.DiagramList)
            {
                if (this.Repository.GetPackageByID(currentElement.PackageID).Name != "impl")
                {
                    this.ActivityList.Add(currentElement);
                    this.addLogMessage("found Activity Diagram \"" + currentElement.Name + "\" within Package \" " +
                        this.Repository.GetPackageByID(currentElement.PackageID).Name + "\"");
                }
            }
        }

        /// <summary>
        /// Only direct children of the first model root are searched, and the first package with
        /// the FREDOSAR name is used. An existing package is deleted, and removeOldClasses returns
        /// false on success, so the second block creates a fresh package. If deletion finds
        /// nothing, the flag stays true and no new package is made.
        /// </summary>
        private void generateFredosarPackage()
        {
            Collection rootPackages = ((Package) this.Repository.Models.GetAt(0)).Packages;
             bool packageAlreadyExists = false;
            Package  packageOld = null;

            foreach (Package currentPackage in rootPackages)
            {
                if (currentPackage.Name.Equals(CoSimulation.Constants.packageNameFredosar))
                {
                    packageAlreadyExists = true;
                    packageOld = currentPackage;
                    break;
                }
            }

            if (packageAlreadyExists)
            {
                packageAlreadyExists = this.removeOldClasses(packageOld);
                // Refreshes the model view so the deleted package no longer appears.
                Repository.RefreshModelView(0);

                this.addLogMessage("Old data has been removed.");
            }
            if (!packageAlreadyExists)
            {
                this.fredosarPackage =
                    (Package) ((Package) this.Repository.Models.GetAt(0)).Packages.AddNew(CoSimulation.Constants.packageNameFredosar, null);
                // Update saves the new package, and the Refresh after it reloads the root's
                // Packages collection.
                fredosarPackage.Update();
                ((Package) this.Repository.Models.GetAt(0)).Packages.Refresh();

                this.addLogMessage("New Package: \"" + CoSimulation.Constants.packageNameFredosar + "\" has been created." +
                                   Environment.NewLine);

                // Counts as one of the 20 progress steps set as Maximum in the designer.
                this.progressBar.Value += 1;
            }
        }

        /// <summary>
        /// Finds the package by PackageID in its parent's Packages collection and deletes it by
        /// index. The index is a short because Enterprise Architect collections take short indexes.
        /// Returns false once it has deleted the package, and true if no entry matched.
        /// </summary>
        private bool removeOldClasses(Package rootPackage)
        {
            bool packageAlreadyExists = true;

            Package parentPackage = this.Repository.GetPackageByID(rootPackage.ParentID);

            for (short i = 0; i < parentPackage.Packages.Count; i++)
            {
                if (parentPackage.Packages.GetAt(i).PackageID == rootPackage.PackageID)
                {
                    parentPackage.Packages.Delete(i);
                    parentPackage.Update();
                    packageAlreadyExists = false;
                    break;
                }
            }
            return packageAlreadyExists;
        }

        public void showWarning(string warning)
        {
            MessageBox.Show(warning,"Warning",MessageBoxButtons.OK,MessageBoxIcon.Warning);
        }

        private void showHint(string hintMessage)
        {
            // The flag to change is chosen by substring: "Raspberry" drives deploy and
            // "Repository" drives deployToRepo, so the message texts must keep these words. Cancel
            // changes nothing. Setting Checked also fires the CheckedChanged handlers, which
            // update the IP controls and the build checkbox.
            DialogResult result =  MessageBox.Show(hintMessage, "Attention",MessageBoxButtons.YesNoCancel ,MessageBoxIcon.Question);
            if (result == DialogResult.Yes)
            {
                if (hintMessage.Contains("Raspberry"))
                {
                    this.checkboxDeploy.Checked = true;
                    this.deploy = true;
                }
                if (hintMessage.Contains("Repository"))
                {
                    this.checkBoxDeployRepo.Checked = true;
                    this.deployToRepo = true;
                }
            }
            else if (result == DialogResult.No)
            {
                if (hintMessage.Contains("Raspberry"))
                {
                    this.checkboxDeploy.Checked = false;
                    this.deploy = false;
                }
                if (hintMessage.Contains("Repository"))
                {
                    this.checkBoxDeployRepo.Checked = false;
                    this.deployToRepo = false;
                }
            }
        }

        private bool validArguments()
        {
            bool isValid = true;
            // Only emptiness is checked here. The folder itself is not tested.
            if (this.textboxPath.Text.Length == 0)
            {
                this.showWarning("Please select a path to save the generated FREDOSAR code!");
                isValid = false;
            }
            return isValid;
        } 

        private bool checkIp()
        {
            string patternIP = @"^(([01]?\d?\d|2[0-4]\d|25[0-5])\.){3}([01]?\d?\d|2[0-4]\d|25[0-5])$";
            return Regex.IsMatch(textBoxIp.Text, patternIP);
        }

        public void addLogMessage(string msg)
        {
            // Each message is appended with a ">> " prefix, and the caret is moved to the end so
            // the box scrolls to the newest line.
            this.textboxStatus.Text += ">> " + msg + Environment.NewLine;
            this.textboxStatus.SelectionStart = this.textboxStatus.Text.Length;
            this.textboxStatus.ScrollToCaret();

            // The whole log is searched, not just the new message. Once any ERROR or FAILURE has
            // been logged, every later call shows FAILURE and sets progress back to zero.
            if(textboxStatus.Text.Contains("ERROR")|| textboxStatus.Text.Contains("FAILURE"))
            {
                this.textBoxResult.BackColor = Color.Red;
                this.textBoxResult.Enabled = true;
                this.textBoxResult.Text = "FAILURE";
                this.progressBarToZero();
            }
            else if (textboxStatus.Text.Contains("Code Generation for FREDOSAR finished!")
                && this.progressBar.Value == this.progressBar.Maximum 
                || textboxStatus.Text.Contains("Success: Code deployed to FREDOSAR!")
                || textboxStatus.Text.Contains("Success: Files pushed to FREDOSAR Repository!"))
            {
                this.textBoxResult.BackColor = Color.LightGreen;
                this.textBoxResult.Enabled = true;
                this.textBoxResult.Text = "SUCCESS";
            }
        }


        public void incrementProgressBar()
        {
            this.progressBar.Increment(1);
        }

        /// <summary>
        /// Lets the caller fill the bar, which the "finished" check above requires.
        /// </summary>
        public void setProgressBarToMax()
        {
            this.progressBar.Value = this.progressBar.Maximum;
        }

        private void progressBarToZero()
        {
            this.progressBar.Value = this.progressBar.Minimum;
        }
    }
}
