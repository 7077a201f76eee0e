/*
 * Drives the admin page that lists links for a category and its child categories, one page at a
 * time. A posted delete action removes the checked links first, and then the page redirects back
 * to itself.
 */
using System.Collections.Generic;

using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS.Bll;
using FangPage.WMS.Model;
using FangPage.WMS.Web;

using RallaTia.Model;

namespace RallaTia.Controller
{
    public class linkmanage: AdminController
    {
        protected List<LinkInfo> linklist = new List<LinkInfo>();
        protected Pager pager = FPRequest.GetModel<Pager>();
        protected int sortid = FPRequest.GetInt("sortid");
        protected SortInfo sortinfo = new SortInfo();

        protected override void Controller()
        {
            if (ispost)
            {
                if (action == "delete")
                {
                    // chkid is passed on as one raw string of the checked ids.
                    DbHelper.ExecuteDelete<LinkInfo>(FPRequest.GetString("chkid"));
                }

                // Every post ends in a redirect, so the listing below runs only on a plain
                // request.
                Response.Redirect("linkmanage.aspx?sortid=" + sortid);
            }

            sortinfo = SortBll.GetSortInfo(sortid);

            // The category and its child categories make up the sortid list that the IN filter
            // below uses, so links in subcategories are shown too.
            string sortidlist = SortBll.GetChildSorts(sortinfo);

            SqlParam p = DbHelper.MakeAndWhere("sortid", WhereType.In, sortidlist);

            linklist = DbHelper.ExecuteList<LinkInfo>(pager, p);
        }
    }
}
