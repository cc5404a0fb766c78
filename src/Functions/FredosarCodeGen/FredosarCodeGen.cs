/*
 * Runs the FREDOSAR pipeline for one activity. It copies the Maven template to the destination,
 * opens the activity's first diagram and generates Java, then records the Java file as an artifact
 * in the package. After that it deploys or builds, and pushes to the repository if asked. Each
 * stage logs to the form and advances its progress bar. A failed copy or a generation exception
 * logs an ERROR and returns, so none of the later stages run. The toolbox supplies the repository,
 * and pathToTemplate is passed on to the deploy helpers.
 */
using System;
using System.Diagnostics;
using System.IO;
using EA;
using BrilaRa.Functions.FredosarCodeGen.Deployment;
using BrilaRa.Functions.GenerateCode;
using Toolbox.Core.Interfaces;

namespace BrilaRa.Functions.FredosarCodeGen
{
    /// <summary>
    /// Generates the FREDOSAR rule checker of an activity into a copy of the Maven template, then
    /// builds it, deploys it to the Raspberry Pi and pushes it to the repository as asked; every
    /// step is reported through the form.
    /// </summary>
    public class FredosarCodeGen
    {
        private readonly IToolboxInfo toolbox;
        private readonly string pathToTemplate;
        private readonly FredosarCodeForm fredosarForm;

        public FredosarCodeGen(IToolboxInfo toolbox, string pathToTemplate, FredosarCodeForm fredosarForm)
        {
            this.toolbox = toolbox;
            this.pathToTemplate = pathToTemplate;
            this.fredosarForm = fredosarForm;
        }

        /// <summary>
        /// deploy and build are alternatives: when deploy is true, the build branch is skipped and
        /// build is ignored.
        /// </summary>
        public void generateCode(Package fredosarPackage, IDualElement activity, string destinationPath, bool deploy, bool deployToRepo, bool build)
        {
            Repository repository = this.toolbox.AddIn.App.Repository;
            if (!CodeExchange.CopyTemplate(destinationPath))
            {
                this.fredosarForm.addLogMessage("ERROR: The Maven template could not be copied to \"" + destinationPath + "\"!");
                return;
            }
            this.fredosarForm.addLogMessage("Copied the Maven template to \"" + destinationPath + "\"");
            this.fredosarForm.incrementProgressBar();

            string javaFile;
            try
            {
                // Any exception from opening the diagram or from generating is logged as ERROR and
                // ends the run before anything is recorded in the package.
                repository.OpenDiagram(((Diagram)activity.Diagrams.GetAt(0)).DiagramID);
                javaFile = CodeExchange.GenerateJavaCode(destinationPath, repository);
            }
            catch (Exception ex)
            {
                this.fredosarForm.addLogMessage("ERROR: " + ex.Message);
                return;
            }
            this.fredosarForm.addLogMessage("Generated " + Path.GetFileName(javaFile));
            this.fredosarForm.incrementProgressBar();

            // The artifact is named after the Java file and keeps its full path in Notes. Refresh
            // updates the package's element collection after the addition.
            Element file = fredosarPackage.Elements.AddNew(Path.GetFileName(javaFile), CoSimulation.Constants.elementTypeArtifact);
            file.Notes = javaFile;
            file.Update();
            fredosarPackage.Elements.Refresh();
            this.fredosarForm.addLogMessage("Recorded " + file.Name + " in the package \"" + fredosarPackage.Name + "\"");
            this.fredosarForm.incrementProgressBar();

            // The copy of the template's bin folder holds the Maven project and its batch files.
            string workingFolder = destinationPath + CodeExchange.PathToBinSource.Substring(CodeExchange.PathToRootSource.Length);
            // workingFolder is the bin part of the template path moved under the destination: with
            // root "C:\t", bin "C:\t\bin" and destination "D:\out", Substring leaves "\bin",
            // giving "D:\out\bin".
            if (deploy)
            {
                new DeployToRaspi(this.toolbox, this.fredosarForm, workingFolder, this.pathToTemplate).deployCode(activity.Name);
            }
            else if (build)
            {
                this.fredosarForm.addLogMessage("Building the generated code...");
                // The build batch file runs through cmd /c in the working folder, and WaitForExit
                // blocks until it ends. Only exit code 0 counts as success.
                Process process = Process.Start(new ProcessStartInfo("cmd", "/c " + GenerateCode.Deployment.FileNameBuild) { WorkingDirectory = workingFolder, UseShellExecute = false });
                process.WaitForExit();
                this.fredosarForm.addLogMessage(process.ExitCode == 0 ? "Built the generated code" : "ERROR: The build failed!");
                this.fredosarForm.incrementProgressBar();
            }
            if (deployToRepo)
            {
                // The deploy flag tells the repository step whether a deployment already ran.
                new DeployToRepo(this.toolbox, this.fredosarForm, workingFolder, this.pathToTemplate).deployCodeToRepo(activity.Name, deploy);
            }

            // The bar is filled to the maximum however many stages ran.
            this.fredosarForm.setProgressBarToMax();
            this.fredosarForm.addLogMessage("Code Generation for FREDOSAR finished!");
        }
    }
}
