/*
 * Node is a branch of the JSON tree; it keeps its children in insertion order and marks itself as
 * their parent. Leaf.Subjson calls OutputParallelLeafs to get the comma-joined text of the leaf
 * children. It also reads Type to choose between {} and [{}] wrapping. A Node's own Subjson
 * produces nothing.
 */
using System;
using System.Collections.Generic;

namespace DanmuPro.Model
{
    /// <summary>
    /// 树非叶节点
    /// </summary>
    internal class Node : INode
    {
        private List<INode> _children = new List<INode>();

        internal Node(string name)
        {
            this.Name = name;
        }

        /// <summary>
        /// 节点属性 {} | []
        /// </summary>
        internal NodeType Type { get; set; }

        /// <summary>
        /// 孩子
        /// </summary>
        internal List<INode> Children
        {
            get
            {
                return _children;
            }
        }

        internal void AddChild(INode child)
        {
            // When a child with the same non-empty name already exists, the new child is dropped.
            // Its Parent is then left unchanged.
            if (ExistChild(child))
            {
                return;
            }

            Children.Add(child);
            child.Parent = this;
        }

        /// <summary>
        /// 仅与 Name 的唯一性有关
        /// </summary>
        /// <param name="child"></param>
        /// <returns></returns>
        private bool ExistChild(INode child)
        {
            // Unnamed children are never treated as duplicates, so any number of them can be
            // added.
            if (string.IsNullOrEmpty(child.Name))
            {
                return false;
            }

            foreach (INode node in Children)
            {
                if (child.Name.Equals(node.Name))
                {
                    return true;
                }
            }

            return false;
        }

        public string OutputParallelLeafs()
        {
            if (Children == null)
            {
                return "";
            }

            string js = "";
            foreach (INode node in Children)
            {
                if (node is Leaf)
                {
                    string t = (node as Leaf).ToString();
                    // Empty leaf texts add nothing and no extra comma. Leaves "a":1, a null-valued
                    // leaf and "b":2 give "a":1,"b":2.
                    js = string.Format("{0}{1}", js, string.IsNullOrEmpty(js) || string.IsNullOrEmpty(t) ? t : ("," + t));
                }
            }

            return js;
        }

        internal override string Subjson()
        {
            // Only leaves build JSON text; a branch returns an empty string.
            return "";
        }
    }
}
