/*
 * Drives the admin form that creates or edits a link. It loads the existing link when an id is
 * given, gives the link a fresh attachment code if it has none, and on post saves it and returns
 * to the link list for its category.
 */
using FangPage.Common;
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS.Bll;
using FangPage.WMS.Model;
using FangPage.WMS.Web;

using RallaTia.Model;

namespace RallaTia.Controller
{
    public class linkadd: AdminController
    {
        protected int id = FPRequest.GetInt("id");
        protected LinkInfo linkinfo = new LinkInfo();
        protected int sortid = FPRequest.GetInt("sortid");
        protected SortInfo sortinfo = new SortInfo();

        protected override void Controller()
        {
            if (id > 0)
            {
                linkinfo = DbHelper.ExecuteModel<LinkInfo>(id);
                // The stored record's category replaces the request's sortid, so the category info
                // and the redirect follow the saved link.
                sortid = linkinfo.sortid;
            }

            sortinfo = SortBll.GetSortInfo(sortid);

            if (linkinfo.attachid == "")
            {
                // A new link starts with an empty attachid, so it always gets a 20-character
                // random code here.
                linkinfo.attachid = FPRandom.CreateCode(20);
            }

            if (ispost)
            {
                // Posted form values are read into the loaded record.
                linkinfo = FPRequest.GetModel<LinkInfo>(linkinfo);

                // An id of zero means the link was never stored, so it is inserted; otherwise it
                // is updated.
                if (linkinfo.id > 0)
                {
                    DbHelper.ExecuteUpdate<LinkInfo>(linkinfo);
                }
                else
                {
                    DbHelper.ExecuteInsert<LinkInfo>(linkinfo);
                }

                Response.Redirect("linkmanage.aspx?sortid=" + sortid);
            }
        }
    }
}
