/*
 * Builds IReportItem objects backed by ReportItem, either from an EA Element or from a plain
 * description, and can fill the item's ChildItems as it is built. Children come either from
 * existing items, keeping only those that are ReportChildItem, or from strings, each wrapped in a
 * new ReportChildItem.
 */
using System.Collections.Generic;
using System.Linq;
using EA;
using BrilaRa.Model;

namespace BrilaRa.Logic
{
    public class ReportItemFactory
    {
        public static IReportItem NewReportItem(Element element)
        {
            return new ReportItem(element);
        }

        public static IReportItem NewReportItem(string description)
        {
            return new ReportItem(description);
        }

        public static IReportItem NewReportItem(Element element, IEnumerable<IReportItem> childItems)
        {
            var item = new ReportItem(element);
            // Only ReportChildItem instances are attached, so any other IReportItem in childItems
            // is skipped without error.
            foreach (var child in childItems.OfType<ReportChildItem>())
                item.ChildItems.Add(child);
            return item;
        }

        public static IReportItem NewReportItem(Element element, IEnumerable<string> childDescriptions)
        {
            var item = new ReportItem(element);
            foreach (var childDescription in childDescriptions)
                item.ChildItems.Add(new ReportChildItem(childDescription));
            return item;
        }

        public static IReportItem NewReportItem(string description, IEnumerable<string> childDescriptions)
        {
            var item = new ReportItem(description);
            foreach (var childDescription in childDescriptions)
                item.ChildItems.Add(new ReportChildItem(childDescription));
            return item;
        }
    }
}
