/*
 * Searches an XML document for elements whose name contains a given text and whose type attribute
 * equals the stereotype mapped from an ElementTypes value, turning each match into a
 * TransformItem. The search text and stereotype are quoted for XPath by ToXPathLiteral, and the
 * query is built from the results. ExtractChildren then reads the comma-separated lists in a
 * match's Actors and Invokes child nodes and adds them as TransformChildItem entries.
 * FindElementType resolves the type of each such child.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using EA;
using BrilaRa.Model;

namespace BrilaRa.Logic
{
    public class SearchModalLogic
    {
        internal static List<ITransformItem> SearchFromXml(XmlDocument xmlDoc, string itemName, ElementTypes itemType)
        {
            var results = new List<ITransformItem>();
            // A null document or an empty selection gives an empty list rather than an exception.
            if (xmlDoc == null)
            {
                return results;
            }

            // The query checks every element at any depth, and contains() makes it a substring
            // match on the name.
            var xmlElements = xmlDoc.SelectNodes("//*[contains(@name," + ToXPathLiteral(itemName) + ") and @type=" +
                                                 ToXPathLiteral(ModelElementLogic.GetStereotypeFromElementType(itemType)) + "]");
            if (xmlElements == null)
            {
                return results;
            }

            foreach (XmlNode xmlElement in xmlElements)
            {
                if (xmlElement.Attributes == null)
                {
                    continue;
                }

                // The type and name are read back from the matched node, so the item's type comes
                // from converting the stereotype string back, not from itemType.
                var item = new TransformItem(
                    ModelElementLogic.GetElementTypeFromStereotype(xmlElement.Attributes.GetNamedItem("type").Value),
                    xmlElement.Attributes.GetNamedItem("name").Value);
                if (xmlElement.HasChildNodes)
                {
                    ExtractChildren(xmlElement, item, xmlDoc);
                }

                results.Add(item);
            }

            return results;
        }

        /// <summary>
        /// Makes a quoted XPath string literal, which cannot escape its own quotes. Text without '
        /// is wrapped in ' ', and text containing ' but no " is wrapped in " ". Text with both is
        /// split at each ': a'b"c becomes concat('a',"'",'b"c'). Null becomes '', and contains() is
        /// true for that.
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (value == null)
            {
                return "''";
            }

            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        private static void ExtractChildren(XmlNode node, TransformItem parent, XmlDocument xmlDoc)
        {
            foreach (XmlNode childNode in node.ChildNodes)
            {
                if (childNode.Name.Equals("Actors"))
                {
                    // Each entry is "name" or "name:id". For "Bob:Primary" the name is Bob and
                    // FindElementType is asked for PrimaryActor. Without a colon the id stays
                    // empty, so the search is for Actor.
                    var actors = childNode.InnerText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var strActor in actors)
                    {
                        var actorName = strActor;
                        var idActor = "";
                        if (strActor.Contains(":"))
                        {
                            actorName = strActor.Split(':')[0];
                            // Only the part before the second colon is used as the id, and any
                            // further segments are dropped.
                            idActor = strActor.Split(':')[1];
                        }

                        // Only leading spaces are trimmed, so trailing spaces stay in the name.
                        actorName = actorName.TrimStart(' ');
                        var actorType = FindElementType(idActor + "Actor", "Actor");

                        var child = new TransformChildItem(actorType, actorName) { Parent = parent };
                        parent.ChildItems.Add(child);
                    }
                }
                else if (childNode.Name.Equals("Invokes"))
                {
                    var usecases = childNode.InnerText.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
                    foreach (var strUsecase in usecases)
                    {
                        var usecaseName = strUsecase.TrimStart(' ');
                        var idUsecase = "";
                        if (strUsecase.Contains(":"))
                        {
                            usecaseName = strUsecase.Split(':')[0];
                            idUsecase = strUsecase.Split(':')[1];
                        }

                        usecaseName = usecaseName.TrimStart(' ');
                        var usecaseType = FindElementType(idUsecase + "UseCase", "UseCase");

                        var child = new TransformChildItem(usecaseType, usecaseName) { Parent = parent };
                        parent.ChildItems.Add(child);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first ElementTypes member whose name equals searchedType exactly, with case
        /// counting. If none matches, it falls back to converting defaultType as a stereotype.
        /// </summary>
        private static ElementTypes FindElementType(string searchedType, string defaultType)
        {
            foreach (ElementTypes elementType in Enum.GetValues(typeof(ElementTypes)))
            {
                if (elementType.ToString().Equals(searchedType))
                {
                    return elementType;
                }
            }

            return ModelElementLogic.GetElementTypeFromStereotype(defaultType);
        }
    }
}
