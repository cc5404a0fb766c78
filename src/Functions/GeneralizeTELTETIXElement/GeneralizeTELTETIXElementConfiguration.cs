/*
 * Holds the option flags for generalizing an element and persists them as one add-in setting
 * through the toolbox core. Each flag becomes a "name=value" string, and the strings are joined
 * with commas and stored under a single master key. Loading splits them back into a dictionary and
 * parses each value as a bool. The parameterless constructor takes its Toolbox from
 * GeneralizeTELTETIXElementLogic and loads at once, while the copy constructor leaves Toolbox
 * unassigned, so only the first kind can load or save.
 */
using System.Collections.Generic;
using System.Linq;
using Toolbox.Core;
using Toolbox.Core.Interfaces;

namespace BrilaRa.Functions.GeneralizeTELTETIXElement
{
    public class GeneralizeTELTETIXElementConfiguration
    {
        private readonly IToolboxCore Toolbox;

        private const char PairSeparator = ',';
        private const char ValueSeparator = '=';

        private const string Masterkey = "GeneralizeTELTETIXElement";

        public bool CopyInheritedPorts { get; set; }
        public bool MakePortsVisibleInActiveDiagram { get; set; }
        public bool CopyStereotype { get; set; }
        public bool CopyAppearance { get; set; }
        public bool DialogSilenced { get; set; }

        /// <summary>
        /// Only three flags count here, so MakePortsVisibleInActiveDiagram and DialogSilenced alone
        /// never make the configuration active; with just DialogSilenced true, this gives false.
        /// </summary>
        public bool IsActive => CopyInheritedPorts || CopyAppearance || CopyStereotype;

        public GeneralizeTELTETIXElementConfiguration()
        {
            // The default constructor depends on GeneralizeTELTETIXElementLogic.Toolbox being set
            // before it runs, because it loads stored settings at once.
            Toolbox = GeneralizeTELTETIXElementLogic.Toolbox;
            LoadSettings();
        }

        /// <summary>
        /// Unlike IsActive, this compares all five flags, so two configurations differing only in
        /// DialogSilenced are not equal.
        /// </summary>
        public bool EquallyConfigured(GeneralizeTELTETIXElementConfiguration compareWith)
        {
            if (compareWith.CopyInheritedPorts != CopyInheritedPorts ||
                compareWith.MakePortsVisibleInActiveDiagram != this.MakePortsVisibleInActiveDiagram ||
                compareWith.CopyAppearance != this.CopyAppearance ||
                compareWith.CopyStereotype != this.CopyStereotype ||
                compareWith.DialogSilenced != this.DialogSilenced)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Copies the five flags but keeps this instance's own Toolbox, so the target can still
        /// load and save.
        /// </summary>
        public void CopySettingsFrom(GeneralizeTELTETIXElementConfiguration source)
        {
            CopyInheritedPorts = source.CopyInheritedPorts;
            CopyAppearance = source.CopyAppearance;
            CopyStereotype = source.CopyStereotype;
            MakePortsVisibleInActiveDiagram = source.MakePortsVisibleInActiveDiagram;
            DialogSilenced = source.DialogSilenced;
        }

        /// <summary>
        /// Toolbox is not assigned here, so an instance built this way cannot call LoadSettings or
        /// SaveSettings.
        /// </summary>
        public GeneralizeTELTETIXElementConfiguration(GeneralizeTELTETIXElementConfiguration originalConfiguration)
        {
            CopyInheritedPorts = originalConfiguration.CopyInheritedPorts;
            MakePortsVisibleInActiveDiagram = originalConfiguration.MakePortsVisibleInActiveDiagram;
            CopyStereotype = originalConfiguration.CopyStereotype;
            CopyAppearance = originalConfiguration.CopyAppearance;
            DialogSilenced = originalConfiguration.DialogSilenced;
        }

        public bool LoadSettings()
        {
            Dictionary<string, string> result = new Dictionary<string, string>();

            foreach (string singularMemento in Toolbox.GetAddInSetting(Masterkey, "", PairSeparator.ToString()))
            {
                // Entries without '=' are skipped. With more than one '=', only the first two
                // pieces are used, so "a=b=c" yields key "a" and value "b".
                if (singularMemento.Split(ValueSeparator).Length >= 2)
                {
                    string key = singularMemento.Split(ValueSeparator)[0];
                    string value = singularMemento.Split(ValueSeparator)[1];
                    // A key that appears twice makes Add throw, and nothing in this method catches
                    // it.
                    result.Add(key, value);
                }
            }

            // Returns false when any of the five keys is missing or its value is not a bool; in
            // that case the current flags are left as they were.
            return FromDict(result);
        }

        public bool SaveSettings()
        {
            Dictionary<string, string> settings = ToDict();
            List<string> entries = new List<string>();

            foreach (string key in settings.Keys)
            {
                // bool.ToString writes "True" or "False", which bool.Parse accepts when the
                // setting is loaded again.
                entries.Add(key + ValueSeparator + settings[key]);
            }

            // The whole set is written under the one key "GeneralizeTELTETIXElement" and replaces any
            // previous value.
            Toolbox.SetAddInSetting(Masterkey, entries.ToArray(), PairSeparator.ToString());
            return true;
        }


        private Dictionary<string, string> ToDict()
        {
            return new Dictionary<string, string>()
            {
                {"CopyInheritedPorts", CopyInheritedPorts.ToString()},
                {"MakePortsVisibleInActiveDiagram", MakePortsVisibleInActiveDiagram.ToString()},
                {"CopyStereotype", CopyStereotype.ToString()},
                {"CopyAppearance", CopyAppearance.ToString()},
                {"DialogSilenced", DialogSilenced.ToString()},
            };
        }

        private bool FromDict(Dictionary<string, string> dict)
        {
            // The snapshot is taken before any assignment so that a failure partway through can be
            // undone. For example, if CopyInheritedPorts parses but the CopyStereotype key is
            // missing, the new CopyInheritedPorts value is rolled back.
            Dictionary<string, string> backup = ToDict();

            if (dict == null)
            {
                return false;
            }
            else
            {
                try
                {
                    CopyInheritedPorts = bool.Parse(dict["CopyInheritedPorts"]);
                    MakePortsVisibleInActiveDiagram = bool.Parse(dict["MakePortsVisibleInActiveDiagram"]);
                    CopyStereotype = bool.Parse(dict["CopyStereotype"]);
                    CopyAppearance = bool.Parse(dict["CopyAppearance"]);
                    DialogSilenced = bool.Parse(dict["DialogSilenced"]);
                }
                catch (System.Exception)
                {
                    // The recursive call cannot fail again, because the backup from ToDict holds
                    // all five keys with parsable values.
                    FromDict(backup);
                    return false;
                }
            }

            return true;
        }
    }
}
