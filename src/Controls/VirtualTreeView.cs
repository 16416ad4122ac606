/*
 * Gives a TreeView and its nodes access typed as VirtualTreeNode by hiding Nodes, SelectedNode and
 * TopNode with versions that cast. Each Nodes call wraps the base collection in a new
 * VirtualTreeNodeCollection, which holds only a reference to it. The casts throw if a plain
 * TreeNode was added through the base type.
 */
using System.Collections;
using System.Windows.Forms;

namespace XenAdmin.Controls
{
    /// <summary>
    /// A TreeView whose nodes are VirtualTreeNodes.
    /// </summary>
    public class VirtualTreeView : TreeView
    {
        public new VirtualTreeNode.VirtualTreeNodeCollection Nodes
        {
            // Each call returns a new wrapper, but every wrapper reads and writes the same
            // underlying collection.
            get { return new VirtualTreeNode.VirtualTreeNodeCollection(base.Nodes); }
        }

        public new VirtualTreeNode SelectedNode
        {
            get { return (VirtualTreeNode)base.SelectedNode; }
            set { base.SelectedNode = value; }
        }

        public new VirtualTreeNode TopNode
        {
            get { return (VirtualTreeNode)base.TopNode; }
        }
    }

    public class VirtualTreeNode : TreeNode
    {
        public VirtualTreeNode(string text)
            : base(text)
        {
        }

        public new VirtualTreeNodeCollection Nodes
        {
            get { return new VirtualTreeNodeCollection(base.Nodes); }
        }

        public class VirtualTreeNodeCollection : IEnumerable
        {
            private readonly TreeNodeCollection nodes;

            internal VirtualTreeNodeCollection(TreeNodeCollection nodes)
            {
                this.nodes = nodes;
            }

            public VirtualTreeNode this[int index]
            {
                // The cast throws InvalidCastException for a plain TreeNode.
                get { return (VirtualTreeNode)nodes[index]; }
            }

            public int Count
            {
                get { return nodes.Count; }
            }

            public void Add(VirtualTreeNode node)
            {
                // Accepting only VirtualTreeNode keeps the indexer's cast valid for nodes added
                // this way.
                nodes.Add(node);
            }

            public void Clear()
            {
                nodes.Clear();
            }

            public IEnumerator GetEnumerator()
            {
                // The enumerator yields base TreeNode objects without a type, so a foreach over
                // VirtualTreeNode still casts each one.
                return nodes.GetEnumerator();
            }
        }
    }
}
