/*
 * A tree node holds a folder and its child nodes; adding a child also raises the owning tree's
 * node count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace GalriVia.IO.Tire
{
    public class DirectoryNode
    {
        public DirectoryTire Trie { get; set; }

        private IList<DirectoryNode> _children;

        /// <summary>
        /// This constructor leaves the child list null, which is why HasChild checks for null.
        /// </summary>
        private DirectoryNode()
        {

        }

        public DirectoryNode(DirectoryTire tire)
        {
            Trie = tire;
            if (_children == null)
                _children = new List<DirectoryNode>();
        }

        public DirectoryInfo Directory { get; set; }

        public IList<DirectoryNode> Children { get { return _children; } }

        public void Add(DirectoryNode node)
        {
            Children.Add(node);
            // Trie must be set; NodeCount therefore counts only nodes added through Add.
            Trie.NodeCount += 1;
        }

        public bool HasChild
        {
            get
            {
                if (Children != null && 0 < Children.Count)
                    return true;

                return false;
            }
        }

    }
}
