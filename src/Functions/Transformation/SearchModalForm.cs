/*
 * Lets the user pick a model element and its children from search results read from an XML
 * repository file in the assembly directory, and writes that pick back into BaseItem. On load, the
 * text box and type combo are filled from BaseItem, the file is read, and a first search fills a
 * two-level tree of checkbox nodes; Search repeats the search with the user's entries. Each node's
 * text holds name and stereotype together, and Choose parses it back apart, so the text built in
 * the two fill loops must stay in step with the parsing in Choose and StereotypeStart. Toolbox and
 * BaseItem must be set before the form is shown, since Load uses both.
 */
using EA;
using Toolbox.Core.Interfaces;
using BrilaRa.Logic;
using BrilaRa.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using System.Xml;

namespace BrilaRa.Functions.Transformation
{
    public partial class SearchModalForm : Form
    {
        /// <summary>
        /// Supplies the assembly directory the repository file is read from and the logger used
        /// when that read fails.
        /// </summary>
        public IToolboxInfo Toolbox { get; set; }
        public Repository Repository { get; set; }

        /// <summary>
        /// Seeds the first search and is changed in place by Choose, so the caller reads the result
        /// from this same object after the dialog closes.
        /// </summary>
        public TransformItem BaseItem { get; set; }
        public ObservableCollection<TransformItem> GivenTransformItems { get; set; }
        /// <summary>
        /// Replaced with a fresh result list on every search.
        /// </summary>
        public List<ITransformItem> SearchedElements { get; set; }
        public List<ITransformItem> ChosenElements { get; set; }

        public XmlDocument XmlDoc { get; set; }
        /// <summary>
        /// A bare file name, resolved against the assembly directory at load.
        /// </summary>
        private readonly string _filePath = "ModelTransRepo.xml";

        public SearchModalForm()
        {
            GivenTransformItems = new ObservableCollection<TransformItem>();
            SearchedElements = new List<ITransformItem>();
            ChosenElements = new List<ITransformItem>();

            InitializeComponent();
        }

        private void SearchModalForm_Load(object sender, EventArgs e)
        {
            tbSearch.Text = BaseItem.Name;
            // Every enum value is listed by its display name, and the one equal to BaseItem's type
            // is selected by exact text match.
            foreach (ElementTypes type in Enum.GetValues(typeof(ElementTypes)))
            {
                cbTypes.Items.Add(CutName(type));
                if (BaseItem.ElementType.Equals(type))
                {
                    cbTypes.SelectedIndex = cbTypes.FindStringExact(CutName(type));
                }
            }


            XmlDoc = new XmlDocument();
            // A failed load is only logged, and execution goes on to the search below with the
            // document as it is.
            try
            {
                XmlDoc.Load(System.IO.Path.Combine(this.Toolbox.Info.AssemblyDirectory, _filePath));
            }
            catch (Exception ex)
            {
                this.Toolbox.Logger.Warn($"!! Error loading repository path at {this.Toolbox.Info.GetCurrentMethod()}: {ex.Message}", logToUi: true);
            }

            if (XmlDoc == null)
                return;

            tvElements.Nodes.Clear();
            SearchedElements = SearchModalLogic.SearchFromXml(XmlDoc, BaseItem.Name, BaseItem.ElementType);
            foreach (ITransformItem item in SearchedElements)
            {
                // Node text is "name stereotype". Choose splits it back apart at the last "TELTETIX",
                // so the single space separator matters.
                var parent = new TreeNode(item.Name + " " + ModelElementLogic.GetStereotypeFromElementType(item.ElementType));
                if (item.GetChildItems() != null)
                {
                    foreach (var child in item.GetChildItems())
                    {
                        parent.Nodes.Add(child.Name + " " + ModelElementLogic.GetStereotypeFromElementType(child.ElementType));
                    }
                }

                tvElements.Nodes.Add(parent);
            }
        }

        /// <summary>
        /// Drops the 10-character "TELTETIX::" prefix for display, e.g. "TELTETIX::X" becomes "X".
        /// Stereotypes without it are returned unchanged.
        /// </summary>
        private string CutName(ElementTypes type)
        {
            if (ModelElementLogic.GetStereotypeFromElementType(type).Contains("TELTETIX::"))
                return ModelElementLogic.GetStereotypeFromElementType(type).Substring(10);

            return ModelElementLogic.GetStereotypeFromElementType(type);
        }

        private void btnChoose_Click(object sender, EventArgs e)
        {
            bool parentSet = false;
            // Only the first root node that is checked, or has a checked child, sets BaseItem. The
            // loop stops when it reaches the next such root.
            foreach (TreeNode node in tvElements.Nodes)
            {
                // A root is taken when it or any direct child is checked, so checking only a child
                // still makes its root the new BaseItem.
                if (node.Checked || node.Nodes.Cast<TreeNode>().Any(child => child.Checked))
                {
                    if (node.Parent == null)
                    {
                        if (parentSet)
                            break;
                        // The -1 drops the space before the stereotype, e.g. "Pump TELTETIX::X" gives
                        // "Pump".
                        var name = node.Text.Substring(0, StereotypeStart(node.Text) - 1);
                        // The root's type is the text after the last colon. A child's type, below,
                        // keeps the full "TELTETIX..." stereotype.
                        var type = node.Text.Substring(node.Text.LastIndexOf(':') + 1);

                        if (!BaseItem.Name.Equals(name))
                            BaseItem.Name = name;
                        if (!BaseItem.ElementType.Equals(ModelElementLogic.GetElementTypeFromStereotype(type)))
                            BaseItem.ElementType = ModelElementLogic.GetElementTypeFromStereotype(type);
                        parentSet = true;
                    }

                    if (node.Nodes.Count > 0)
                    {
                        // Only the checked children are added.
                        foreach (TreeNode child in node.Nodes.Cast<TreeNode>().Where(child => child.Checked))
                        {
                            // For a child, the type is everything from StereotypeStart on, e.g.
                            // "Valve TELTETIX::Y" gives name "Valve" and type "TELTETIX::Y".
                            int stereotypeStart = StereotypeStart(child.Text);
                            var base_name = child.Text.Substring(0, stereotypeStart - 1);
                            var base_type = child.Text.Substring(stereotypeStart);

                            TransformChildItem childItem = new TransformChildItem(ModelElementLogic.GetElementTypeFromStereotype(base_type), base_name);
                            // A child is skipped when BaseItem already has one with both the same
                            // name and the same type; the same name with another type is still
                            // added.
                            if (BaseItem.ChildItems.Count == 0)
                            {
                                childItem.Parent = BaseItem;
                                BaseItem.ChildItems.Add(childItem);
                            }
                            else if (BaseItem.ChildItems.All(existingChild => !childItem.Name.Equals(existingChild.Name) || !childItem.ElementType.Equals(existingChild.ElementType)))
                            {
                                childItem.Parent = BaseItem;
                                BaseItem.ChildItems.Add(childItem);
                            }
                        }
                    }
                }
            }
            // The button's DialogResult of OK is what the caller of ShowDialog receives.
            Close();
        }

        /// <summary>
        /// Where the stereotype starts in a node's text: at the last "TELTETIX", or after the last
        /// space for a stereotype without that prefix, e.g. "Book UseCase".
        /// </summary>
        private static int StereotypeStart(string text)
        {
            return text.Contains("TELTETIX") ? text.LastIndexOf("TELTETIX") : text.LastIndexOf(' ') + 1;
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

        public void SearchAndAdd(string searchKey, string newValue)
        {
            // Searches every level by node key and adds a node keyed and labelled newValue under
            // the first match; nothing happens when no node matches.
            TreeNode[] tns = tvElements.Nodes.Find(searchKey, true);
            if (tns.Length == 0) { return; }
            tns[0].Nodes.Add(newValue, newValue);
        }

        /// <summary>
        /// Sets the whole subtree below treeNode, not treeNode itself, to the given state.
        /// </summary>
        private void CheckAllChildNodes(TreeNode treeNode, bool nodeChecked)
        {
            foreach (TreeNode node in treeNode.Nodes)
            {
                node.Checked = nodeChecked;
                if (node.Nodes.Count > 0)
                    CheckAllChildNodes(node, nodeChecked);
            }
        }

        private void node_AfterCheck(object sender, TreeViewEventArgs e)
        {
            // Only user clicks cascade; the checks set in CheckAllChildNodes raise AfterCheck with
            // Unknown and are ignored here, while its own recursion covers the deeper levels.
            if (e.Action != TreeViewAction.Unknown)
            {
                if (e.Node.Nodes.Count > 0)
                    CheckAllChildNodes(e.Node, e.Node.Checked);
            }
        }

        private void btnSearch_Click(object sender, EventArgs e)
        {
            if (XmlDoc == null)
                return;

            tvElements.Nodes.Clear();
            // The combo shows names with the "TELTETIX::" prefix removed by CutName, and that
            // display text is what gets converted back to a type here.
            SearchedElements = SearchModalLogic.SearchFromXml(XmlDoc, tbSearch.Text, ModelElementLogic.GetElementTypeFromStereotype(cbTypes.Text));
            foreach (ITransformItem item in SearchedElements)
            {
                // Same "name stereotype" node text as at load, which Choose depends on when it
                // parses the nodes.
                var parent = new TreeNode(item.Name + " " + ModelElementLogic.GetStereotypeFromElementType(item.ElementType));
                if (item.GetChildItems() != null)
                {
                    foreach (var child in item.GetChildItems())
                    {
                        parent.Nodes.Add(child.Name + " " + ModelElementLogic.GetStereotypeFromElementType(child.ElementType));
                    }
                }

                tvElements.Nodes.Add(parent);
            }
        }
    }
}
