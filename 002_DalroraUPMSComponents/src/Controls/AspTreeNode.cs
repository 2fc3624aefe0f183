/*
 * Describes a node of a server-side tree and renders it, with its subtree, as HTML tables nested
 * in divs. AspTreeView wraps its top-level nodes under a hidden root and calls Render once. Each
 * node writes its own row, then recurses into its children, passing depth plus one and a shared
 * flags list that the indentation helper reads to decide which columns get vertical lines.
 * Per-node Show flags combine with flags passed down from the control to choose which checkbox and
 * action links appear. Node text and values are encoded before output.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Web;
using System.Web.UI;

namespace Dalrora.UPMS.Components.Controls
{
    #region AspTreeNode


    /// <summary>
    /// 树型结构节点
    /// </summary>
    [Serializable]
    public class AspTreeNode
    {
        /// <summary>
        /// Child nodes. Never null after construction; an empty collection makes the node a leaf.
        /// </summary>
        public AspTreeNodeCollection Nodes;

        private string _Text;
        private string _Value;
        private string _Path;
        /// <summary>
        /// File name only; Render prefixes it with the tree image folder.
        /// </summary>
        private string _NodeIcon = "li.gif";

        /// <summary>
        /// 是否显示子权限资源操作
        /// </summary>
        private bool _ShowSubPrivilegesOperation = true;

        private bool _ShowSort = true;
        private bool _ShowEdit = true;
        private bool _ShowMove = true;
        private bool _ShowCheckBox = true;
        private bool _ShowDeleteButton = true;

        /// <summary>
        /// 节点文本颜色
        /// </summary>
        private string _NodeTextColor;

        public AspTreeNode()
        { Nodes = new AspTreeNodeCollection(); }

        /// <summary>
        /// 文本
        /// </summary>
        public string Text
        {
            get { return _Text; }
            set { _Text = value; }
        }

        /// <summary>
        /// 值
        /// </summary>
        public string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }

        /// <summary>
        /// 路径
        /// </summary>
        public string Path
        {
            get { return _Path; }
            set { _Path = value; }
        }

        /// <summary>
        /// 节点图标
        /// </summary>
        public string NodeIcon
        {
            get { return _NodeIcon; }
            set { _NodeIcon = value; }
        }

        /// <summary>
        /// 是否葉子節點
        /// </summary>
        public bool IsLeaf
        {
            get
            {
                if (this.Nodes.Count != 0)
                    return false;
                return true;
            }
        }

        /// <summary>
        /// 是否显示子权限资源操作
        /// </summary>
        public bool ShowSubPrivilegesOperation
        {
            get { return _ShowSubPrivilegesOperation; }
            set { _ShowSubPrivilegesOperation = value; }
        }

        /// <summary>
        /// 是否显示排序按钮
        /// </summary>
        public bool ShowSort
        {
            get { return _ShowSort; }
            set { _ShowSort = value; }
        }

        /// <summary>
        /// 是否显示编辑按钮
        /// </summary>
        public bool ShowEdit
        {
            get { return _ShowEdit; }
            set { _ShowEdit = value; }
        }

        /// <summary>
        /// 是否显示转移按钮
        /// </summary>
        public bool ShowMove
        {
            get { return _ShowMove; }
            set { _ShowMove = value; }
        }

        /// <summary>
        /// 是否显示复选框
        /// </summary>
        public bool ShowCheckBox
        {
            get { return _ShowCheckBox; }
            set { _ShowCheckBox = value; }
        }

        /// <summary>
        /// 是否显示删除按钮
        /// </summary>
        public bool ShowDeleteButton
        {
            get { return _ShowDeleteButton; }
            set { _ShowDeleteButton = value; }
        }


        /// <summary>
        /// 节点文本颜色
        /// </summary>
        public string NodeTextColor
        {
            get { return _NodeTextColor; }
            set { _NodeTextColor = value; }
        }

        /// <summary>
        /// Renders this node and, recursively, all its descendants. A depth of -1 marks the hidden
        /// root: its row is skipped and its children render at depth 0 with no indent cells. The
        /// checkbox, child-privilege link and delete link each need both the control-level argument
        /// and this node's own flag. Move, edit and sort depend only on the node's flag.
        /// </summary>
        public void Render(HtmlTextWriter output, string ctrlUniqueID, bool isLastOneOfGroup, int depth, List<int> flags, bool hasBrotherNodes, bool showSubPrivilegesOperation, bool showDeleteButton, bool showCheckBox)
        {
            if (depth != -1)
            {
                string space = AspTreeHelper.GetSpace(depth, isLastOneOfGroup, IsLeaf, flags, hasBrotherNodes);
                string txt = HttpUtility.HtmlEncode(Text);
                string jsValue = JsArg(this.Value);

                StringBuilder sb = new StringBuilder();

                #region 生成 HTML

                sb.AppendLine("<table onmouseover=\"this.className='mouseover';\" onmouseout=\"this.className='mouseout';\" cellpadding=\"0\" cellspacing=\"0\" style=\"width:100%;\">");
                sb.AppendLine("<tr>");
                sb.AppendLine(space);

                sb.AppendLine("<td style=\"white-space:nowrap;text-align:left;\">");

                #region Check Box

                if (showCheckBox && ShowCheckBox)
                {
                    // Commas in the path become underscores, so Path 1,5 under control id tree
                    // gives id tree_1_5_chkbox. All checkboxes share the name tree_chkbox, so
                    // checked values post back together under one name.
                    string pathStr = string.IsNullOrEmpty(this.Path) ? "" : this.Path.Replace(",", "_") + "_";
                    string checkboxName = ctrlUniqueID + "_chkbox";
                    string checkboxId = ctrlUniqueID + "_" + pathStr + "chkbox";
                    sb.AppendLine("<input type='checkbox' name='" + HttpUtility.HtmlEncode(checkboxName) + "' id='" + HttpUtility.HtmlEncode(checkboxId) + "' value='" + HttpUtility.HtmlEncode(Value) + "' onclick=\"check('" + JsArg(this.Path) + "');\" />");
                }

                #endregion

                // The colour is HTML-encoded before it goes into the style attribute; the text
                // itself was already encoded above.
                if (!String.IsNullOrEmpty(NodeTextColor))
                {
                    txt = "<span style='color:" + HttpUtility.HtmlEncode(NodeTextColor) + ";'>" + txt + "</span>";
                }
                sb.AppendLine("    <img src='../Images/Controls/AspTreeView/" + HttpUtility.HtmlEncode(NodeIcon) + "' align='absmiddle' border='0'/>" + txt);
                sb.AppendLine("</td>");

                sb.AppendLine("<td style=\"white-space:nowrap;text-align:right;padding-right:20px;\">");
                if (ShowMove)
                {
                    sb.AppendLine("<a href=\"javascript:move('" + jsValue + "');\"><img src='../Images/Controls/AspTreeView/move.gif' align='absmiddle' border='0' alt='转移'/></a>&nbsp;");
                }
                if (ShowEdit)
                {
                    sb.AppendLine("<a href=\"javascript:edit('" + jsValue + "');\"><img src='../Images/Controls/AspTreeView/edit.gif' align='absmiddle' border='0' alt='编辑'/></a>&nbsp;");
                }
                if (showSubPrivilegesOperation && ShowSubPrivilegesOperation)
                {
                    sb.AppendLine("<a href=\"javascript:setChildPrivileges('" + jsValue + "');\"><img src='../Images/Controls/AspTreeView/config.gif' align='absmiddle' border='0' alt='设置页面/按钮权限'/></a>&nbsp;");
                }
                if (ShowSort)
                {
                    sb.AppendLine("<a href=\"javascript:sort('" + jsValue + "');\"><img src='../Images/Controls/AspTreeView/sort.gif' align='absmiddle' border='0' alt='排序'/></a>&nbsp;");
                }
                if (showDeleteButton && ShowDeleteButton)
                {
                    sb.AppendLine("<a href=\"javascript:del('" + jsValue + "');\"> <img src='../Images/Controls/AspTreeView/del.gif' align='absmiddle' border='0' alt='删除'/></a>&nbsp;");
                }
                sb.AppendLine("</td>");

                sb.AppendLine("</tr>");
                sb.AppendLine("</table>");

                output.WriteLine(sb.ToString());

                #endregion
            }

            // Leaves stop here, so no wrapper div is written for them.
            if (Nodes.Count == 0)
                return;

            #region 假如不是葉子，生成「div」
            if (!IsLeaf)
            {
                string pathStr = string.IsNullOrEmpty(this.Path) ? "" : this.Path.Replace(",", "_") + "_";
                // Built like the checkbox id but ending in the node value, e.g. tree_1_5_7, giving
                // client script a handle on the child container.
                string id = ctrlUniqueID + "_" + pathStr + this.Value;
                output.WriteLine("<div id=\"" + HttpUtility.HtmlEncode(id) + "\" style=\"display:block;border:solid 0px red;padding:0px;\">");
            }
            #endregion

            // A node with exactly one child records its depth in the list. GetSpace then draws a
            // blank cell instead of a vertical line in that column for deeper rows. The same list
            // object is passed through the whole recursion.
            if (this.Nodes.Count == 1)
            {
                flags.Add(depth);
            }

            // Tells the children whether they have siblings; GetSpace uses this to pick a cross or
            // a corner connector for non-leaf rows.
            if (this.Nodes.Count > 1)
            {
                hasBrotherNodes = true;
            }
            else
            {
                hasBrotherNodes = false;
            }

            for (int i = 0; i < this.Nodes.Count; i++)
            {
                isLastOneOfGroup = false;

                // Only the final child is marked last. With three children, indexes 0 and 1 get
                // false and index 2 gets true.
                if (i == this.Nodes.Count - 1)
                {
                    isLastOneOfGroup = true;
                }

                int newDepth = depth + 1;

                Nodes[i].Render(output, ctrlUniqueID, isLastOneOfGroup, newDepth, flags, hasBrotherNodes, showSubPrivilegesOperation, showDeleteButton, showCheckBox);
            }

            #region 假如不是葉子，关闭「div」

            if (!IsLeaf)
            {
                output.WriteLine("</div>");
            }

            #endregion

        }

        private static string JsArg(string value)
        {
            return HttpUtility.HtmlEncode(HttpUtility.JavaScriptStringEncode(value).Replace("%", "\\u0025"));
        }



    }
    #endregion

    #region AspTreeNodeCollection


    /// <summary>
    /// 树型结构节点集合
    /// </summary>
    [Serializable]
    public class AspTreeNodeCollection : System.Collections.CollectionBase
    {
        /// <summary>
        /// The indexer casts stored items back to AspTreeNode. The collection and its nodes are
        /// serializable, so AspTreeView can keep the whole tree in view state.
        /// </summary>
        public AspTreeNode this[int index]
        {
            get
            {
                return (AspTreeNode)this.List[index];
            }
            set
            {
                this.List[index] = value;
            }
        }

        public int Add(AspTreeNode instance)
        {
            return this.List.Add(instance);
        }

        public int IndexOf(AspTreeNode instance)
        {
            return this.List.IndexOf(instance);
        }

        public void Insert(int index, AspTreeNode instance)
        {
            this.List.Insert(index, instance);
        }

        public void Remove(AspTreeNode instance)
        {
            this.List.Remove(instance);
        }

        public bool Contains(AspTreeNode instance)
        {
            return this.List.Contains(instance);
        }

        public int Count
        {
            get { return this.List.Count; }
        }

    }

    #endregion

}
