/*
 * A tree-list operation that, for each node passed to Execute, selects, focuses and scrolls to the
 * level-1 node whose first value equals sheetName and whose parent's first value, cut to its file
 * name, equals bookName.
 */
using System;

using DevExpress.XtraTreeList.Nodes.Operations;
using DevExpress.XtraTreeList.Nodes;

namespace ValriVia.XLDupRemover
{
	public class SelectNodeOperation : TreeListOperation {

		public string bookName = String.Empty;
		
		public string sheetName = String.Empty;

		public SelectNodeOperation() {}

		public override void Execute(TreeListNode node) {
			if (node.Level == 1 && node.GetValue(0).ToString() == sheetName && System.IO.Path.GetFileName(node.ParentNode.GetValue(0).ToString()) == bookName) {
				node.ParentNode.ExpandAll();
				node.Selected = true;
				node.TreeList.FocusedNode = node;
				node.TreeList.MakeNodeVisible(node);
			}
		}
	}
}
