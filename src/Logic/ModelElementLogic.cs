/*
 * Reads TELTETIX-tagged use cases, actors and nodes from an EA repository or its current diagram
 * into ModelElement lists. It turns one element's connections into TransformItem trees and writes
 * those trees back as a package, elements, connectors, diagrams, an optional matrix and an
 * optional chained scenario. Static lookup tables tie each ElementTypes value to an EA type and
 * stereotype, a default child type, a diagram type and a connection stereotype; the extract and
 * transform steps rely on them. A second group instantiates or links an element selected in the
 * project tree into the open diagram, copying ports inherited along Generalization connectors,
 * their connectors and their requirements. Those steps share a static element cache that lasts
 * until ClearElementCache runs, which InstantiateElement does at its end. Several helpers read
 * t_object columns by SQL and return null on any failure.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Toolbox.Core;
using Toolbox.Core.Logic;
using EA;
using System.Xml.Linq;
using Toolbox.Core.Helpers;
using System.Collections;
using BrilaRa.Model;
using static BrilaRa.Model.ModelElement;

namespace BrilaRa.Logic
{
    public class ModelElementLogic
    {
        /// <summary>
        /// The first entry of each array is the generic EA element type used when creating an
        /// element; the optional second is the fully qualified stereotype.
        /// GetStereotypeFromElementType prefers the second, while GetElementTypeFromStereotype
        /// searches both in dictionary order.
        /// </summary>
        private static readonly Dictionary<ElementTypes, string[]> ElementToStereotypeMap = new Dictionary<ElementTypes, string[]>
        {
            { ElementTypes.BusinessUseCase, new[] { "UseCase", "TELTETIX::Business Use Case" } },
            { ElementTypes.HighLevelUseCase, new[] { "UseCase", "TELTETIX::High Level Use Case" } },
            { ElementTypes.PrimaryUseCase, new[] { "UseCase", "TELTETIX::Primary Use Case" } },
            { ElementTypes.BusinessActor, new[] { "Actor", "TELTETIX::Business Actor" } },
            { ElementTypes.LogicalActor, new[] { "Actor", "TELTETIX::Logical Actor" } },
            { ElementTypes.UseCase, new[] { "UseCase" } },
            { ElementTypes.Component, new[] { "Node" } }
        };

        /// <summary>
        /// Default child type per element type, giving two chains: BusinessUseCase,
        /// HighLevelUseCase, PrimaryUseCase, UseCase; and BusinessActor, LogicalActor, Component.
        /// Types not listed fall back to Component in GetDefaultChildElementType.
        /// </summary>
        private static readonly Dictionary<ElementTypes, ElementTypes> ElementToChildElementMap = new Dictionary<ElementTypes, ElementTypes>
        {
            { ElementTypes.BusinessUseCase, ElementTypes.HighLevelUseCase },
            { ElementTypes.HighLevelUseCase, ElementTypes.PrimaryUseCase },
            { ElementTypes.PrimaryUseCase, ElementTypes.UseCase },
            { ElementTypes.BusinessActor, ElementTypes.LogicalActor },
            { ElementTypes.LogicalActor, ElementTypes.Component }
        };

        /// <summary>
        /// Diagram type used for the diagram created for a transform root of this element type;
        /// unlisted types get a Composite Structure diagram.
        /// </summary>
        private static readonly Dictionary<ElementTypes, string> ElementToDiagramTypeMap = new Dictionary<ElementTypes, string>
        {
            { ElementTypes.BusinessUseCase, "TELTETIX Toolbox::TELTETIX Business Layer" },
            { ElementTypes.HighLevelUseCase, "TELTETIX Toolbox::TELTETIX Business Layer" },
            { ElementTypes.PrimaryUseCase, "TELTETIX Toolbox::TELTETIX Function Layer" },
            { ElementTypes.BusinessActor, "TELTETIX Toolbox::TELTETIX Function Layer" },
            { ElementTypes.LogicalActor, "TELTETIX Toolbox::TELTETIX Component Layer" },
        };

        /// <summary>
        /// Maps the matrix type key passed to TransformModel to the diagram type of the matrix
        /// diagram; unknown keys fall back to Composite Structure.
        /// </summary>
        private static readonly Dictionary<string, string> MatrixToDiagramTypeMap = new Dictionary<string, string>
        {
            { "TELTETIX_Business_Layer", "TELTETIX Toolbox::TELTETIX Business Layer" },
            { "TELTETIX_Function_Layer", "TELTETIX Toolbox::TELTETIX Function Layer" },
            { "TELTETIX_Information_Layer", "TELTETIX Toolbox::TELTETIX Information Layer" },
            { "TELTETIX_Communication_Layer", "TELTETIX Toolbox::TELTETIX Communication Layer" },
            { "TELTETIX_Component_Layer", "TELTETIX Toolbox::TELTETIX Component Layer" },
        };

        /// <summary>
        /// Outer key is the root item's type, inner key the connected item's type; the value is
        /// "invokes", "trace" or "Association". ProcessTransformItems turns "Association" into an
        /// Association connector, and every other value into a Dependency carrying that stereotype.
        /// Pairs not listed default to "trace".
        /// </summary>
        private static readonly Dictionary<ElementTypes, Dictionary<ElementTypes, string>> ElementToElementConnectionTypeMap = new Dictionary<ElementTypes, Dictionary<ElementTypes, string>>
        {
            { 
                ElementTypes.BusinessUseCase, 
                new Dictionary<ElementTypes, string>()
                { 
                    { ElementTypes.BusinessUseCase, "invokes" },
                    { ElementTypes.HighLevelUseCase, "invokes" },
                    { ElementTypes.PrimaryUseCase, "invokes" },
                    { ElementTypes.BusinessActor, "Association" }
                }
            },
            {
                ElementTypes.HighLevelUseCase,
                new Dictionary<ElementTypes, string>()
                { 
                    { ElementTypes.HighLevelUseCase, "invokes" },
                    { ElementTypes.PrimaryUseCase, "invokes" },
                    { ElementTypes.BusinessActor, "Association" },
                    { ElementTypes.LogicalActor, "Association" }
                }
            },
            {
                ElementTypes.PrimaryUseCase,
                new Dictionary<ElementTypes, string>()
                {
                    { ElementTypes.PrimaryUseCase, "invokes" },
                    { ElementTypes.LogicalActor, "Association" }
                }
            },
            {
                ElementTypes.BusinessActor,
                new Dictionary<ElementTypes, string>()
                {
                    { ElementTypes.LogicalActor, "trace" },
                }
            },
            {
                ElementTypes.LogicalActor,
                new Dictionary<ElementTypes, string>()
                {
                    { ElementTypes.Component, "trace" },
                }
            }
        };

        private const string RootPackageName = "Transformations";

        /// <summary>
        /// Builds ModelElements only from objects on the repository's current diagram, using the
        /// same tag and type filters as TraverseElements but without its nested-element walk or
        /// GUID check. An element shown twice on the diagram therefore yields two entries.
        /// </summary>
        public static List<ModelElement> ExtractElementsFromDiagram(EA.Repository repository)
        {
            var modelElements = new List<ModelElement>();
            // With no open diagram the result is an empty list, not null.
            var currentDiagram = repository.GetCurrentDiagram();

            if (currentDiagram == null)
                return modelElements;

            foreach (DiagramObject diagramObject in currentDiagram.DiagramObjects)
            {
                var currElement = repository.GetElementByID(diagramObject.ElementID);

                // Only elements carrying at least one tag from the TELTETIX profile are taken.
                if (!currElement.TaggedValues.Cast<TaggedValue>().Any(taggedValue => taggedValue.FQName.StartsWith("TELTETIX::")))
                    continue;

                // Only EA types UseCase, Actor and Node pass; a TELTETIX-tagged element of any
                // other type is dropped.
                if (!IsValidElementType(currElement))
                    continue;

                // The ElementType comes from the stereotype text alone, so an element whose
                // stereotype is not in the map becomes a Component.
                var modelElement = new ModelElement(currElement)
                {
                    ElementType = GetElementTypeFromStereotype(currElement.Stereotype)
                };

                // get all connected elements
                foreach (IDualConnector connector in currElement.Connectors)
                {
                    // Takes the connector's far end: the supplier when this element is the client,
                    // otherwise the client.
                    var clientSupplierId = connector.SupplierID != currElement.ElementID ? connector.SupplierID : connector.ClientID;

                    // A connector leading to the element's own parent is not counted as a
                    // connection.
                    if (clientSupplierId == currElement.ParentID)
                        continue;

                    modelElement.ConnectedToElements.Add(repository.GetElementByID(clientSupplierId));
                }

                modelElements.Add(modelElement);
            }

            return modelElements;
        }

        /// <summary>
        /// With no package the whole repository is walked, every model and all nested packages;
        /// with a package only that package's elements and their nested elements are read, not its
        /// subpackages.
        /// </summary>
        public static List<ModelElement> ExtractElements(EA.Repository repository, Package package = null)
        {
            var modelElements = new List<ModelElement>();

            if (package == null)
            {   // scan all packages
                TraversePackages(repository, ref modelElements, repository.Models);
            }
            else
            {   // scan only elements of package
                TraverseElements(repository, ref modelElements, package.Elements, package);
            }

            return modelElements;
        }

        /// <summary>
        /// Depth-first over the package tree: a package's elements are collected before those of
        /// its subpackages.
        /// </summary>
        private static void TraversePackages(EA.Repository repository, ref List<ModelElement> modelElements, Collection packages)
        {
            foreach (Package package in packages)
            {
                TraverseElements(repository, ref modelElements, package.Elements, package);
                TraversePackages(repository, ref modelElements, package.Packages);
            }
        }

        /// <summary>
        /// Collects tagged, valid elements into the shared list, recording the package they were
        /// found in. Nested elements are walked before their owner is examined, so children appear
        /// in the list ahead of their parents.
        /// </summary>
        private static void TraverseElements(EA.Repository repository, ref List<ModelElement> modelElements, Collection elements, Package package)
        {
            foreach (Element element in elements)
            {
                // The recursion keeps the outer package, so nested elements report the package of
                // their top-level owner.
                TraverseElements(repository, ref modelElements, element.Elements, package);

                if (!element.TaggedValues.Cast<TaggedValue>().Any(taggedValue => taggedValue.FQName.StartsWith("TELTETIX::")))
                    continue;

                if (!IsValidElementType(element))
                    continue;

                // Skips an element already collected, matched by GUID; this is a linear scan of
                // the list for each element.
                if (modelElements.Any(elem => elem.Element.ElementGUID == element.ElementGUID))
                    continue;

                var modelElement = new ModelElement(element, package)
                {
                    ElementType = GetElementTypeFromStereotype(element.Stereotype)
                };

                foreach (IDualConnector connector in element.Connectors)
                {
                    var clientSupplierId = connector.SupplierID != element.ElementID ? connector.SupplierID : connector.ClientID;

                    if (clientSupplierId == element.ParentID)
                        continue;

                    modelElement.ConnectedToElements.Add(repository.GetElementByID(clientSupplierId));
                }

                modelElements.Add(modelElement);
            }
        }

        /// <summary>
        /// Example: PrimaryUseCase gives UseCase, while UseCase, which has no entry, gives
        /// Component.
        /// </summary>
        public static ElementTypes GetDefaultChildElementType(ElementTypes elementType)
        {
            if (ElementToChildElementMap.TryGetValue(elementType, out ElementTypes val))
                return val;

            return ElementTypes.Component;
        }

        public static ElementTypes GetElementTypeFromStereotype(string stereotype)
        {
            // The match tests whether a mapped name contains the given stereotype, not equality,
            // and dictionary order decides ties; for example "UseCase" is found in the first entry
            // and yields BusinessUseCase. An empty stereotype matches nothing.
            var element = ElementToStereotypeMap
                .Where(kvp => kvp.Value.Any(val => !string.IsNullOrEmpty(stereotype) && val.Contains(stereotype)))
                .Select(kvp => (ElementTypes?)kvp.Key)
                .FirstOrDefault();
            // Any stereotype not found in the map, and an empty or null one, falls back to
            // Component.
            return element ?? ElementTypes.Component;
        }

        /// <summary>
        /// Returns the stereotype to set on a new element: BusinessActor gives "TELTETIX::Business
        /// Actor", UseCase gives "UseCase", Component gives "Node", and an unmapped type gives
        /// "Node".
        /// </summary>
        public static string GetStereotypeFromElementType(ElementTypes elementType)
        {
            if (ElementToStereotypeMap.TryGetValue(elementType, out string[] val))
                return val.Length < 2 ? val[0] : val[1];

            return "Node";
        }

        /// <summary>
        /// Returns the first array entry, the EA type passed to Elements.AddNew; for example
        /// HighLevelUseCase gives "UseCase" and unmapped types give "Node".
        /// </summary>
        public static string GetGenericTypeFromElementType(ElementTypes elementType)
        {
            if (ElementToStereotypeMap.TryGetValue(elementType, out string[] val))
                return val[0];

            return "Node";
        }

        /// <summary>
        /// Lookup is by exact key; the key must not be null, because Dictionary.TryGetValue throws
        /// on a null key.
        /// </summary>
        public static string GetDiagramTypeFromMatrixType(string matrixType)
        {
            if (MatrixToDiagramTypeMap.TryGetValue(matrixType, out string val))
                return val;

            return "UML Structural::Composite Structure";
        }

        /// <summary>
        /// Used by ProcessTransformItems for the diagram type of each root item's diagram.
        /// </summary>
        public static string GetDiagramTypeFromElementType(ElementTypes elementType)
        {
            if (ElementToDiagramTypeMap.TryGetValue(elementType, out string val))
                return val;

            return "UML Structural::Composite Structure";
        }

        /// <summary>
        /// Example: from BusinessActor to LogicalActor gives "trace", from PrimaryUseCase to
        /// LogicalActor gives "Association", and from PrimaryUseCase to BusinessActor, which has no
        /// inner entry, falls back to "trace".
        /// </summary>
        public static string GetConnectionTypeFromElements(ElementTypes from, ElementTypes to)
        {
            string val = string.Empty;
            if (ElementToElementConnectionTypeMap.TryGetValue(from, out var innerDict))
            {
                // A missing inner key sets val to null, which the IsNullOrEmpty check below treats
                // the same as a missing outer key.
                innerDict.TryGetValue(to, out val);
            }

            if (!string.IsNullOrEmpty(val))
                return val;

            return "trace";
        }

        /// <summary>
        /// Compares against EA's element Type string, not the stereotype.
        /// </summary>
        private static bool IsValidElementType(Element element)
        {
            string type = element.Type;

            return type == "UseCase" || type == "Actor" || type == "Node";
        }

        /// <summary>
        /// Adds each connection of modelElement under transformParent. Connections of the parent's
        /// default child type become child items; other connections, when addToTransformItems is
        /// set, become new top-level items and are expanded once more with addToTransformItems
        /// false. That stops the expansion after one extra level. A null parent or model element
        /// ends the call without changes.
        /// </summary>
        public static void AddTransformItems(ObservableCollection<TransformItem> transformItems, List<ModelElement> modelElements, TransformItem transformParent, ModelElement modelElement, bool addToTransformItems)
        {
            if (transformParent == null || modelElement == null)
                return;

            foreach (var elem in modelElement.ConnectedToElements)
            {
                var elemType = GetElementTypeFromStereotype(elem.Stereotype);

                // Compares the enum values numerically, so connected elements whose type ranks
                // below the parent item's type are ignored.
                if (elemType < transformParent.ElementType)
                    continue;

                // Child-ness is judged against modelElement's type, which can differ from
                // transformParent's type, and is not judged against the connected element's own
                // type.
                if (elemType == GetDefaultChildElementType(modelElement.ElementType))
                {
                    var childItem = new TransformChildItem(elemType, elem.Name)
                    {
                        Parent = transformParent,
                        Element = elem
                    };

                    transformParent.ChildItems.Add(childItem);
                }
                else if(addToTransformItems)
                {
                    // The new item starts from the existing EA element and the type derived from
                    // its stereotype.
                    var newTransformItem = new TransformItem(elem, elemType);
                    transformItems.Add(newTransformItem);

                    // The ModelElement for the new item is looked up by GUID; if modelElements is
                    // null or holds no match, the recursive call returns at once and the new item
                    // gets no children.
                    AddTransformItems(transformItems, modelElements, newTransformItem, 
                        modelElements?.FirstOrDefault(me => me.Element.ElementGUID == elem.ElementGUID), false);
                }
            }
        }

        /// <summary>
        /// Writes the transform list into the first model, under a package named "Transformations_"
        /// plus the first item's name. That first item is the root of the whole run. Nothing is
        /// written when the repository has no models or the list is empty.
        /// </summary>
        public static void TransformModel(EA.Repository repository, ObservableCollection<TransformItem> transformItems, string matrixType, bool chainChildUseCases)
        {
            if (repository.Models.Count < 1 || transformItems.Count == 0)
                return;

            // If the first model does not cast to a Package, SelectOrCreatePackage receives null.
            var rootPackage = repository.Models.GetAt(0) as Package;

            // select or create root package
            rootPackage = SelectOrCreatePackage(rootPackage, "Transformations_" + transformItems[0].Name);

            if (rootPackage == null)
                return;

            // The whole list is processed with its first item as the root, so the root appears
            // both as the root and as an item of the list.
            var rootDiagramName = ProcessTransformItems(repository, transformItems, rootPackage, transformItems[0], chainChildUseCases);

            // An empty matrix type or a failed root processing skips the matrix; a null matrix
            // type is not caught by this check.
            if (matrixType == "" || string.IsNullOrEmpty(rootDiagramName))
                return;

            // select or create 'matrix' diagram at root level with root diagram name
            var matrixDiagram = ModelElementLogic.SelectOrCreateDiagram(rootPackage, rootDiagramName,
                true, GetDiagramTypeFromMatrixType(matrixType));

            // create data from transform list
            MatrixLogic.CreateMatrixInDiagram(repository, matrixDiagram, MatrixLogic.GetMatrixTypeFromTRXEntry(matrixType));
        }

        /// <summary>
        /// Processes one level of the tree. It makes sure every item has an element, links each
        /// item to the root with a connector chosen from the connection map, places them on the
        /// root's diagram, and recurses into each item's children with that item as root. The chain
        /// scenario is created only at the top level and is then passed down, so nested steps land
        /// in the same scenario. It returns the root diagram's name, or empty when an argument is
        /// missing.
        /// </summary>
        private static string ProcessTransformItems(EA.Repository repository, IEnumerable<ITransformItem> transformItems, Package rootPackage, ITransformItem rootItem, bool chainChildUseCases, Scenario chainScenario = null)
        {
            // A root item without an EA element ends processing, even though items in the list may
            // still be created below.
            if (transformItems == null || rootPackage == null || rootItem?.Element == null)
                return string.Empty;

            int rootElementId = rootItem.Element.ElementID;
            // The enum name plus the item name: a PrimaryUseCase named Login gives
            // "PrimaryUseCase_Login". TransformModel reuses this name for the matrix diagram.
            var rootDiagramName = $"{rootItem.ElementType}_{rootItem.Name}";

            // create technical use case choosing a basic path
            if (chainChildUseCases && chainScenario == null && rootItem.Element.Type == "UseCase")
            {
                // Reuses the root use case's "Basic Path" scenario if it exists, otherwise creates
                // one, and then empties it.
                chainScenario = ModelElementLogic.SelectOrCreateScenario(rootItem.Element, "Basic Path", true);

                // remove all scenario steps from array for a clean chain (not keeping older steps);
                // from the last one, so no step is skipped when the count shrinks
                for (short i = (short)(chainScenario.Steps.Count - 1); i >= 0; i--)
                {
                    chainScenario.Steps.Delete(i);
                };
                // Refresh and Update persist the deletions before new steps are added, so the step
                // count read below is zero.
                chainScenario.Steps.Refresh();
                chainScenario.Update();
            }

            // Steps added in recursive calls go on from the steps already in the shared scenario.
            int scenarioStepPosCount = chainScenario == null ? 1 : chainScenario.Steps.Count + 1;

            // select or create root element diagram
            var rootDiagram = ModelElementLogic.SelectOrCreateDiagram(rootPackage, rootDiagramName,
                rootItem.ShouldCreateDiagram, GetDiagramTypeFromElementType(rootItem.ElementType));
            // The root diagram may be null when ShouldCreateDiagram is false and none exists;
            // AddToDiagram and LayoutDiagram then do nothing.
            AddToDiagram(rootDiagram, rootItem.Element);

            // At the top level this list includes the root item itself; its ID matches
            // rootElementId, so it gets no connector or scenario step, but it is still added to
            // the diagram and its children are processed.
            foreach (var item in transformItems)
            {
                // if no Element exists create it.
                if (item.Element == null)
                {
                    // A missing element is created in the root package, whatever level it sits at,
                    // with the generic EA type and the full stereotype from the map; the new
                    // element is stored back on the item.
                    item.Element = rootPackage.Elements.AddNew(item.Name,
                        GetGenericTypeFromElementType(item.ElementType)) as Element;
                    item.Element.Stereotype = GetStereotypeFromElementType(item.ElementType);
                    item.Element.Update();
                    rootPackage.Elements.Refresh();
                    rootPackage.Update();
                }

                // if element is not root element, create a connection between both elements
                if (item.Element.ElementID != rootElementId)
                {
                    // Any existing connector between the item and the root, in either direction
                    // and of any type, prevents a second one.
                    var hasConnection = item.Element.Connectors.Cast<Connector>()
                        .Any(connector => connector.ClientID == rootElementId || connector.SupplierID == rootElementId);

                    if (!hasConnection)
                    {
                        // The root's type is "from" and the item's type is "to"; an item created
                        // above has the type it was given, so the map lookup stays consistent.
                        string traceStereotype = ModelElementLogic.GetConnectionTypeFromElements(rootItem.ElementType, item.ElementType);
                        string connectionType = "Dependency";

                        // on Dependency connections, trace stereotype gets lost, like on Assocations
                        if (traceStereotype == "Association")
                        {
                            connectionType = "Association";
                            traceStereotype = "";
                        }

                        // The root is always the client and the item the supplier, which is the
                        // direction the invokes check below looks for.
                        Connector connector = item.Element.Connectors.AddNew("", connectionType) as Connector;
                        connector.ClientID = rootElementId;
                        connector.SupplierID = item.Element.ElementID;
                        connector.Stereotype = traceStereotype;
                        connector.Update();

                        item.Element.Connectors.Refresh();
                        item.Element.Update();
                    }
                }

                if (chainScenario != null)
                {
                    // if Element has an internal connection, put Element as use case step
                    if (item.Element?.Type == "UseCase" && item.Element.ElementID != rootElementId)
                    {
                        // check if former step has connection to current sequence item
                        var hasConnection = item.Element.Connectors.Cast<Connector>()
                            .Any(connector => connector.Stereotype.ToLower() == "invokes" && connector.ClientID == rootElementId);

                        if (hasConnection)
                        {
                            // The step text wraps the invoked element's name, and Link holds its
                            // GUID so the step points at that element.
                            var scenarioAddNew = chainScenario.Steps.AddNew(" [Invokes:" + item.Element.Name + "]", "0") as ScenarioStep;
                            scenarioAddNew.Link = item.Element.ElementGUID;
                            // Step positions count up from the scenario's steps for each step
                            // actually added.
                            scenarioAddNew.Pos = scenarioStepPosCount++;
                            scenarioAddNew.Update();

                            chainScenario.Steps.Refresh();
                            chainScenario.Update();
                        }
                    }
                }

                // Every item, including one that already had a connector, is placed on the root
                // diagram if it is not already there.
                AddToDiagram(rootDiagram, item.Element);

                // Children go to a recursive call with this item as root, chaining off and the
                // shared scenario passed on. Their connectors and diagram placement therefore use
                // the item's own diagram.
                ProcessTransformItems(repository, item.GetChildItems(), rootPackage, item, false, chainScenario);
            }

            // generate diagram from Scenario (chain if type chain)
            if (chainChildUseCases && chainScenario != null)
            {
                // Runs only in the top-level call, since recursive calls pass chainChildUseCases
                // as false; the activity diagram is generated from the root element's scenario.
                if (rootItem.Element != null)
                {
                    rootItem.Element.Update();
                    repository.GetProjectInterface().GenerateDiagramFromScenario(rootItem.Element.ElementGUID,
                        EA.EnumScenarioDiagramType.sdActivity, 1);
                }
            }

            // Every level lays out its own root diagram after all its items and their subtrees are
            // placed.
            LayoutDiagram(repository, rootDiagram);

            return rootDiagramName;
        }

        public static EA.Element CreateKPIEntryForElement(EA.Repository repository, EA.Element element, string kpiName)
        {
            var kpiElement = GetKPIClassElement(repository, kpiName);

            if (kpiElement == null)
                return null;

            var packageId = element.PackageID;

            var package = repository.GetPackageByID(packageId);

            return null;
        }

        /// <summary>
        /// Looks up the first Class element with stereotype TELTETIX_KPI and the given name through
        /// a direct SQL query on t_object. Any failure in the query, the XML parse or the ID
        /// conversion gives null, as does an empty result.
        /// </summary>
        public static EA.Element GetKPIClassElement(EA.Repository repository, string kpiName)
        {
            try
            {
                // Single quotes in the name are doubled so the value stays inside the SQL string
                // literal; a null name yields an empty literal.
                var foundElements = XDocument.Parse(repository.SQLQuery("Select Object_ID from t_object where Name = '" + kpiName?.Replace("'", "''") + "' and Object_Type = 'Class' and Stereotype = 'TELTETIX_KPI'"));
                // The query is deferred, so the row parsing and GetElementByID run inside
                // FirstOrDefault below, within the try, and only for the first row.
                var elements = foundElements.Root.Descendants("Row").Select(row => new
                {
                    elemId = row.Element("Object_ID").Value
                }).Select(row => int.Parse(row.elemId)).Select(elemId => repository.GetElementByID(elemId));

                return elements.FirstOrDefault();
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Finds a direct subpackage by exact name or adds one; an existing package is also saved
        /// through Update. A null root throws.
        /// </summary>
        public static Package SelectOrCreatePackage(Package root, string packageName)
        {
            Package retPackage = (root.Packages.Cast<Package>()
                .FirstOrDefault(p => p.Name == packageName)
                ?? root.Packages.AddNew(packageName, "Nothing") as Package);

            retPackage?.Update();

            return retPackage;
        }

        /// <summary>
        /// Looks up the diagram by name only; diagramType is used only when a new diagram is
        /// created, so an existing diagram of another type with the same name is returned as it is.
        /// When nothing is found and creation is off, the result is null, but the package is still
        /// refreshed and updated.
        /// </summary>
        public static Diagram SelectOrCreateDiagram(Package root, string diagramName, bool createIfNotExists, string diagramType)
        {
            var retDiagram = root.Diagrams.Cast<Diagram>()
                .FirstOrDefault(p => p.Name == diagramName)
                ?? (createIfNotExists ? root.Diagrams.AddNew(diagramName, diagramType) as Diagram : null);

            retDiagram?.Update();
            root.Diagrams.Refresh();
            root.Update();

            return retDiagram;
        }

        /// <summary>
        /// Matches on the scenario Type, and a new scenario uses scenarioType as both its name and
        /// its type. Null is returned only when none exists and creation is off.
        /// </summary>
        public static Scenario SelectOrCreateScenario(Element element, string scenarioType, bool createIfNotExists)
        {
            var retScenario = element.Scenarios.Cast<Scenario>()
                .FirstOrDefault(p => p.Type == scenarioType)
                ?? (createIfNotExists ? element.Scenarios.AddNew(scenarioType, scenarioType) as Scenario : null);

            retScenario?.Update();
            element.Scenarios.Refresh();
            element.Update();

            return retScenario;
        }

        /// <summary>
        /// A null diagram is ignored; otherwise the diagram is closed and then laid out by GUID
        /// through the project interface.
        /// </summary>
        public static void LayoutDiagram(EA.Repository repository, Diagram diagram)
        {
            if (diagram == null)
                return;

            // The diagram is closed first; InsertSelectedElement reopens its diagram afterwards
            // with OpenDiagram.
            repository.CloseDiagram(diagram.DiagramID);
            repository.GetProjectInterface().LayoutDiagramEx(diagram.DiagramGUID,
                (int)EA.ConstLayoutStyles.lsDiagramDefault, 4, 20, 20, false);
        }

        /// <summary>
        /// Idempotent: an element already on the diagram, matched by ElementID, is not added again.
        /// Nulls are ignored, so callers need no checks.
        /// </summary>
        public static void AddToDiagram(Diagram destDiagram, Element element)
        {
            if (destDiagram == null || element == null)
                return;

            // check if element is already added to the diagram
            var hasConnection = destDiagram.DiagramObjects.Cast<DiagramObject>()
                .Any(diagObject => diagObject.ElementID == element.ElementID);

            if (hasConnection)
                return;

            // A new diagram object gets only the element ID; its position is left to a later
            // layout.
            DiagramObject dia = destDiagram.DiagramObjects.AddNew("", "") as DiagramObject;
            dia.ElementID = element.ElementID;
            dia.Update();

            destDiagram.DiagramObjects.Refresh();
            destDiagram.Update();
        }

        /// <summary>
        /// Reads the classifier column of the element's t_object row by SQL and returns the first
        /// non-zero classifier as an element. It returns null when there is none or on any error.
        /// </summary>
        public static Element GetClassifierElement(EA.Repository repository, Element element)
        {
            try
            {
                var foundElements = XDocument.Parse(repository.SQLQuery(
                    $"Select classifier from t_object where object_id = {element.ElementID}"));

                var elements = foundElements.Root.Descendants("Row").Select(row => new
                {
                    classifier = row.Element("classifier").Value
                });

                foreach (var foundElement in elements)
                {
                    var clsValue = int.Parse(foundElement.classifier);
                    // A classifier of 0 is skipped.
                    if (clsValue != 0)
                        return repository.GetElementByID(clsValue);
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// Reads the element's RunState text and returns the value recorded for the named variable,
        /// or null when there is no match or on error.
        /// </summary>
        public static string GetObjectRunstate(EA.Repository repository, Element element, string property)
        {
            try
            {
                var foundElements = XDocument.Parse(repository.SQLQuery(
                    $"Select RunState from t_object where object_id = {element.ElementID}"));

                var elements = foundElements.Root.Descendants("Row").Select(row => new
                {
                    RunState = row.Element("RunState").Value
                });

                foreach (var foundElement in elements)
                {
                    var runState = foundElement.RunState;
                    // The variable name matches case-insensitively and the value runs up to the
                    // next semicolon. For a RunState containing "@VAR;Variable=Speed;Value=10;"
                    // and the property "speed", the result is "10". The property text goes into
                    // the pattern unescaped.
                    var match = new Regex(".VAR;Variable=(?i)" + property + "(?-i);Value=(?<value>[^;]*)").Match(runState);

                    if (match.Success)
                        return match.Groups["value"].Value;
                }
                return null;
            }
            catch
            {
                return null;
            }
        }

        /// <summary>
        /// For each element selected in the project tree, either creates an instance in the current
        /// diagram's package (createInstance) or links the element itself with its inherited ports
        /// into the current diagram. With no open diagram, or if its package cannot be found,
        /// nothing happens.
        /// </summary>
        public static void InsertSelectedElement(Logger Logger, EA.Repository repository, bool createInstance, bool insertPorts, bool createLinks = true, bool addLinksToDiagram = false, bool createRQInstances = false, bool addRQLinksToDiagram = false, string newName = "")
        {
            try
            {
                var currentDiagram = repository.GetCurrentDiagram();
                if (currentDiagram == null)
                    return;

                var currentPackageId = currentDiagram.PackageID;
                var retPackage = repository.GetPackageByID(currentPackageId);

                if (retPackage == null)
                    return;

                var repoTreeElements = repository.GetTreeSelectedElements();

                // Iterate through selected elements
                foreach (Element repoTreeElement in repoTreeElements)
                {
                    // The diagram is closed before it is changed and reopened at the end of each
                    // pass, so each selected element gets its own close, change and reopen cycle.
                    repository.CloseDiagram(currentDiagram.DiagramID);

                    if (createInstance)
                        InstantiateElement(Logger, repository, retPackage, repoTreeElement, newName, insertPorts,
                                           createLinks, currentDiagram, addLinksToDiagram,
                                           createRQInstances, addRQLinksToDiagram);
                    else
                        LinkElement(Logger, repository, repoTreeElement, insertPorts,
                                    createLinks, currentDiagram, addLinksToDiagram);

                    // Layout runs only when interface links were requested, since only then are
                    // extra elements placed.
                    if (addLinksToDiagram)
                        LayoutDiagram(repository, currentDiagram);

                    repository.OpenDiagram(currentDiagram.DiagramID);
                }
            }
            catch (Exception ex)
            {
                // The try wraps the whole loop, so an exception stops the remaining selected
                // elements as well.
                Logger.Error("!! Exception @InsertSelectedElement: " + ex.Message + " !!");
            }
        }

        /// <summary>
        /// Returns the supplier end of every Generalization connector whose client is this element,
        /// looked up through the element cache.
        /// </summary>
        private static List<Element> GetSpecializedElements(EA.Repository repository, Element element)
        {
            List<Element> specializedElements = new List<Element>();

            foreach (Connector elementConnection in element.Connectors)
            {
                if (elementConnection.Type == "Generalization" && elementConnection.ClientID == element.ElementID)
                    specializedElements.Add(GetElementById(repository, elementConnection.SupplierID));
            }

            return specializedElements;
        }

        /// <summary>
        /// Collects the embedded elements of every element reached through GetSpecializedElements,
        /// recursively. The original element's own embedded elements are included only when
        /// addOwnPorts is set. Results from those elements are appended before the element's own,
        /// so the deepest ones come first and the original element's own come last.
        /// </summary>
        private static void FindInheritedPorts(EA.Repository repository, List<Element> inheritedPorts, Element originalElement, bool addOwnPorts = false)
        {
            List<Element> ownPorts = new List<Element>();

            if (addOwnPorts)
            {
                ownPorts.AddRange(originalElement.EmbeddedElements.Cast<Element>().ToList());
            }

            foreach (Element parentElement in GetSpecializedElements(repository, originalElement))
            {
                FindInheritedPorts(repository, inheritedPorts, parentElement, true);
            }

            // Nothing is deduplicated, so an element reached along two Generalization paths
            // contributes its ports twice.
            inheritedPorts.AddRange(ownPorts);
        }

        /// <summary>
        /// Finds an embedded element of the target that matches the port on type, subtype, full
        /// stereotype and property type; the name is not compared. Returns null if none matches.
        /// </summary>
        private static Element CheckForDuplicatePortInElement(Element port, Element element)
        {
            return element.EmbeddedElements.Cast<Element>().FirstOrDefault(embeddedElement =>
                port.Type == embeddedElement.Type &&
                port.Subtype == embeddedElement.Subtype &&
                port.StereotypeEx == embeddedElement.StereotypeEx &&
                port.PropertyType == embeddedElement.PropertyType);
        }

        /// <summary>
        /// Collects Requirement elements reached from the element's connectors into
        /// requirementElements, skipping any whose GUID is already there. Only supplier ends are
        /// examined.
        /// </summary>
        private static void ExtractRequirementsFromConnections(EA.Repository repository, List<Element> requirementElements, Element element, string connectorType = "Realisation")
        {
            List<Element> inheritedRequirements = new List<Element>();

            foreach (Connector connection in element.Connectors)
            {
                // The supplier is always taken, even when this element is the supplier, in which
                // case connectedElement is the element itself.
                Element connectedElement = GetElementById(repository, connection.SupplierID);

                if (connectedElement.Type == "Requirement")
                {
                    inheritedRequirements.Add(connectedElement);
                }
                else if (connection.Type == connectorType && connection.ClientID == element.ElementID)
                {
                    // For a matching connector with this element as client, the walk continues
                    // from the elements that the connected element generalizes to, now following
                    // "Generalization" connectors.
                    foreach (Element parentElement in GetSpecializedElements(repository, connectedElement))
                    {
                        ExtractRequirementsFromConnections(repository, requirementElements, parentElement, "Generalization");
                    }
                }
            }
            // Requirements found by the recursive calls are added before this call's own; the GUID
            // test prevents duplicates across all levels.
            foreach (Element requirement in inheritedRequirements.Where(req => requirementElements.All(re => re.ElementGUID != req.ElementGUID)))
            {
                requirementElements.Add(requirement);
            }
        }

        /// <summary>
        /// Shared by every caller of GetElementById. It is created on first use and dropped only by
        /// ClearElementCache, so entries persist between calls until then.
        /// </summary>
        private static Dictionary<int, Element> _elementCache = null;
        /// <summary>
        /// Returns the cached element for the ID or fetches and caches it; whatever the repository
        /// returns for the ID, including null, is cached.
        /// </summary>
        public static Element GetElementById(EA.Repository repository, int elementId)
        {
            Element retVal = null;


            if (_elementCache == null)
                _elementCache = new Dictionary<int, Element>();

            // Check if element is in cache
            if (_elementCache.TryGetValue(elementId, out retVal))
            {
                return retVal;
            }

            retVal = repository.GetElementByID(elementId);
            _elementCache.Add(elementId, retVal);

            return retVal;
        }

        /// <summary>
        /// Clearing and then nulling means the next GetElementById rebuilds an empty cache.
        /// </summary>
        public static void ClearElementCache()
        {
            _elementCache?.Clear();
            _elementCache = null;
        }

        /// <summary>
        /// Adds a new element to the given collection using the source's name and type unless
        /// overrides are given, copies the listed properties only, and saves it.
        /// </summary>
        private static Element ShallowAddElement(Collection coll, Element source, string name = "", string type = "")
        {
            var dest = coll.AddNew(string.IsNullOrEmpty(name) ? source.Name : name, string.IsNullOrEmpty(type) ? source.Type : type) as Element;

            // copy ONLY required fields!
            dest.StereotypeEx = source.StereotypeEx;
            // The new element's classifier is the source element, which makes it an instance of
            // the source rather than a copy.
            dest.ClassifierID = source.ElementID;
            dest.Subtype = source.Subtype;
            dest.PropertyType = source.PropertyType;
            dest.Gentype = source.Gentype;
            dest.Notes = source.Notes;

            dest.Update();
            coll.Refresh();

            return dest;
        }

        /// <summary>
        /// Adds a connector with the source's name and type unless overrides are given, between the
        /// given client and supplier, copying only the full stereotype.
        /// </summary>
        private static Connector ShallowAddConnector(Collection coll, Connector source, int clientId, int supplierId, string name = "", string type = "")
        {
            var dest = coll.AddNew(string.IsNullOrEmpty(name) ? source.Name : name, string.IsNullOrEmpty(type) ? source.Type : type) as Connector;

            // copy ONLY required fields!
            dest.SupplierID = supplierId;
            // The new port is the client and the original port's partner the supplier, so the
            // copy links the new port to the original target.
            dest.ClientID = clientId;
            dest.StereotypeEx = source.StereotypeEx;

            dest.Update();
            coll.Refresh();

            return dest;
        }

        /// <summary>
        /// Creates an instance of the selected element in the package and optionally gives it its
        /// inherited ports. For each port it can copy the port's connectors, place linked
        /// interfaces on the diagram, and instantiate the requirements found behind the ports.
        /// Exceptions are written to the log rather than thrown.
        /// </summary>
        private static void InstantiateElement(Logger Logger, EA.Repository repository, Package package, Element originalElement, string newName, bool insertPorts, bool createLinks, Diagram diagram = null, bool addLinksToDiagram = false, bool createRQInstances = false, bool addRQLinksToDiagram = false)
        {
            try
            {
                Logger.AppendToLog("\r\n<<< InstantiateElement - Start");

                if (package == null || originalElement == null)
                    return;

                // add new element as clone of selected
                var newElement = ShallowAddElement(package.Elements, originalElement, newName);
                package.Update();

                Logger.AppendToLog("Added new Element");

                if (insertPorts)
                {
                    // Find all ports of specialization
                    List<Element> inheritedPorts = new List<Element>();
                    // Includes the original element's own ports as well as those of elements
                    // reached through Generalization.
                    FindInheritedPorts(repository, inheritedPorts, originalElement, true);

                    // Find all specified requirements
                    List<Element> requirementElements = new List<Element>();
                    Logger.AppendToLog($"<< Before iterating {inheritedPorts.Count} Inherited Ports");


                    // Create ports in new element
                    foreach (Element inheritedPort in inheritedPorts)
                    {
                        // Each port instance is nested in the new element, with the inherited port
                        // as its classifier.
                        Element newPort = ShallowAddElement(newElement.Elements, inheritedPort);
                        newElement.Update();

                        if (diagram != null)
                            AddToDiagram(diagram, newPort);

                        // Requirements are gathered for every port, regardless of createLinks, and
                        // used only when createRQInstances is set.
                        ExtractRequirementsFromConnections(repository, requirementElements, inheritedPort);

                        if (createLinks)
                        {
                            Logger.AppendToLog($"<< Before iterating {inheritedPort.Connectors.Count} Port Connections");

                            foreach (Connector inheritedPortConnection in inheritedPort.Connectors)
                            {
                                // The partner is the connector's other end, whichever end the port is.
                                int partnerId = inheritedPortConnection.SupplierID == inheritedPort.ElementID ? inheritedPortConnection.ClientID : inheritedPortConnection.SupplierID;
                                Logger.AppendToLog($"<< Before creating new connection from ElemId: {partnerId} to ElemId: {newPort.ElementID}");
                                // The copy joins the new port to the same partner the inherited
                                // port was connected to, with the new port as client.
                                ShallowAddConnector(newPort.Connectors, inheritedPortConnection, newPort.ElementID, partnerId);
                                newPort.Update();

                                if (addLinksToDiagram)
                                {
                                    // Only partners of type Interface are placed, together with
                                    // the Interface elements they generalize to.
                                    Element connectedElement = GetElementById(repository, partnerId);

                                    if (connectedElement.Type == "Interface")
                                    {
                                        if (diagram != null)
                                            AddToDiagram(diagram, connectedElement);

                                        foreach (Element parentElement in GetSpecializedElements(repository, connectedElement).Where(parentElement => parentElement.Type == "Interface"))
                                        {
                                            // AddToDiagram ignores a null diagram, so this call
                                            // needs no check of its own.
                                            AddToDiagram(diagram, parentElement);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // Requirements are only reachable here when insertPorts is set, because they
                    // are gathered from the ports.
                    if (createRQInstances)
                    {
                        Logger.AppendToLog($"<< Before instantiating {requirementElements.Count} Requirements");

                        foreach (Element inheritedRequirement in requirementElements)
                        {
                            // The requirement instance is nested in the new element and classified
                            // by the original requirement.
                            Element newRequirement = ShallowAddElement(newElement.Elements, inheritedRequirement, inheritedRequirement.Name);
                            newElement.Update();

                            // The new element realises its requirement instance: the element is
                            // the client and the requirement the supplier.
                            Connector newConnector = newElement.Connectors.AddNew("", "Realisation") as Connector;
                            newConnector.ClientID = newElement.ElementID;
                            newConnector.SupplierID = newRequirement.ElementID;
                            newConnector.Update();

                            newElement.Connectors.Refresh();
                            newElement.Update();

                            if (addRQLinksToDiagram && diagram != null)
                                AddToDiagram(diagram, newRequirement);

                            // The requirement instance then depends on the original requirement.
                            Connector newDependencyConnector = newRequirement.Connectors.AddNew("", "Dependency") as Connector;
                            newDependencyConnector.ClientID = newRequirement.ElementID;
                            newDependencyConnector.SupplierID = inheritedRequirement.ElementID;
                            newDependencyConnector.Update();

                            newRequirement.Connectors.Refresh();
                            newRequirement.Update();
                        }
                    }
                }

                // add instance to diagram
                Logger.AppendToLog("<< Before adding Element to Diagram");
                if (diagram != null)
                    AddToDiagram(diagram, newElement);
                Logger.AppendToLog(">> After adding Element to Diagram");
                Logger.AppendToLog("\r\n>>> InstantiateElement - End");
            }
            catch (Exception ex)
            {
                Logger.AppendToLog("!! Exception @InsertElement: " + ex.Message + " !!");
            }

            // Runs after the try block whether or not an exception was caught, but not after the
            // early return for a null package or element.
            ClearElementCache();
            Logger.FlushLog();
        }

        /// <summary>
        /// Gives the selected element itself the ports it inherits, reusing an embedded element
        /// that already matches and adding the rest. It places them on the diagram along with the
        /// element. Connectors are copied only for ports created here. Both the element and the
        /// diagram are required.
        /// </summary>
        private static void LinkElement(Logger Logger, EA.Repository repository, Element originalElement, bool insertPorts, bool createLinks, Diagram diagram, bool addLinksToDiagram)
        {
            try
            {
                if (originalElement == null || diagram == null)
                    return;

                if (insertPorts)
                {
                    // Find all ports of specialization
                    List<Element> inheritedPorts = new List<Element>();
                    FindInheritedPorts(repository, inheritedPorts, originalElement, true);

                    // Add ports to original element
                    foreach (Element inheritedPort in inheritedPorts)
                    {
                        bool isPortCreated = false;
                        // Matching ignores names, so an existing port with the same type, subtype,
                        // stereotype and property type stands in for the inherited one.
                        Element oldPort = CheckForDuplicatePortInElement(inheritedPort, originalElement);
                        Element newPort = oldPort;

                        if (newPort == null)
                        {
                            newPort = ShallowAddElement(originalElement.EmbeddedElements, inheritedPort, inheritedPort.Name);
                            originalElement.Update();
                            isPortCreated = true;
                        }

                        AddToDiagram(diagram, newPort);

                        foreach (Connector inheritedPortConnection in inheritedPort.Connectors)
                        {
                            int partnerId = inheritedPortConnection.SupplierID == inheritedPort.ElementID ? inheritedPortConnection.ClientID : inheritedPortConnection.SupplierID;
                            // A reused port keeps its own connectors; only newly created ports
                            // receive copies, and only when createLinks is set.
                            if (isPortCreated && createLinks)
                            {
                                ShallowAddConnector(newPort.Connectors, inheritedPortConnection, newPort.ElementID, partnerId);
                                newPort.Update();
                            }

                            if (addLinksToDiagram)
                            {
                                Element connectedElement = GetElementById(repository, partnerId);

                                if (connectedElement.Type == "Interface")
                                {
                                    AddToDiagram(diagram, connectedElement);

                                    foreach (Element parentElement in GetSpecializedElements(repository, connectedElement).Where(parentElement => parentElement.Type == "Interface"))
                                    {
                                        AddToDiagram(diagram, parentElement);
                                    }
                                }
                            }
                        }
                    }
                }

                // The element is added last, after its ports and interfaces; AddToDiagram skips it
                // if it is already present.
                AddToDiagram(diagram, originalElement);
            }
            catch (Exception ex)
            {
                Logger.Error("!! Exception @LinkElement: " + ex.Message + " !!");
            }
        }

        /// <summary>
        /// Places an element on a diagram unless it is already there. Returns true only when a new
        /// diagram object was added, and false on null input or an element already present. Unlike
        /// AddToDiagram it neither refreshes the collection nor updates the diagram.
        /// </summary>
        public static bool AddElementToDiagram(IDualDiagram currDiagram, IDualElement element)
        {
            if (currDiagram == null || element == null)
                return false;

            bool found = false;
            foreach (DiagramObject diagObject in currDiagram.DiagramObjects)
            {
                if (diagObject.ElementID == element.ElementID)
                {
                    found = true;
                    break;
                }
            }

            if (found)
                return false;

            // The object is saved with Update but the DiagramObjects collection is not refreshed
            // here.
            DiagramObject dia = (DiagramObject)currDiagram.DiagramObjects.AddNew("", "");
            dia.ElementID = element.ElementID;
            dia.Update();

            return true;
        }

        /// <summary>
        /// Clears the destination's stereotypes and gives it the source's stereotype qualified with
        /// the source's profile name.
        /// </summary>
        public static void CopyAndReplaceStereotype(Element srcElement, Element destElement)
        {
            // Takes the text before the first colon: "TELTETIX::Business Actor" gives "TELTETIX".
            // With no colon, the whole fully qualified stereotype is taken as the profile.
            string profile = srcElement.FQStereotype.Split(new char[] { ':', ':' })[0] ?? "";

            // Clearing StereotypeEx first removes any other stereotypes, so only the one set below
            // remains.
            destElement.StereotypeEx = null;
            destElement.Stereotype = profile + "::" + srcElement.Stereotype;

            destElement.Update();
            destElement.Refresh();
        }

        /// <summary>
        /// Copies only StyleEx from the source and saves the destination.
        /// </summary>
        public static void CopyDefaultAppearanceFromOtherElement(Element srcElement, Element destElement)
        {
            destElement.StyleEx = srcElement.StyleEx;

            destElement.Update();
            destElement.Refresh();
        }

        /// <summary>
        /// Clones each element of type Port from the list and moves the clone under copyDestination
        /// by setting its ParentID. Returns false only when an argument is null; elements of other
        /// types are skipped silently.
        /// </summary>
        public static bool CopyPortsToOtherElement(EA.Repository repository, List<Element> portsToCopy, Element copyDestination, bool makePortsVisibleInActiveDiagram = false)
        {
            if (repository == null || portsToCopy == null || copyDestination == null)
                return false;

            foreach (Element port in portsToCopy)
            {
                if (port.Type != "Port")
                    continue;
                // The clone is reparented and then saved, so it belongs to the destination rather
                // than to the original port's owner.
                Element portClone = port.Clone();
                portClone.ParentID = copyDestination.ElementID;

                portClone.Update();
                portClone.Refresh();

                if (makePortsVisibleInActiveDiagram)
                    AddElementToDiagram(repository.GetCurrentDiagram(), portClone);
            }

            copyDestination.Update();
            copyDestination.Refresh();

            // The current diagram is updated when there is one, and then every open diagram is
            // refreshed to show the new ports.
            repository.GetCurrentDiagram()?.Update();
            repository.RefreshOpenDiagrams(true);
            return true;
        }

        /// <summary>
        /// For a Generalization connector, appends the supplier's embedded elements to
        /// inheritPorts. When noDuplicateNames is set, any whose name is already used by an
        /// embedded element of srcChildElement is left out. Any other connector type, a missing
        /// supplier or a null argument changes nothing.
        /// </summary>
        public static void FindPortsFromParent(EA.Repository repository, Element srcChildElement, Connector newConn, List<Element> inheritPorts, bool noDuplicateNames = true)
        {
            if (repository == null || srcChildElement == null || newConn == null || inheritPorts == null || repository.GetElementByID(newConn.SupplierID) == null || newConn.Type != "Generalization")
                return;



            List<Element> nEmbedCollection = srcChildElement.EmbeddedElements.Cast<Element>().ToList();
            List<Element> pEmbedCollection =
                repository.GetElementByID(newConn.SupplierID).EmbeddedElements.Cast<Element>().ToList();
            
            // Only names are compared, and only against the child's existing embedded elements, so
            // two parent elements sharing a name are both added.
            if (noDuplicateNames)
            {
                List<string> embedNameCollection = new List<string>();
                foreach (Element nEmbedElement in nEmbedCollection)
                {
                    embedNameCollection.Add(nEmbedElement.Name);
                }

                foreach (Element pEmbedElement in pEmbedCollection)
                {
                    if (!embedNameCollection.Contains(pEmbedElement.Name))
                        inheritPorts.Add(pEmbedElement);
                }
            }
            else
            {
                inheritPorts.AddRange(pEmbedCollection);
            }
        }
    }
}
