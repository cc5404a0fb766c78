// Part of the host stand-in: fills a new repository with a small TELTETIX model, as a user would
// draw it in EA: an information layer diagram with two tagged use cases, an actor and relations
// of two layers, and a FREDOSAR rule: the activity "Night" with an initial node, the time decision
// "7:05" whose "before" branch sends a push and whose "after" branch ends, and a final node.
using System.Linq;
using EA;

namespace EAHost
{
    public static class Sample
    {
        public static void Fill(Repository repository)
        {
            Package model = repository.Models.AddNew("Model", "");
            model.Update();
            Package package = model.Packages.AddNew("Business", "");
            package.Update();
            Diagram diagram = package.Diagrams.AddNew("Layer", "TELTETIX Toolbox::TELTETIX Information Layer");
            diagram.Update();

            Element order = AddElement(package, diagram, "Order Goods", "UseCase", "TELTETIX::Business Use Case", "0.5");
            Element pay = AddElement(package, diagram, "Pay Invoice", "UseCase", "TELTETIX::High Level Use Case", null);
            Element customer = AddElement(package, diagram, "Customer", "Actor", "TELTETIX::Business Actor", "0.6");

            Connect(order, pay, "Information Flow");
            Connect(order, customer, "Component Link");

            Package rules = model.Packages.AddNew("Rules", "");
            rules.Update();
            Element activity = rules.Elements.AddNew("Night", "Activity");
            activity.Update();
            Diagram night = activity.Diagrams.AddNew("Night", "Activity");
            night.Update();
            Element start = AddNode(activity, night, "Start", "StateNode", 100, "");
            Element time = AddNode(activity, night, "7:05", "Decision", 0, "time");
            Element push = AddNode(activity, night, "Notify", "Action", 0, "MobilePushAction");
            Element end = AddNode(activity, night, "End", "StateNode", 101, "");
            foreach (var tag in new[] { new[] { "TITLE", "Late" }, new[] { "BODY", "Lights off" }, new[] { "TYPE", "2" } })
            {
                ((TaggedValue)push.TaggedValues.AddNew(tag[0], tag[1])).Update();
            }
            AddFlow(start, time, "");
            AddFlow(time, push, "before");
            AddFlow(time, end, "after");
            AddFlow(push, end, "");
        }

        private static Element AddNode(Element activity, Diagram diagram, string name, string type, int subtype, string stereotype)
        {
            Element node = activity.Elements.AddNew(name, type);
            node.Subtype = subtype;
            node.Stereotype = stereotype;
            node.Update();
            DiagramObject diagramObject = diagram.DiagramObjects.AddNew("", "");
            diagramObject.ElementID = node.ElementID;
            diagramObject.Update();
            return node;
        }

        private static void AddFlow(Element source, Element target, string guard)
        {
            Connector flow = source.Connectors.AddNew("", "ControlFlow");
            flow.SupplierID = target.ElementID;
            flow.TransitionGuard = guard;
            flow.Update();
        }

        public static Element AddElement(Package package, Diagram diagram, string name, string type, string stereotype, string version)
        {
            Element element = package.Elements.AddNew(name, type);
            element.Stereotype = stereotype;
            element.Update();
            TaggedValue tag = element.TaggedValues.AddNew(version == null ? "TELTETIX::TELTETIX Element::Owner" : "TELTETIX::TELTETIX Element::Toolbox Version", version ?? "Sales");
            tag.Update();
            DiagramObject diagramObject = diagram.DiagramObjects.AddNew("", "");
            diagramObject.ElementID = element.ElementID;
            diagramObject.Update();
            return element;
        }

        public static void Connect(Element client, Element supplier, string stereotype)
        {
            Connector connector = client.Connectors.AddNew("", "Dependency");
            connector.SupplierID = supplier.ElementID;
            connector.Stereotype = stereotype;
            connector.Update();
        }

        public static Package FindPackage(Collection packages, string name)
        {
            foreach (Package package in packages)
            {
                Package found = package.Name == name ? package : FindPackage(package.Packages, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static Diagram FindDiagram(Collection packages, string name)
        {
            foreach (Package package in packages)
            {
                Diagram found = package.Diagrams.Cast<Diagram>().FirstOrDefault(d => d.Name == name) ?? FindDiagram(package.Packages, name);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }
    }
}
