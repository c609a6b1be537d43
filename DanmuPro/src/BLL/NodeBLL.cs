/*
 * Turns an object graph into a tree of Node and Leaf values by reflection, and searches that tree
 * for leaves by a dotted path. GetTrie creates an unnamed root and recursively adds one child per
 * public property. GetSubJson then walks the finished tree, collecting the Subjson text of leaves
 * named after the path's last segment and keeping only entries that mention every segment.
 * PrintSubJson writes the result to the console.
 */
using DanmuPro.Model;
using CalabashTools;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DanmuPro.BLL
{
    internal class NodeBLL
    {
        /// <summary>
        /// 把属性转为树的节点
        /// </summary>
        /// <param name="o">传入的对象，通常传配置组</param>
        /// <returns>当前对象以树的形式显示</returns>
        internal static Node GetTrie(object o)
        {
            Node root = new Node("");
            root.Type = NodeType.Normal;
            GetTrie(o, ref root);
            return root;
        }

        internal static void GetTrie(object o, ref Node node)
        {
            System.Reflection.PropertyInfo[] properties = o.GetType().GetProperties();
            foreach (System.Reflection.PropertyInfo p in properties)
            {
                // Types are matched by name text: String, Boolean and any name starting with Int
                // (Int16, Int32, Int64, and also IntPtr) become leaves holding the property's
                // current value.
                if (p.PropertyType.Name.Equals("String") || p.PropertyType.Name.StartsWith("Int") || p.PropertyType.Name.Equals("Boolean"))
                {
                    Leaf pnode = new Leaf(p.Name, p.GetValue(o, null));
                    // Only properties named exactly type, count, name or guid are flagged Stay;
                    // the comparison is case-sensitive.
                    if (p.Name.Equals("type") || p.Name.Equals("count") || p.Name.Equals("name") || p.Name.Equals("guid")) { pnode.Stay = true; }
                    node.AddChild(pnode);
                }
                else if (p.PropertyType.Name.Equals("List`1"))
                {
                    Node listnode = new Node(p.Name);
                    listnode.Type = NodeType.List;
                    node.AddChild(listnode);
                    object listO = p.GetValue(o, null);
                    if (listO != null)
                    {
                        Type type = listO.GetType();
                        int length = Convert.ToInt32(type.GetProperty("Count").GetValue(listO, null));
                        for (int i = 0; i < length; i++)
                        {
                            // Each element's properties are added directly under the list node, so
                            // the tree keeps no separate node per element.
                            GetTrie(type.GetProperty("Item").GetValue(listO, new object[] { (object)i }), ref listnode);
                        }
                    }
                }
                else
                {
                    // Every other property type becomes a named node, and a null value leaves that
                    // node with no children.
                    Node pnode = new Node(p.Name);
                    node.AddChild(pnode);
                    object po = p.GetValue(o, null);
                    if (po != null) { GetTrie(po, ref pnode); }
                }
            }
        }

        #region 读取子节点

        internal static List<string> GetSubJson(Node trieNode, string nodePath)
        {
            List<string> list = new List<string>();
            // The last segment names the leaves to collect; for "a.b", every leaf named b anywhere
            // in the tree is gathered.
            List<string> paths = nodePath.Split(new char[] { '.' }).ToList<string>();
            string endNodeName = paths[paths.Count - 1];
            if (trieNode != null && trieNode.Children != null)
            {
                GetSubJson(trieNode, endNodeName, ref list);
            }
            // Iterates backwards so RemoveAt does not skip the next entry. An entry is dropped
            // when any segment, with ObsJsonModel.SPLIT_KEY replaced by "-", is missing from its
            // text, so for "a.b" each kept entry contains both a and b.
            for (int i = list.Count - 1; i >= 0; i--)
            {
                foreach (string path in paths)
                {
                    if (!list[i].Contains(path.Replace(ObsJsonModel.SPLIT_KEY, "-")))
                    {
                        list.RemoveAt(i);
                        break;
                    }
                }
            }
            return list;
        }

        private static void GetSubJson(Node node, string name, ref List<string> list)
        {
            foreach (INode cnode in node.Children)
            {
                // Only leaves are compared by name, while nodes are searched recursively, so
                // matches at every depth are returned in tree order.
                if (cnode is DanmuPro.Model.Leaf && cnode.Name.Equals(name))
                {
                    list.Add(cnode.Subjson());
                }
                else if (cnode is Node)
                {
                    GetSubJson((Node)cnode, name, ref list);
                }
            }
        }

        internal static void PrintSubJson(List<string> list)
        {
            // Null or empty input prints nothing.
            if (list == null || list.Count == 0) { return; }
            ConsoleBLL.WriteLine(string.Join(Environment.NewLine, list), ConsoleColor.DarkGreen);
        }

        #endregion

    }
}
