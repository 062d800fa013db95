namespace ShoutoutWallTest
{
    public partial class AllShoutout
    {
        protected global::System.Web.UI.HtmlControls.HtmlForm form1;

        protected global::System.Web.UI.ScriptManager ScriptManager1;

        protected global::System.Web.UI.UpdatePanel UpdatePanel1;

        protected global::System.Web.UI.WebControls.ObjectDataSource ObjectDataSource1;

        protected global::System.Web.UI.WebControls.ListView lvShoutout;

        protected global::System.Web.UI.WebControls.DataPager DataPager1;
    }
}
