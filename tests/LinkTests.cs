/*
 * Tests RallaTia's link controllers and LinkBll against the shared in-memory store. Nested
 * subclasses expose the protected linkinfo and linklist fields. The helpers build sort trees and
 * links, and tests check ids rather than counts because all tests share the store.
 */
#:package xunit.v3@3.2.2
#:project ../src/Server/RallaTia.csproj
using System.Web;
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS.Model;
using FangPage.WMS.Web;
using RallaTia;
using RallaTia.Controller;
using RallaTia.Model;
using Xunit;

public class Links
{
    class add : linkadd
    {
        public LinkInfo link => linkinfo;
    }

    class manage : linkmanage
    {
        public List<int> ids => linklist.ConvertAll(l => l.id);
    }

    static T run<T>(bool post, string request) where T : AdminController, new()
    {
        // These must be set before new T(), because AdminController reads ispost and action in its
        // field initializers.
        FPRequest.ispost = post;
        FPRequest.form = HttpUtility.ParseQueryString(request);
        T page = new T();
        page.run();
        return page;
    }

    static int sort(int parentid)
    {
        SortInfo s = new SortInfo { parentid = parentid };
        DbHelper.ExecuteInsert(s);
        return s.id;
    }

    static int link(int sortid)
    {
        return run<add>(true, "sortid=" + sortid).link.id;
    }

    [Fact]
    public void linkadd_adds_and_edits()
    {
        int s = sort(0);
        add a = run<add>(true, "sortid=" + s + "&name=a");
        Assert.Equal("linkmanage.aspx?sortid=" + s, a.Response.url);
        run<add>(true, "id=" + a.link.id + "&name=b");
        // A single link shows that the second run updated the record rather than inserting one,
        // and the attachid set on the first run was kept.
        LinkInfo l = Assert.Single(LinkBll.GetLinkList(s));
        Assert.Equal("b", l.name);
        Assert.Equal(20, l.attachid.Length);
        Assert.Equal(a.link.attachid, l.attachid);
    }

    [Fact]
    public void linkmanage_lists_pages_and_deletes()
    {
        // s holds l1 and l3 directly and l2 two sort levels down, so listing s yields all three in
        // id order, and page 2 of size 1 yields l2. The link under the separate sort(0) tree is
        // excluded.
        int s = sort(0), l1 = link(s), l2 = link(sort(sort(s))), l3 = link(s);
        link(sort(0));
        Assert.Equal([l1, l2, l3], run<manage>(false, "sortid=" + s).ids);
        Assert.Equal([l2], run<manage>(false, "sortid=" + s + "&pageindex=2&pagesize=1").ids);
        // An action other than delete must leave l1 in place, as the final listing confirms.
        run<manage>(true, "action=other&chkid=" + l1);
        run<manage>(true, "action=delete&chkid=" + l2 + "," + l3);
        Assert.Equal([l1], run<manage>(false, "sortid=" + s).ids);
    }

    [Fact]
    public void getlinklist_gives_one_sort()
    {
        int s = sort(0), l = link(s);
        link(sort(s));
        // Unlike linkmanage, GetLinkList leaves out links in child sorts.
        Assert.Equal(l, Assert.Single(LinkBll.GetLinkList(s)).id);
    }
}
