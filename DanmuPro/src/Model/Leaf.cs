/*
 * Leaf holds one value in a tree built from Node objects and turns it into JSON text. ToString
 * renders the value as a single JSON member. Subjson starts from all leaf siblings under the
 * parent and wraps them outward in each named ancestor. At each level it puts that ancestor's Stay
 * leaf siblings in front. Finally it adds outer braces and post-processing so the result can be
 * parsed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace DanmuPro.Model
{
    /// <summary>
    /// 树叶
    /// </summary>
    internal class Leaf : INode
    {
        internal Leaf(object val)
        {
            this.Obj = val;
        }

        internal Leaf(string name, object val)
        {
            this.Name = name;
            this.Obj = val;
        }

        /// <summary>
        /// 节点保存数据
        /// </summary>
        internal object Obj { get; set; }

        /// <summary>
        /// 是否要求在 Json 格式化中永久驻留
        /// </summary>
        internal bool Stay { get; set; }

        public override string ToString()
        {
            // A null value renders as an empty string, and Node.OutputParallelLeafs skips such
            // empty members when joining.
            if (Obj == null)
            {
                return "";
            }

            // Only strings are quoted, with backslashes and quotes escaped first: Obj x"y gives
            // "x\"y". Any other value uses ToString, so a bool gives True, which Subjson later
            // lowercases.
            string value = Obj is string ? string.Format("\"{0}\"", Obj.ToString().Replace("\\", "\\\\").Replace("\"", "\\\"")) : Obj.ToString();

            // An empty Name leaves the bare value; Name a with value 1 gives "a":1.
            return string.Format("{0}{1}", string.IsNullOrEmpty(Name) ? "" : string.Format("\"{0}\":", Name), value);
        }

        internal override string Subjson()
        {
            /*Json 的输出是体现树形结构的*/
            Leaf s = this;
            string js = s.ToString();
            /*
             * 叶子节点是 Node 的子节点
             * 需考虑其 和 Node 、 Node 兄弟 的关系
             * */
            Node p = s.Parent as Node;
            // With a parent, this leaf's own text is replaced by all of the parent's leaf children
            // joined together, so sibling leaves come out side by side.
            if (p != null)
            {
                /*
                 * 必须：与 Node 的 Leaf 子节点并行
                 * */
                js = p.OutputParallelLeafs();
            }
            // The loop climbs through named ancestors and stops at the first one with an empty
            // name, which acts as the unnamed root.
            while (p != null && !string.IsNullOrEmpty(p.Name))
            {
                /*
                 * 嵌入 Node 中
                 * */
                string prefix = p.Type == NodeType.List ? JSON_LIST_PREFIX : JSON_NORMAL_PREFIX;
                string suffix = p.Type == NodeType.List ? JSON_LIST_SUFFIX : JSON_NORMAL_SUFFIX;
                // For example, a List parent p with one leaf a of 1 gives "p":[{"a":1}]. A normal
                // parent gives "p":{"a":1}.
                js = string.Format("\"{0}\":{1}{2}{3}"
                    , p.Name
                    , prefix
                    , js
                    , suffix
                    );

                /*
                 * 带上父级兄弟中要求驻留的叶子节点
                 * */
                StringBuilder tempsb = new StringBuilder();// 驻留的兄弟叶子
                if (p.Parent != null)
                {
                    foreach (INode child in (p.Parent as Node).Children)
                    {
                        if ((child is Leaf) && (child as Leaf).Stay)
                        {
                            // The first Stay leaf goes in without a leading comma, and each later
                            // one gets a comma before it.
                            tempsb.Append(tempsb.ToString().Length == 0
                                ? (child as Leaf).ToString()
                                : string.Format(",{0}", child));
                        }
                    }
                }
                // The Stay siblings are put in front of the wrapped block and joined to it by a
                // comma. With none, nothing is added.
                js = string.Format("{0}{1}", string.IsNullOrEmpty(tempsb.ToString()) ? "" : (tempsb.ToString() + ","), js); // 保留驻留的兄弟叶子

                /*
                 * 循环
                 * */
                p = p.Parent as Node;
            }

            // The outermost pair of braces turns the chain of members into one JSON object.
            js = string.Format(
                "{0}{1}{2}"
                , JSON_NORMAL_PREFIX
                , js
                , JSON_NORMAL_SUFFIX
                );

            /*后处理，使其合法可解析*/

            js = js.Replace(ObsJsonModel.SPLIT_KEY, "-")
                .Replace("False", "false")
                .Replace("True", "true");

            return js;
        }
    }
}
