using System;
using System.IO;
using System.Windows;
using System.Windows.Forms;
using BrilaRa.Functions.CoSimulation;
using Toolbox.Core.Interfaces;
using Toolbox.Core.Helpers;
using Antlr4.StringTemplate;
using System.Net.NetworkInformation;

namespace BrilaRa.Functions.FredosarCodeGen.Deployment
{
    /// <summary>
    /// This class is used to deploy a generated model to a Raspberry Pi.
    /// </summary>
    internal class DeployToRaspi
    {
        /// <summary>
        /// The form is shared with the caller; every step reports progress and errors through it
        /// rather than throwing to the caller.
        /// </summary>
        private FredosarCodeForm fredosarForm;
        private string destinationPath;
        private string pathToTemplate;

        #region Properties
        private IToolboxInfo Toolbox { get; set; }

        private EA.Repository Repository
        {
            get { return Toolbox.AddIn.App.Repository; }
        }

        private Logger Logger
        {
            get { return Toolbox.Logger; }
        }

        #endregion

        #region Constructor

        public DeployToRaspi(IToolboxInfo Toolbox, FredosarCodeForm fredosarForm, string destinationPath, string pathToTemplate)
        {
            this.Toolbox = Toolbox;
            this.fredosarForm = fredosarForm;
            this.destinationPath = destinationPath;
            this.pathToTemplate = pathToTemplate;
        }
        #endregion Constructor

        /// <summary>
        /// Method is called if the model should be deployed on Raspberry Pi.
        /// Genertaes different files to build and deploy.
        /// </summary>
        public void deployCode(string modelName)
        {
            // Any exception from the steps below is caught here and only logged, so a failed
            // deployment never propagates to the caller.
            fredosarForm.addLogMessage("Code will be deployed to FREDOSAR...");

            try
            {
                // A pom that cannot be created stops the deployment. The deploy script step
                // catches its own exceptions, so its failure is logged and the later steps run.
                changeNameInPomFile(modelName);
                fredosarForm.addLogMessage("Generated pom.xml");
                fredosarForm.incrementProgressBar();

                changeNameInDeployBat(modelName);
                fredosarForm.addLogMessage("Created raspiDeploy.bat");
                fredosarForm.incrementProgressBar();

                // Like the pom step, a write failure here skips the deployment and lands in the
                // outer catch.
                createBuildBat();
                fredosarForm.addLogMessage("Created buildJar.bat");
                fredosarForm.incrementProgressBar();                

                deployJar(fredosarForm.getIp(), modelName);
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message, true);
                fredosarForm.addLogMessage("ERROR: Deployment failed!");
            }
        }

        /// <summary>
        /// Deploys compiled Jar File to a Raspberry Pi
        /// </summary>
        private void deployJar(string ip, string modelName)
        {
            // A null address skips deployment silently: no success or error message is logged and
            // the progress bar is left short of its maximum.
            if (ip != null)
            {
                if (GenerateCode.Deployment.PiDeploy(ip, destinationPath))
                {
                    fredosarForm.addLogMessage("Success: Code deployed to FREDOSAR!");
                    fredosarForm.setProgressBarToMax();
                }
                else
                {
                    fredosarForm.addLogMessage("ERROR: Code could not be deployed to FREDOSAR!");
                }
            }
        }

        /// <summary>
        /// Creates pom.xml file
        /// </summary>
        private void changeNameInPomFile(string modelName)
        {
            try
            {
                // pathToTemplate is concatenated directly, so it must already end with a path
                // separator.
                string textToWrite = File.ReadAllText(pathToTemplate + "raspiPom.st4");
                // Template attributes are delimited by '$' on both sides, so the template refers
                // to the name as $modelName$.
                var template = new Template(textToWrite, '$', '$');

                var pomName = "pom.xml";
                template.Add("modelName", modelName.removeSpecialCharacters());

                File.WriteAllText(@destinationPath + "\\" + pomName,
                template.Render());
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message, true);
                fredosarForm.addLogMessage("ERROR: pom.xml cannot be created!");
                throw;
            }
        }

        /// <summary>
        /// Creates raspiDeploy.bat file
        /// </summary>
        private void changeNameInDeployBat(string modelName)
        {
            try
            {
                string textToWrite = File.ReadAllText(pathToTemplate + "raspiDeploy.st4");
                var template = new Template(textToWrite, '$', '$');

                var batName = "raspiDeploy.bat";
                template.Add("modelName", modelName.removeSpecialCharacters());
                // An empty password from the form falls back to a fixed default; the chosen
                // password is rendered as plain text into the written batch file.
                if (fredosarForm.getPassword() != "")
                {
                    template.Add("password", fredosarForm.getPassword());
                }
                else
                {
                    template.Add("password", "raspberry");
                }

                File.WriteAllText(@destinationPath + "\\" + batName,
                template.Render());
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message, true);
                fredosarForm.addLogMessage("ERROR: raspiDeploy.bat could not be created!");
            }
        }

        /// <summary>
        /// Method is called to create a batch file with the "packing command" for the compiled jar.
        /// </summary>
        private void createBuildBat()
        {
            // Overwrites any existing buildJar.bat; the file only runs a Maven clean install in
            // the destination folder.
            var batWriter = new StreamWriter(@destinationPath + "\\buildJar.bat");
            batWriter.WriteLine("@echo off");
            batWriter.WriteLine("call mvn clean install");
            batWriter.Close();
        }
    }
}
