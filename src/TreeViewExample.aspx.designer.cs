namespace NestedChkBox
{
    public partial class TreeViewExample
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.WebControls.TreeView TreeView1;
    }
}
