/*
 * Builds Enterprise Architect use case content in a package from an XML document. Actors are
 * created first, then use cases. Each is linked by name to elements created earlier, and each use
 * case gets a Basic Path scenario built from its main steps and extensions. Elements can
 * optionally be placed on a diagram, which is laid out at the end. Each new EA object is saved
 * with Update before its ID is read or children are added to it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using BrilaRa.Model;
using EA;

namespace BrilaRa.Logic
{
    public class UCImportLogic
    {
        internal static void CreateFromXML(XmlDocument xmlDoc, Repository repository, Package destPackage, bool insertIntoDiagram)
        {
            // When insertIntoDiagram is false, diagram stays null and is still handed to
            // AddToDiagram and LayoutDiagram; when true, a diagram named after the package plus
            // "_ucImport" is selected or created.
            Diagram diagram = insertIntoDiagram ? ModelElementLogic.SelectOrCreateDiagram(destPackage, destPackage.Name + "_ucImport", true, "TELTETIX Toolbox::TELTETIX Business Layer") : null;

            List<EA.Element> actors = new List<EA.Element>();

            // Actors come before use cases so that the actor lists of use cases can resolve them.
            // The name and type attributes are required, since a missing one makes GetNamedItem
            // return null and the .Value access throw.
            foreach (XmlNode a in xmlDoc.GetElementsByTagName("actor"))
            {
                EA.Element act = (EA.Element)destPackage.Elements.AddNew(a.Attributes.GetNamedItem("name").Value, "Actor");

                act.Stereotype = a.Attributes.GetNamedItem("type").Value;
                act.Notes = a.InnerText;
                act.Update();
                destPackage.Elements.Refresh();
                destPackage.Update();

                XmlNode ext = a.Attributes.GetNamedItem("extends");

                // extends is matched by name only against actors created earlier in document
                // order, so a parent listed later gets no connector. The Trace runs from the
                // parent as client to the new actor as supplier.
                if (ext != null)
                {
                    EA.Element parent = actors.FirstOrDefault(existing => existing.Name == ext.Value);

                    if (parent != null)
                    {
                        EA.Connector conn = (EA.Connector)act.Connectors.AddNew("", "Trace");

                        conn.ClientID = parent.ElementID;
                        conn.SupplierID = act.ElementID;
                        conn.Update();
                        act.Connectors.Refresh();
                        act.Update();
                    }
                }

                actors.Add(act);
                ModelElementLogic.AddToDiagram(diagram, act);
            }

            List<EA.Element> usecases = new List<EA.Element>();

            foreach (XmlNode uc in xmlDoc.GetElementsByTagName("usecase"))
            {
                EA.Element usec = (EA.Element)destPackage.Elements.AddNew(uc.Attributes.GetNamedItem("name").Value, "UseCase");

                XmlNode desc = uc.SelectSingleNode("description");

                if (desc != null)
                {
                    usec.Notes = desc.InnerText;
                }

                usec.Stereotype = uc.Attributes.GetNamedItem("type").Value;
                usec.Update();
                destPackage.Elements.Refresh();
                destPackage.Update();

                XmlNode ext = uc.Attributes.GetNamedItem("extends");

                // Uses the same earlier-only name match as for actors; here the parent use case
                // becomes the client of an invokes-stereotyped Dependency.
                if (ext != null)
                {
                    EA.Element parent = usecases.FirstOrDefault(existing => existing.Name == ext.Value);

                    if (parent != null)
                    {
                        EA.Connector conn = (EA.Connector)usec.Connectors.AddNew("", "Dependency");

                        conn.ClientID = parent.ElementID;
                        conn.SupplierID = usec.ElementID;
                        conn.Stereotype = "invokes";
                        conn.Update();
                        usec.Connectors.Refresh();
                        usec.Update();
                    }
                }

                XmlNode actrs = uc.SelectSingleNode("actors");

                if (actrs != null)
                {
                    // Comma lists are split after collapsing comma-space, e.g. "A, B,C" gives A, B
                    // and C; any name that matches no actor exactly is skipped.
                    string[] actorNames = actrs.InnerText.Replace(", ", ",").Split(',');

                    foreach (string actorName in actorNames)
                    {
                        EA.Element actor = actors.FirstOrDefault(a => a.Name == actorName);

                        if (actor != null)
                        {
                            EA.Connector conn = (EA.Connector)usec.Connectors.AddNew("", "Association");

                            conn.ClientID = usec.ElementID;
                            conn.SupplierID = actor.ElementID;
                            conn.Update();
                            usec.Connectors.Refresh();
                            usec.Update();
                        }
                    }
                }

                List<EA.ScenarioStep> steps = new List<EA.ScenarioStep>();

                // Every use case gets exactly one Basic Path scenario, even when the XML has no
                // main steps.
                EA.Scenario basicPath = (EA.Scenario)usec.Scenarios.AddNew("scenario", "Basic Path");

                basicPath.Update();
                usec.Scenarios.Refresh();
                usec.Update();

                foreach (XmlNode n in uc.SelectNodes("main/step"))
                {
                    XmlNode action = n.SelectSingleNode("action");

                    if (action != null)
                    {
                        EA.ScenarioStep step = (EA.ScenarioStep)basicPath.Steps.AddNew(action.InnerText, "1");

                        // The number attribute must exist. If it is not an integer, num stays 0,
                        // Pos keeps the value AddNew gave it, and extensions with extending='0'
                        // get attached to this step.
                        if (int.TryParse(n.Attributes.GetNamedItem("number").Value, out int num))
                        {
                            step.Pos = num;
                        }

                        step.StepType = EA.ScenarioStepType.stActor;
                        step.Update();
                        basicPath.Steps.Refresh();
                        basicPath.Update();
                        steps.Add(step);

                        // Extensions are found by their extending attribute matching this step's
                        // number, e.g. step 3 picks extension[@extending='3']. Each one becomes an
                        // Alternate named by its own number attribute.
                        foreach (XmlNode e in uc.SelectNodes(string.Format("extension[@extending='{0}']", num)))
                        {
                            EA.ScenarioExtension extension = (EA.ScenarioExtension)step.Extensions.AddNew(e.Attributes.GetNamedItem("number").Value, "Alternate");
                            extension.Update();
                            step.Extensions.Refresh();
                            step.Update();
                            XmlNode joinAttr = e.Attributes.GetNamedItem("joining");

                            if (joinAttr != null)
                            {
                                extension.Join = joinAttr.Value;
                            }

                            foreach (XmlNode s in e.SelectNodes("step"))
                            {
                                XmlNode extAction = s.SelectSingleNode("action");

                                if (extAction != null)
                                {
                                    // Extension steps get an empty name, and the action text goes
                                    // into Uses instead.
                                    EA.ScenarioStep extStep = (EA.ScenarioStep)extension.Scenario.Steps.AddNew("", "1");

                                    if (int.TryParse(s.Attributes.GetNamedItem("number").Value, out int snum))
                                    {
                                        extStep.Pos = snum;
                                    }

                                    extStep.Uses = extAction.InnerText;
                                    extStep.Update();
                                    extension.Scenario.Steps.Refresh();
                                    extension.Scenario.Update();
                                }
                            }

                            // Join is assigned after the extension's first Update, so this second
                            // Update is what saves it.
                            extension.Update();
                        }
                    }
                }

                usecases.Add(usec);
                ModelElementLogic.AddToDiagram(diagram, usec);
            }

            // Layout runs once, after all actors and use cases have been added.
            ModelElementLogic.LayoutDiagram(repository, diagram);
        }
    }
}
