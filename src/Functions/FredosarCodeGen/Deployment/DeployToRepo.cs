/*
 * Prepares a generated Maven project folder and pushes it to a central Git repository. A pom.xml
 * is rendered from a StringTemplate, and a .gitignore and a commit.bat are written into
 * destinationPath. The script is then run through cmd. deployCodeToRepo drives these steps in that
 * order, because the script needs the other files in place. deployFiles reports failure through
 * the shared error field, which deployCodeToRepo reads once the script has finished, while a pom
 * failure is rethrown and ends the run in the outer catch.
 */
using Antlr4.StringTemplate;
using BrilaRa.Functions.CoSimulation;
using System;
using System.Diagnostics;
using System.IO;
using Toolbox.Core.Helpers;
using Toolbox.Core.Interfaces;

namespace BrilaRa.Functions.FredosarCodeGen.Deployment
{
    /// <summary>
    /// This class is used to deploy a generated model to a central Github Repsoitory.
    /// </summary>
    internal class DeployToRepo
    {
        private IToolboxInfo Toolbox { get; set; }
        private EA.Repository Repository
        {
            get { return Toolbox.AddIn.App.Repository; }
        }
        private Logger Logger
        {
            get { return Toolbox.Logger; }
        }
        private FredosarCodeForm fredosarForm;
        private string destinationPath;
        private string pathToTemplate;
        /// <summary>
        /// Set to true by deployFiles when the script exits with a nonzero code or cannot be
        /// started. deployCodeToRepo reads it to choose between the success and failure messages.
        /// </summary>
        private Boolean error;

        /// <summary>
        /// Constructor for deploying to central Git Repository.
        /// </summary>
        public DeployToRepo(IToolboxInfo Toolbox, FredosarCodeForm fredosarForm, string destinationPath, string pathToTemplate)
        {
            this.Toolbox = Toolbox;
            this.fredosarForm = fredosarForm;
            this.destinationPath = destinationPath;
            this.pathToTemplate = pathToTemplate;
        }

        /// <summary>
        /// Method to deploy model-generated code to Git Repository
        /// </summary>
        public void deployCodeToRepo(string modelName, bool deploy)
        {
            fredosarForm.addLogMessage("Code will be deployed to FREDOSAR Repository...");

            try
            {
                // With deploy false the repository pom is always written. With deploy true it only
                // replaces an existing pom.xml, such as the Raspberry Pi pom. If none exists, no
                // pom is written and the run goes on without one.
                if (!deploy)
                {
                    changeNameInPomFile(modelName);
                    fredosarForm.addLogMessage("Generated pom.xml");
                    fredosarForm.incrementProgressBar();
                }
                else
                {
                    if (File.Exists(destinationPath + "\\pom.xml"))
                    {
                        File.Delete(destinationPath + "\\pom.xml");
                        changeNameInPomFile(modelName);
                        fredosarForm.addLogMessage("Deleted Raspberry pom and generated pom.xml");
                    }
                }

                generateGitIgnore();
                fredosarForm.addLogMessage("Generated .gitignore");
                fredosarForm.incrementProgressBar();
                
                generateCommitBat();
                fredosarForm.addLogMessage("Generated commit.bat");
                fredosarForm.incrementProgressBar();

                // deployFiles catches its own exceptions, so a failed script shows up only through
                // error and never reaches the catch below.
                deployFiles();

                if (error)
                {
                    fredosarForm.addLogMessage("ERROR: Deployment to Repo failed!");
                }
                else
                {
                    fredosarForm.addLogMessage("Success: Files pushed to FREDOSAR Repository!");
                    fredosarForm.setProgressBarToMax();
                }
            }
            catch (Exception ex)
            {
                Logger.Warn(ex.Message, true);
                fredosarForm.addLogMessage("ERROR: Deployment to Repo failed!");
            }
        }

        /// <summary>
        /// Creates pom.xml file
        /// </summary>
        private void changeNameInPomFile(string modelName)
        {
            try
            {
                // The template file name is appended directly to pathToTemplate, so that path must
                // end with a separator. The model name is filtered by removeSpecialCharacters
                // before it fills the $modelName$ slot.
                string textToWrite = File.ReadAllText(pathToTemplate + "Pom.st4");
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
                // Rethrown after logging so that deployCodeToRepo stops before writing .gitignore
                // or running the script.
                throw;
            }
        }

        /// <summary>
        /// Method is called to commit and push the files to the central repository
        /// </summary>
        private void generateCommitBat()
        {
            var fileWriter = new StreamWriter(@destinationPath + "\\commit.bat");
            fileWriter.WriteLine("git status");
            // A line starting with :: is a batch comment, so the script does not pause for ENTER
            // and commits straight after git status.
            fileWriter.WriteLine("::set /p DUMMY=Hit ENTER to commit and push your code to the GIT Repository");
            fileWriter.WriteLine("git add .");
            fileWriter.WriteLine("git commit -m \"model diven code generation automated push\"");
            fileWriter.WriteLine("git push");
            // The Maven version bump runs after git push, so the incremented patch version is left
            // in the local pom and is not part of this push. As the script's last command, its
            // exit status is what cmd hands back to deployFiles.
            fileWriter.WriteLine("call mvn build-helper:parse-version versions:set -DnewVersion=${parsedVersion.majorVersion}.${parsedVersion.minorVersion}.${parsedVersion.nextIncrementalVersion} versions:commit");
            fileWriter.Close();
        }

        /// <summary>
        /// Method to generate the gitIgnore to exclude files from the commit and push to
        /// the central repository
        /// </summary>
        private void generateGitIgnore()
        {
            // Keeps build output (generated, target, bin) and Eclipse project settings out of the
            // `git add .` done by commit.bat.
            var fileWriter = new StreamWriter(@destinationPath + "\\.gitignore");
            fileWriter.WriteLine("/generated/");
            fileWriter.WriteLine("/target/");
            fileWriter.WriteLine("/bin/");
            fileWriter.WriteLine(".settings/");
            fileWriter.WriteLine(".classpath");
            fileWriter.WriteLine("META-INF");
            fileWriter.Close();
        }

        /// <summary>
        /// Command that is executed to deploy the generated files to central repository
        /// </summary>
        private void deployFiles()
        {
            try
            {
                // cmd /c runs commit.bat in destinationPath, where the generated files and the Git
                // working copy are.
                ProcessStartInfo processStartInfo = new ProcessStartInfo("cmd");
                processStartInfo.RedirectStandardOutput = true;
                processStartInfo.UseShellExecute = false;
                processStartInfo.CreateNoWindow = false;
                processStartInfo.WorkingDirectory = destinationPath;
                processStartInfo.RedirectStandardError = true;                

                Process commitProcess = new Process();                
                processStartInfo.Arguments = "/c commit.bat";

                commitProcess.StartInfo = processStartInfo;

                commitProcess.Start();
                // Both streams are redirected but have no handlers attached. Reading them
                // asynchronously drains the output, so the script cannot stall on a full pipe
                // while WaitForExit blocks.
                commitProcess.BeginOutputReadLine();
                commitProcess.BeginErrorReadLine();
                commitProcess.WaitForExit();
                // cmd returns the exit code of the last command the batch ran.
                if (commitProcess.ExitCode != 0)
                {
                    error = true;
                }
            }
            catch (Exception)
            {
                // Reached when the cmd process cannot be started or waited on.
                fredosarForm.addLogMessage("ERROR: Something went wrong while compiling!");
                error = true;
            }
        }
    }
}
