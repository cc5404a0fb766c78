/*
 * Shows a dialog for picking one element of a given type, gathering the items a transformation
 * will create or reuse, and running that transformation on the repository. The constructor reads
 * the model elements once and lists those of the requested type. Choosing an element rebuilds
 * transformItems from that element and its connected elements. The add button lets the search
 * dialog add children to the same collection. After each change, ShowItems redraws the tree from
 * that collection. The transform button passes the collection to TransformModel and closes the
 * dialog with OK.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Forms;
using EA;
using BrilaRa.Logic;
using BrilaRa.Model;

namespace BrilaRa.Functions.Transformation
{
    /// <summary>
    /// Transforms a chosen element of one level into the items it is connected to and the children
    /// added from the transformation repository.
    /// </summary>
    public partial class ModelTransFrom : Form
    {
        private readonly Repository repository;
        private readonly TELTETIXMatrixTypes matrixType;
        private readonly bool chainChildUseCases;
        /// <summary>
        /// Filled once in the constructor and never reassigned. It feeds both the element list and
        /// the neighbour lookup of AddTransformItems.
        /// </summary>
        private readonly List<ModelElement> modelElements;
        /// <summary>
        /// The one item list shared by the tree, the search dialog and TransformModel. After a
        /// selection, its first entry is always the chosen element's base item.
        /// </summary>
        private readonly ObservableCollection<TransformItem> transformItems = new ObservableCollection<TransformItem>();

        public ModelTransFrom(Repository repository, TELTETIXMatrixTypes matrixType, bool chainChildUseCases, ElementTypes elementType)
        {
            this.repository = repository;
            this.matrixType = matrixType;
            this.chainChildUseCases = chainChildUseCases;
            this.modelElements = ModelElementLogic.ExtractElements(repository);

            InitializeComponent();

            // A generic type (no TELTETIX stereotype, e.g. UseCase) lists every element of its EA type.
            string genericType = ModelElementLogic.GetGenericTypeFromElementType(elementType);
            // The two lookups are equal only for a type without its own stereotype. Such a type is
            // filtered by EA type rather than by ElementType.
            bool generic = ModelElementLogic.GetStereotypeFromElementType(elementType) == genericType;
            this.cbElements.Items.AddRange(this.modelElements.Where(c => generic ? c.Element.Type == genericType : c.ElementType == elementType).ToArray());
        }

        private void cbElements_SelectedIndexChanged(object sender, EventArgs e)
        {
            var modelElement = (ModelElement)this.cbElements.SelectedItem;
            var baseItem = new TransformItem(modelElement.Element, modelElement.ElementType);

            // Clearing first makes a new choice replace the previous items, including children
            // added through the search dialog, instead of appending to them.
            this.transformItems.Clear();
            this.transformItems.Add(baseItem);
            ModelElementLogic.AddTransformItems(this.transformItems, this.modelElements, baseItem, modelElement, true);
            this.ShowItems();
        }

        private void ShowItems()
        {
            // The whole tree is rebuilt because the items and their children also change outside
            // this form, in the search dialog.
            this.tvItems.Nodes.Clear();
            foreach (var item in this.transformItems)
            {
                var node = this.tvItems.Nodes.Add(item.Name + " (" + item.ElementType + ")");
                // Only top-level nodes carry their item. If a child node is selected, the add
                // button finds no tag and falls back to the first item.
                node.Tag = item;
                foreach (var child in item.ChildItems)
                {
                    node.Nodes.Add(child.Name + " (" + child.ElementType + ")");
                }
            }
            this.tvItems.ExpandAll();
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            // Children are added to the selected item, or to the chosen element's item.
            var item = (this.tvItems.SelectedNode?.Tag as TransformItem) ?? this.transformItems.FirstOrDefault();
            // Null only while no element has been chosen, because choosing one always adds a base
            // item.
            if (item == null)
                return;

            // The search dialog works on the same collection, so its additions appear once
            // ShowItems runs. The dialog's result is not checked, so the tree is redrawn either
            // way.
            new SearchModalForm { BaseItem = item, GivenTransformItems = this.transformItems, Toolbox = Addin.Current }.ShowDialog();
            this.ShowItems();
        }

        private void btnTransform_Click(object sender, EventArgs e)
        {
            // Count is zero only before the first selection.
            if (this.transformItems.Count == 0)
            {
                MessageBox.Show("Please choose an element to transform.", this.Text, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            ModelElementLogic.TransformModel(this.repository, this.transformItems, MatrixLogic.GetTRXEntryFromMatrixType(this.matrixType), this.chainChildUseCases);
            // Setting DialogResult on a modal form closes it and hands OK back to the caller of
            // ShowDialog.
            this.DialogResult = DialogResult.OK;
        }
    }
}
