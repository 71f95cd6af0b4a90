namespace App
{
    using System.Collections.Generic;
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    /// A ListView that shows a tree as a flat list: its items are the visible nodes, each in a
    /// TreeNodeListViewItem, and expanding a node inserts its children below it.
    /// </summary>
    public sealed class TreeListView : ListView
    {
        protected override DependencyObject GetContainerForItemOverride()
        {
            return new TreeNodeListViewItem();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is TreeNodeListViewItem;
        }

        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            ((TreeNodeListViewItem)element).Node = item as TreeNode;
        }

        public void BringNodeIntoView(TreeNode node)
        {
            ScrollIntoView(node);
        }

        /// <summary>
        /// Inserts the node's children right below it, or removes them; collapsing also collapses
        /// the children, so their own children leave the list too.
        /// </summary>
        internal void ShowChildNodes(TreeNode node, bool show)
        {
            int index = Items.IndexOf(node);
            foreach (TreeNode child in node.GetChildNodes())
            {
                if (show)
                {
                    Items.Insert(++index, child);
                }
                else
                {
                    child.IsExpanded = false;
                    Items.Remove(child);
                }
            }
        }
    }

    /// <summary>
    /// A node of a TreeListView; a node with children can be expanded.
    /// </summary>
    public sealed class TreeNode
    {
        private readonly List<TreeNode> childNodes = new List<TreeNode>();
        private readonly TreeListView ownerTree;
        private bool isExpanded;

        public TreeNode(TreeListView ownerTree, TreeNode parent)
        {
            this.ownerTree = ownerTree;
            Parent = parent;
            if (parent != null)
            {
                parent.childNodes.Add(this);
            }
        }

        public TreeNode Parent { get; private set; }

        public bool IsExpandable
        {
            get { return childNodes.Count > 0; }
        }

        public bool IsExpanded
        {
            get
            {
                return isExpanded;
            }
            set
            {
                if (isExpanded != value)
                {
                    isExpanded = value;
                    ownerTree.ShowChildNodes(this, value);
                }
            }
        }

        public IList<TreeNode> GetChildNodes()
        {
            return childNodes;
        }

        public TreeListView GetOwnerTree()
        {
            return ownerTree;
        }
    }
}
