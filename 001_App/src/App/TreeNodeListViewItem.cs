/*
 * List view item that gives tree-style keyboard navigation to the TreeNode it hosts. Right expands
 * a collapsed node or moves to its first child, Left collapses an expanded node or moves to the
 * parent, and the keypad plus and minus keys expand or collapse in place. Focus goes to the
 * target's container when one exists; otherwise the owner tree brings the node into view.
 * Unhandled keys, and every key when no node is set, go to the base list item.
 */
namespace App
{
    using System.ComponentModel;
    using System.Windows.Controls;
    using System.Windows.Input;

    public sealed class TreeNodeListViewItem : ListViewItem, INotifyPropertyChanged
    {
        private TreeNode node;

        public TreeNode Node
        {
            get
            {
                return node;
            }
            internal set
            {
                node = value;
                // Raised so bindings on this container see the new node.
                OnPropertyChanged(ResourceStrings.Get(2130902105));
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (Node != null)
            {
                switch (e.Key)
                {
                    case Key.Right:
                        // Handled is set first, so the base item never sees Right even when
                        // nothing else happens, e.g. on an expanded node with no children.
                        e.Handled = true;
                        if (!Node.IsExpanded)
                        {
                            Node.IsExpanded = true;
                            FocusNode(Node);
                        }
                        else if (Node.GetChildNodes().Count > 0)
                        {
                            FocusNode(Node.GetChildNodes()[0]);
                        }
                        break;
                    case Key.Left:
                        e.Handled = true;
                        // An expanded but non-expandable node is treated like a collapsed one and
                        // jumps to its parent.
                        if (Node.IsExpanded && Node.IsExpandable)
                        {
                            Node.IsExpanded = false;
                            FocusNode(Node);
                        }
                        else
                        {
                            // A root has no parent, so focus stays where it is.
                            if (Node.Parent != null)
                            {
                                FocusNode(Node.Parent);
                            }
                        }
                        break;
                    case Key.Subtract:
                        e.Handled = true;
                        Node.IsExpanded = false;
                        FocusNode(Node);
                        break;
                    case Key.Add:
                        e.Handled = true;
                        Node.IsExpanded = true;
                        FocusNode(Node);
                        break;
                }
            }
            if (!e.Handled)
            {
                base.OnKeyDown(e);
            }
        }

        private void FocusNode(TreeNode target)
        {
            TreeListView tree = target.GetOwnerTree();
            if (tree != null)
            {
                // ContainerFromItem returns null when the node's row has no generated container,
                // e.g. when it is virtualized off screen.
                TreeNodeListViewItem item = tree.ItemContainerGenerator.ContainerFromItem(target) as TreeNodeListViewItem;
                if (item != null)
                {
                    item.Focus();
                    return;
                }
                tree.BringNodeIntoView(target);
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
