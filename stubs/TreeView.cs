// Stand-in for the IE WebControls TreeView (Microsoft.Web.UI.WebControls), which cannot be had: the tree
// is drawn as nested lists of links, and its nodes are kept in the view state across postbacks. A click on
// a link also marks its node as the selected one, in a hidden field that the next postback brings back.
using System.Collections;
using System.Collections.Specialized;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;

namespace Microsoft.Web.UI.WebControls
{
	public class TreeNode
	{
		public string Text = "", ImageUrl = "", NavigateUrl = "", NodeData = "", Target = "";
		public TreeNodeCollection Nodes = new TreeNodeCollection();

		internal ArrayList Save()
		{
			ArrayList a = new ArrayList(new string[] { Text, ImageUrl, NavigateUrl, NodeData, Target });
			foreach (TreeNode n in Nodes) a.Add(n.Save());
			return a;
		}

		internal static TreeNode Load(ArrayList a)
		{
			TreeNode n = new TreeNode();
			n.Text = (string)a[0]; n.ImageUrl = (string)a[1]; n.NavigateUrl = (string)a[2]; n.NodeData = (string)a[3]; n.Target = (string)a[4];
			for (int i = 5; i < a.Count; i++) n.Nodes.Add(Load((ArrayList)a[i]));
			return n;
		}

		internal void Render(HtmlTextWriter w, string index, string field)
		{
			w.Write("<li>");
			if (ImageUrl != "") w.Write("<img src=\"" + HttpUtility.HtmlAttributeEncode(ImageUrl) + "\" alt=\"\"> ");
			if (NavigateUrl != "")
				w.Write("<span onclick=\"document.getElementsByName('" + field + "')[0].value='" + index + "'\"><a href=\""
					+ HttpUtility.HtmlAttributeEncode(NavigateUrl) + "\" target=\"" + HttpUtility.HtmlAttributeEncode(Target) + "\">"
					+ HttpUtility.HtmlEncode(Text) + "</a></span>");
			else
				w.Write(HttpUtility.HtmlEncode(Text));
			Nodes.Render(w, index + ".", field);
			w.Write("</li>");
		}
	}

	public class TreeNodeCollection : CollectionBase
	{
		public void Add(TreeNode node)
		{
			List.Add(node);
		}

		internal void Render(HtmlTextWriter w, string prefix, string field)
		{
			if (Count == 0) return;
			w.Write("<ul>");
			for (int i = 0; i < Count; i++) ((TreeNode)List[i]).Render(w, prefix + i, field);
			w.Write("</ul>");
		}
	}

	public class TreeView : WebControl, IPostBackDataHandler
	{
		public TreeNodeCollection Nodes = new TreeNodeCollection();

		/// <summary>The node last clicked, as the places of it and its parents among their siblings ("0.2.1").</summary>
		public string SelectedNodeIndex = "0";

		public TreeNode GetNodeFromIndex(string index)
		{
			TreeNode node = null;
			TreeNodeCollection nodes = Nodes;
			foreach (string i in index.Split('.'))
			{
				node = (TreeNode)((IList)nodes)[int.Parse(i)];
				nodes = node.Nodes;
			}
			return node;
		}

		bool IPostBackDataHandler.LoadPostData(string key, NameValueCollection values)
		{
			if (values[UniqueID] != null && values[UniqueID] != "") SelectedNodeIndex = values[UniqueID];
			return false;
		}

		void IPostBackDataHandler.RaisePostDataChangedEvent()
		{
		}

		protected override HtmlTextWriterTag TagKey
		{
			get { return HtmlTextWriterTag.Div; }
		}

		protected override object SaveViewState()
		{
			ArrayList a = new ArrayList();
			foreach (TreeNode n in Nodes) a.Add(n.Save());
			return new Pair(base.SaveViewState(), a);
		}

		protected override void LoadViewState(object state)
		{
			Pair p = (Pair)state;
			base.LoadViewState(p.First);
			foreach (ArrayList a in (ArrayList)p.Second) Nodes.Add(TreeNode.Load(a));
		}

		protected override void RenderContents(HtmlTextWriter w)
		{
			w.Write("<input type=\"hidden\" name=\"" + UniqueID + "\" value=\"" + SelectedNodeIndex + "\">");
			Nodes.Render(w, "", UniqueID);
		}
	}
}
