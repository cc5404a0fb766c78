/*
 * Holds one entry of the migration list: an element with its package, or neither for the
 * model-wide step, plus the error text from its last failed migration. Its text is what the
 * checked list shows for that entry.
 */
using System;
using System.Text;
using EA;

namespace BrilaRa
{
    public class ElementContainer
    {
        public Element Element { get; set; }
        public Package Package { get; set; }
        public string LastError { get; set; }

        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            // Both null marks the entry that stands for the model-wide migration, which
            // UpdateFactory runs when it is given a null element.
            if (Element == null && Package == null)
            {
                return "Migrate Model & Reference Data";
            }
            string packageName = "root";
            if (Package != null)
            {
                packageName = string.Format("{0} (ID: {1}, ParentID: {2})", Package.Name, Package.PackageID, Package.ParentID);
            }
 
            builder.AppendFormat("Package: {0} Element: {1} (ID: {2}, Stereotype: {3})",
                packageName,
                Element.Name,
                Element.ElementID,
                Element.Stereotype);
            string version = "??";
            TaggedValue versionTag = UpdateFactory.GetVersionTag(Element);
            if (versionTag != null)
            {
                version = versionTag.Value;
            }
            builder.AppendFormat(" - Version: {0}", version);
            return builder.ToString();
        }
    }
}
