/*
 * Business helper that returns every link filed directly under one category.
 */
using System.Collections.Generic;

using FangPage.Data;

using RallaTia.Model;

namespace RallaTia
{
    /// <summary>
    /// 链接业务类
    /// </summary>
    public class LinkBll
    {
        /// <summary>
        /// 获取链接列表
        /// </summary>
        /// <param name="sortid">栏目ID</param>
        public static List<LinkInfo> GetLinkList(int sortid)
        {
            // This is an exact match with no paging, so links in child categories are left out,
            // unlike on the manage page.
            SqlParam p = DbHelper.MakeAndWhere("sortid", sortid);

            return DbHelper.ExecuteList<LinkInfo>(p);
        }
    }
}
