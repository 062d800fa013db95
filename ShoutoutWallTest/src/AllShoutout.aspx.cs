using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI;
using System.Web.UI.WebControls;
using BLL;
using Model;

namespace ShoutoutWallTest
{
    public partial class AllShoutout : System.Web.UI.Page
    {
        protected void Page_Load(object sender, EventArgs e)
        {
            RefreshData();
        }
        public List<Model.Shoutout> LoadShoutouts(int startIndex, int maxRows)
        {
            int totalRows;

            //Calculation page number
            int pageIndex = 1;
            //Set your page number is a integer number
            if(startIndex>0)  //if this page >0
            {
                // With 25 rows per page, startIndex 50 gives page 3.
                // Integer division means any start inside a page maps to that page.
                pageIndex = (startIndex / maxRows) + 1;//an algorithm that determines the page number
            }
         

            // Passes a 1-based page number, not a row offset.
            List<Shoutout> sc = ShoutoutBLL.GetShoutouts(13,pageIndex, maxRows, out totalRows);

            // Stores the total so CountAll can report it when the pager asks for the row count.
            ViewState["ITEMCOUNT"] = totalRows;

            return sc;
        }

        public int CountAll()//get counts total
        {
            // Returns 0 before any page has been loaded.
            return Convert.ToInt32(ViewState["ITEMCOUNT"] ?? 0);
        }

        private void RefreshData()
        {
            lvShoutout.DataSourceID = ObjectDataSource1.ID;
            
        }

        // Mono's ObjectDataSource would create a new page for the select method and another for the
        // count method, so CountAll would not see the count that LoadShoutouts stored: both run here.
        protected void ObjectDataSource1_ObjectCreating(object sender, ObjectDataSourceEventArgs e)
        {
            e.ObjectInstance = this;
        }

        protected void ObjectDataSource1_ObjectDisposing(object sender, ObjectDataSourceDisposingEventArgs e)
        {
            e.Cancel = true;
        }

        

        
    }

   
}
