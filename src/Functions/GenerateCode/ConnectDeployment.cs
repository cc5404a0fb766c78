using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Linq;
using System.Collections.Generic;

namespace BrilaRa.Functions.GenerateCode
{
    public class Deployment
    {
        /// <summary>
        /// The name of the Deployment bat file
        /// </summary>
        public const string FileNameDeployment = "raspiDeploy.bat";

        /// <summary>
        /// The name of the Build bat file
        /// </summary>
        public const string FileNameBuild = "buildJar.bat";

        /// <summary>
        /// Deploys the Raspberry Pi project automatically to the Raspberry Pi with the given IP address
        /// </summary>
        /// <param name="ip">The IP Address</param>
        /// <param name="pathToDir">The Path</param>
        public static bool PiDeploy(string ip, string pathToDir)
        {
            // Deployment is attempted only after the build batch file has succeeded.
            if (BuildJar(pathToDir))
            {
                try
                {
                    // Only letters, digits, dots, colons and hyphens are allowed because the
                    // address is appended to a cmd command line; anything else stops the
                    // deployment.
                    if (ip == null || !Regex.IsMatch(ip, @"^[A-Za-z0-9.:\-]+$"))
                    {
                        return false;
                    }

                    // True only when the batch file exits with code 0.
                    return ExecuteBat(FileNameDeployment + " " + ip, pathToDir) == 0;
                }
                catch (Exception e)
                {
                    Console.WriteLine(e);
                    return false;
                }
            }

            return false;
        }

        /// <summary>
        /// Used to build the Project (Creates JAR file)
        /// </summary>
        /// <param name="pathToDir">The Path</param>
        protected static bool BuildJar(string pathToDir)
        {
            try
            {
                // A build that exits with a nonzero code counts as failed.
                return ExecuteBat(FileNameBuild, pathToDir) == 0;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return false;
            }
        }

        /// <summary>
        /// Used to get the current assembly directory
        /// </summary>
        public static string GetAssemblyDirectory()
        {
            // CodeBase is a file URI; unescaping turns sequences such as "%20" back into spaces
            // before taking the directory.
            UriBuilder uri = new UriBuilder(Assembly.GetExecutingAssembly().CodeBase);
            return Path.GetDirectoryName(Uri.UnescapeDataString(uri.Path));
        }

        /// <summary>
        /// Used to execute batch file commands
        /// </summary>
        /// <param name="command">The command to execute</param>
        /// <param name="path">The path to execute</param>
        private static int ExecuteBat(string command, string path)
        {
            // Runs the command through cmd with "/c" so the window closes when the batch file
            // ends.
            var startInfo = new ProcessStartInfo("cmd");
            startInfo.RedirectStandardOutput = true;
            startInfo.UseShellExecute = false;
            startInfo.CreateNoWindow = false;
            startInfo.WorkingDirectory = path;
            startInfo.RedirectStandardError = true;

            using (var process = new Process())
            {
                // Execute 
                startInfo.Arguments = "/c " + command;
                process.StartInfo = startInfo;
                process.Start();
                // The redirected streams are read (and discarded) so a full pipe cannot block the
                // batch file while this waits for it to exit.
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                process.WaitForExit();
                return process.ExitCode;
            }
        }

        /// <summary>
        /// Scan the network for the Raspberry Pi
        /// </summary>
        public static string ScanNetwork()
        {
            try
            {
                // Matches any ARP entry whose hardware address contains this prefix; the first
                // match in ARP order wins.
                return FindIpAddressByMacAddress("b8-27-eb");
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                // Failures return a message instead of an address, so callers cannot tell failure
                // from success by type.
                return "Raspberry Pi not found - Error";
            }
        }

        /// <summary>
        /// Get the Result of the ARP command as Entity
        /// </summary>
        public static List<ArpEntity> GetArpResult()
        {
            var proc = Process.Start(new ProcessStartInfo
            {
                FileName = "arp",
                Arguments = "-a",
                CreateNoWindow = true,
                UseShellExecute = false,
                RedirectStandardOutput = true
            });

            // Get Output and close Stream
            var output = proc?.StandardOutput.ReadToEnd();
            proc?.Close();

            // Parse result
            return ParseArpResult(output);
        }

        /// <summary>
        /// Parse the ARP result to an entity
        /// </summary>
        /// <param name="output">The output in the standard ARP format</param>
        private static List<ArpEntity> ParseArpResult(string output)
        {
            // Keeps only lines with exactly three whitespace-separated fields, which drops ARP
            // headers such as the interface line.
            return
                output.Split('\n')
                    .Where(l => !string.IsNullOrWhiteSpace(l))
                    .Select(line => Regex.Split(line, @"\s+").Where(i => !string.IsNullOrWhiteSpace(i)).ToList())
                    .Where(items => items.Count == 3)
                    .Select(items => new ArpEntity { Ip = items[0], MacAddress = items[1], Type = items[2] }).ToList();
        }

        /// <summary>
        /// Find an IP-Address by a part of the MacAddress
        /// </summary>
        /// <param name="macAddressPart">The part of the MacAddress to look for</param>
        public static string FindIpAddressByMacAddress(string macAddressPart)
        {
            foreach (var arpEntity in GetArpResult())
            {
                // Matching is case-sensitive, so the prefix must use the case and separators that
                // arp prints.
                if (arpEntity.MacAddress.Contains(macAddressPart))
                {
                    return arpEntity.Ip;
                }
            }

            // Return the string indicating that nothing found
            return "Raspberry Pi not found automatically";
        }
    }

    /// <summary>
    /// One row of ARP output: address, hardware address and entry type.
    /// </summary>
    public class ArpEntity
    {
        public string Ip { get; set; }
        public string MacAddress { get; set; }
        public string Type { get; set; }
    }
}
