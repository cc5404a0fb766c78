/*
 * Decides whether the model or an element is behind the current version, and runs ordered
 * migration steps on it. MigrationPath and ModelUpgradeCheck are keyed by VersionString, so each
 * SortedList keeps its steps in ascending version order. A null element means the model-wide step,
 * which rewrites stored style text through SQL; a real element instead has its version tag raised.
 * A failure is reported by a false return, with the text left in the shared static LastError,
 * which callers must read before the next call can overwrite it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using EA;

namespace BrilaRa
{
    public class UpdateFactory
    {
        public static string LastError { get; set; }
        private const string TagToolboxVersion = "TELTETIX::TELTETIX Element::Toolbox Version";
        /// <summary>
        /// Element versions below this count as needing an update in IsUpdateNeeded.
        /// </summary>
        private static readonly VersionString CurrentVersion;
        /// <summary>
        /// Each step returns false on failure, and its key is the version the step brings an
        /// element or the model to. Two keys that compare equal, such as "0.6" and "0.6.0", cannot
        /// both be added, because SortedList.Add throws on a duplicate key.
        /// </summary>
        private readonly static SortedList<VersionString, Func<Repository, Element, bool>> MigrationPath;
        private readonly static SortedList<VersionString, Func<Repository, bool>> ModelUpgradeCheck;
        private static readonly VersionString MigrateTo06;

        static UpdateFactory()
        {
            CurrentVersion = new VersionString("0.6");
            MigrationPath = new SortedList<VersionString, Func<Repository, Element, bool>>();
            ModelUpgradeCheck = new SortedList<VersionString, Func<Repository, bool>> ();
            #region Migration to 0.6 Check
            MigrateTo06 = new VersionString("0.6");
            ModelUpgradeCheck.Add(MigrateTo06, repository =>
                {
                    var result = repository.SQLQuery("Select count(*) as RowCount from t_trxtypes where Notes LIKE '*12583167,0,0,0*'");         // Warning Color Value
                    // The repository answers SQLQuery with XML text, read here as Row elements
                    // that each have a RowCount child.
                    var xml = XDocument.Parse(result);
                    var values = from row in xml.Root.Descendants("Row")
                                 select row.Element("RowCount").Value;
                    var count = values.FirstOrDefault();
                    var countInt = 0;
                    // A missing row or a count that does not parse leaves 0, so the check reports
                    // that no upgrade is needed.
                    if (count != null)
                    {
                        int.TryParse(count, out countInt);
                    }
                    return countInt > 0;
                });
            #endregion

            #region Migration to 0.6
            MigrationPath.Add(MigrateTo06, (repository, element) =>
            {
                if (element == null)
                {

                    // The model step does real work only when this version's own check finds
                    // matching rows; otherwise it succeeds without touching anything.
                    if(!ModelUpgradeCheck.Any(keyValuePair => keyValuePair.Key.Equals(MigrateTo06) && keyValuePair.Value(repository)))
                        return true;
                    try
                    {
                        #region Update Style for Diagram Objects
                        var colorConversion = new Dictionary<string, string>{
                            //Warning
                            {"12583167,0,0,0", "0,0,0,15578623"},
                            //Error
                            {"16711680,0,0,0", "0,0,0,14796720"},
                            //Note, Data Object
                            {"33023,0,0,0", "0,0,0,12574177"},
                            //Annotation, Data System
                            {"32768,0,0,0", "0,0,0,13169360"},
                            //Service Interface
                            {"8421504,0,0,0", "0,0,0,11181716"}
                        };
                        //Update Styles for Diagram objects
                        var diagramResult = repository.SQLQuery("Select TRX_ID, Notes from t_trxtypes where TRX LIKE 'TELTETIX*'");
                        var diagramObjectsXml = XDocument.Parse(diagramResult);
                        var diagramObjects = from row in diagramObjectsXml.Root.Descendants("Row")
                                    select new
                                            {
                                                TRX_ID = row.Element("TRX_ID").Value,
                                                Notes = row.Element("Notes").Value
                                            };
                        foreach(var diagramObject in diagramObjects)
                        {
                            var updateStyle = diagramObject.Notes;
                            // Every conversion whose key occurs in the notes is applied in turn,
                            // and the row is written after each replacement. A row matching two
                            // keys is therefore updated twice, and the second write holds both
                            // changes. Single quotes are doubled so the text stays one SQL
                            // literal.
                            foreach (var conversion in colorConversion.Where(conversion => updateStyle.Contains(conversion.Key)))
                            {
                                updateStyle = updateStyle.Replace(conversion.Key, conversion.Value);
                                repository.Execute(string.Format("UPDATE t_trxtypes SET Notes='{0}' WHERE TRX_ID={1};", updateStyle.Replace("'", "''"), diagramObject.TRX_ID));
                            }
                        }
                        #endregion

                        #region Update Styles for Matrix Color Association

                        var associationResult = repository.SQLQuery("Select XrefID, Description from t_xref where Type = 'matrixitem'");
                        var associationsXml = XDocument.Parse(associationResult);
                        var associations = from row in associationsXml.Root.Descendants("Row")
                                    select new
                                            {
                                                XrefID = row.Element("XrefID").Value,
                                                Description = row.Element("Description").Value
                                            };

                        // Matrix entries get the same conversions as the diagram types above, here
                        // applied to t_xref descriptions and keyed by a quoted XrefID.
                        foreach(var association in associations)
                        {
                            var updateStyle = association.Description;
                            foreach (var conversion in colorConversion.Where(conversion => updateStyle.Contains(conversion.Key)))
                            {
                                updateStyle = updateStyle.Replace(conversion.Key, conversion.Value);
                                repository.Execute(string.Format("UPDATE t_xref SET Description='{0}' WHERE XrefID='{1}';", updateStyle.Replace("'", "''"), association.XrefID.Replace("'", "''")));
                            }
                        }

                        #endregion

                        return true;
                    }
                    catch(Exception ex)
                    {
                        var sb = new StringBuilder();
                        sb.AppendLine("The model could not be successfully migrated...");
                        sb.AppendLine(FormatError(MigrateTo06.ToString(), ex.Message));
                        LastError = sb.ToString();
                        return false;
                    }
                }

                // With createNew, an element without the tag gets one valued "0". Because "0"
                // compares below 0.6, an untagged element always goes through this step.
                var versionTag = GetVersionTag(element, true);
                var versionElement = new VersionString(versionTag.Value);
                // An element already at or above this step, say "0.6" or "0.7", is left as it is
                // and counts as a success.
                if (versionElement.CompareTo(MigrateTo06) >= 0)
                {
                    return true;
                }
                #region Update Element to compatible state
                element.Version = "1.0";
                element.Phase = "";
                versionTag.Value = MigrateTo06.ToString();
                versionTag.Notes = string.Format("Default: {0}",MigrateTo06);
                // The element is saved only after its tag has saved, and the tag collection is
                // refreshed in between.
                var successVersion = versionTag.Update();
                var lastError = versionTag.GetLastError();
                if(successVersion)
                {
                    element.TaggedValues.Refresh();
                    successVersion = element.Update();
                    lastError = element.GetLastError();
                }
                if (!successVersion)
                {
                    // The error text is taken from the save that failed: the tag's, or the
                    // element's after the tag saved.
                    LastError = FormatError(MigrateTo06.ToString(), lastError);
                }
                return successVersion;
                #endregion

            });
            #endregion

        }

        private static string FormatError(string version, string error)
        {
            return String.Format("Error at conversion to Version {0}:\r\n\t{1}", version, error);
        }

        public static TaggedValue GetVersionTag(Element element, bool createNew = false)
        {
            // A tag matches by either its fully qualified name or its plain name; without
            // createNew, an untagged element gives null.
            var versionTag = element.TaggedValues.Cast<TaggedValue>().FirstOrDefault(taggedValue => taggedValue.FQName.Equals(TagToolboxVersion) || taggedValue.Name.Equals(TagToolboxVersion));
            if (versionTag == null && createNew)
            {
                versionTag = element.TaggedValues.AddNew(TagToolboxVersion, "0");
            }
            return versionTag;
        }

        public static bool IsUpdateNeeded(Repository repository, Element element)
        {
            if (element == null)
            {
                // For the model, any registered check that reports work makes an update needed.
                return ModelUpgradeCheck.Any(keyValuePair => keyValuePair.Value(repository));
            }
            // An element without a version tag keeps the default "0" and so always needs an
            // update. A tag of "0.5" gives 5 - 6 = -1 against 0.6 and also returns true.
            var version = new VersionString();
            var versionTag = GetVersionTag(element);
            if (versionTag != null)
            {
                version.Version = versionTag.Value;
            }
            return version.CompareTo(CurrentVersion) < 0;
        }

        public static bool UpdateElement(Repository repository, Element element)
        {
            // Steps run in ascending key order, and All stops at the first step that returns
            // false, so a failed element skips any later steps.
            return MigrationPath.All(keyValuePair => keyValuePair.Value(repository, element));
        }
    }
}
