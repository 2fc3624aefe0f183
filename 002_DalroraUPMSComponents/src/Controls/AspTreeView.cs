/*
 * Web control that shows a tree of AspTreeNode items kept in view state, so the tree survives
 * postbacks without being rebuilt. At render time the top-level nodes are attached under a private
 * root node and rendered recursively, with that root at depth -1. AspTreeHelper.GetSpace turns
 * each row's depth and position into cells holding connector images.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using System.Web.UI;

namespace Dalrora.UPMS.Components.Controls
{
    #region AspTreeView

    /// <summary>
    /// 树型视图控件
    /// </summary>
    [ToolboxData("<{0}:AspTreeView runat=\"server\" id=\"aspTreeView1\" ></{0}:AspTreeView>")]
    public class AspTreeView : WebControl
    {
        /// <summary>
        /// 根节点
        /// </summary>
        AspTreeNode rootNode = new AspTreeNode();

        /// <summary>
        /// 树型节点
        /// </summary>
        public AspTreeNodeCollection Nodes
        {
            get
            {
                // Returns null until OnInit or a caller has assigned a collection.
                return (AspTreeNodeCollection)this.ViewState["AspTreeNodeCollection"];
            }
            set
            {
                this.ViewState["AspTreeNodeCollection"] = value;
            }
        }

        /// <summary>
        /// 是否显示子权限资源操作
        /// </summary>
        public bool ShowSubPrivilegesOperation
        {
            get
            {
                // Unset flags read as false, so the checkbox, delete and child-privilege links
                // stay hidden unless turned on.
                object obj = ViewState["ShowSubPrivilegesOperation"];
                if (obj != null)
                {
                    return (bool)obj;
                }
                return false;
            }
            set
            {
                ViewState["ShowSubPrivilegesOperation"] = value;
            }
        }

        /// <summary>
        /// 是否显示复选框
        /// </summary>
        public bool ShowCheckBox
        {
            get
            {
                object obj = ViewState["ShowCheckBox"];
                if (obj != null)
                {
                    return (bool)obj;
                }
                return false;
            }
            set
            {
                ViewState["ShowCheckBox"] = value;
            }
        }

        /// <summary>
        /// 是否显示删除按钮
        /// </summary>
        public bool ShowDeleteButton
        {
            get
            {
                object obj = ViewState["ShowDeleteButton"];
                if (obj != null)
                {
                    return (bool)obj;
                }
                return false;
            }
            set
            {
                ViewState["ShowDeleteButton"] = value;
            }
        }

        /// <summary>
        /// 复选框的ID
        /// </summary>
        public string CheckBoxName
        {
            get
            {
                // Matches the checkbox name written by AspTreeNode, since RenderContents passes
                // ClientID as the control id. Use it to read the posted checked values.
                return this.ClientID + "_chkbox";
            }
        }

        protected override void  OnInit(EventArgs e)
        {

            if (this.Nodes == null)
            {
                this.Nodes = new AspTreeNodeCollection();
                // Marking the item dirty makes the new collection be saved to view state, so nodes
                // added to it later in the request are restored on postback.
                this.ViewState.SetItemDirty("AspTreeNodeCollection", true);
            }

            // The root's text and value are never shown, because it renders at depth -1.
            this.rootNode.Text = "根";
            this.rootNode.Value = "0";

            base.OnInit(e);

        }

        protected override void RenderContents(HtmlTextWriter output)
        {

            // An empty tree writes no markup at all.
            if (this.Nodes.Count == 0)
                return;

            foreach (AspTreeNode node in this.Nodes)
            {
                this.rootNode.Nodes.Add(node);
            }

            int depth = -1;
            List<int> flags = new List<int>();
            bool hasBrotherNodes = false;
            bool isLastOneOfGroup = true;
            this.rootNode.Render(output, this.ClientID, isLastOneOfGroup, depth, flags, hasBrotherNodes, this.ShowSubPrivilegesOperation, this.ShowDeleteButton, this.ShowCheckBox);
        }
    }

    #endregion

    internal class AspTreeHelper
    {
        /// <summary>
        /// Builds one 20px cell per level above this row. The last column holds the connector: a
        /// leaf gets a corner if it is last in its group, otherwise a cross; a non-leaf gets a
        /// cross when it has siblings, else a corner. Earlier columns get a vertical line unless
        /// their depth is in flags, which leaves them blank. Example: depth 2, leaf, last, flags
        /// {0} gives a blank cell and then a corner. Depth 0 gives an empty string.
        /// </summary>
        public static string GetSpace(int depth, bool isLastOneOfGroup, bool isLeaf, List<int> flags, bool hasBrotherNodes)
        {
            string space = string.Empty;

            for (int i = 0; i < depth; i++)
            {
                string drawTheLine = string.Empty;
                if ((i + 1) == depth)
                {
                    if (isLeaf)
                    {
                        if (isLastOneOfGroup)
                            drawTheLine = "lcorner.gif";
                        else
                            drawTheLine = "cross.gif";
                    }
                    else
                    {
                        if (hasBrotherNodes)
                            drawTheLine = "cross.gif";
                        else
                            drawTheLine = "lcorner.gif";
                    }
                }
                else
                {
                    if (flags.Contains(i))
                        drawTheLine = "";
                    else
                        drawTheLine = "line.gif";
                }

                if (string.IsNullOrEmpty(drawTheLine))
                {
                    space += "<td style=\"width:20px;height:1px\"><div style=\"width:20px;height:1px\"></div></td>";
                }
                else
                {
                    space = space + "<td style=\"width:20px;height:1px\"><div style=\"width:20px;height:1px\"><img src=\"../Images/Controls/AspTreeView/" + drawTheLine + "\" alt=\"\" /></div></td>";
                }
            }

            return space;


        }
    }
}
