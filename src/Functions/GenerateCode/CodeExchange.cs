using EA;
using BrilaRa.Functions.RuleExport;
using System;
using System.IO;

namespace BrilaRa.Functions.GenerateCode
{
    public class CodeExchange
    {
        /// <summary>
        /// The Location of the java package in the Maven project
        /// </summary>
        public const string PathToJavaPackage = @"bin\src\org\dalvarix\application\enosarintro";

        /// <summary>
        /// Folder holding the build and deploy batch files; callers pass its copy under the
        /// destination as the working directory.
        /// </summary>
        public const string PathToBinSource = @"maven.pscp.dalvarix\bin";

        /// <summary>
        /// Template root, resolved next to the add-in assembly and copied whole into the
        /// destination.
        /// </summary>
        public const string PathToRootSource = @"maven.pscp.dalvarix";

        /// <summary>
        /// Generate the Java Code Snippet needed for the Rule Checking Application
        /// and return the file
        /// </summary>
        /// <param name="destinationPath">The destination of the Code generation</param>
        /// <param name="repository">The EA Repository</param>
        public static string GenerateJavaCode(string destinationPath, Repository repository)
        {
            RuleParser parser = new RuleParser(repository);
            var parsedRule = parser.parse();

            // The template file must already be in the destination, so CopyTemplate has to run
            // before this method.
            string pathJava = Path.Combine(Path.Combine(destinationPath, PathToJavaPackage), "RuleChecker.java");

            // A missing template or write failure is printed to the console and thrown on, so
            // nothing is built from ungenerated code.
            try
            {
                string template = File.ReadAllText(pathJava);
                // Every occurrence of the marker is replaced; if the template lacks it, the file
                // is rewritten unchanged.
                template = template.Replace("// #### AUTO-GENERATED-CODE ####", parsedRule);

                File.WriteAllText(pathJava, template);
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }

            return pathJava;
        }

        /// <summary>
        /// Exchange the template Maven directory with the generated Maven directory
        /// </summary>
        /// <param name="destinationPath">The destination Path</param>
        public static bool CopyTemplate(string destinationPath)
        {
            try
            {
                // Get the template root beside the assembly
                var dir = new DirectoryInfo(Path.Combine(Deployment.GetAssemblyDirectory(), PathToRootSource));

                // Top-level entries are copied into the destination itself, not into a new folder
                // named after the template root.
                var parent = new DirectoryInfo(destinationPath);

                // Copy folders
                foreach (var folderInfo in dir.GetDirectories())
                {
                    CopyFolder(folderInfo, parent.CreateSubdirectory(folderInfo.Name));
                }

                // Copy Files
                foreach (var fi in dir.GetFiles())
                {
                    // CopyTo without overwrite throws if the file already exists, so a second run
                    // into the same destination returns false.
                    fi.CopyTo(Path.Combine(parent.FullName, fi.Name));
                }


                return true;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Recursively copies subfolders first, then files; CreateSubdirectory succeeds when the
        /// folder already exists, but existing files make CopyTo throw.
        /// </summary>
        public static void CopyFolder(DirectoryInfo source, DirectoryInfo target)
        {

            foreach (var fi in source.GetDirectories())
            {
                CopyFolder(fi, target.CreateSubdirectory(fi.Name));
            }

            foreach (var fi in source.GetFiles())
            {
                fi.CopyTo(System.IO.Path.Combine(target.FullName, fi.Name));
            }
        }
    }

}
