// Stand-in for FangPage WMS, the host CMS that no registry serves: only what RallaTia calls.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Security.Cryptography;
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS.Model;
using LiteDB;

namespace FangPage.Common
{
    /// <summary>
    /// Keeps every model in one static in-memory LiteDB database. The current request's form and
    /// POST flag live in static FPRequest fields, which each AdminController copies when it is
    /// constructed. Where clauses are LiteDB expression strings. ExecuteList counts all matches,
    /// then skips (pageindex - 1) * pagesize rows ordered by _id.
    /// </summary>
    public class FPRandom
    {
        public static string CreateCode(int length) => RandomNumberGenerator.GetHexString(length);
    }
}

namespace FangPage.Data
{
    public class ModelPrefixAttribute(string prefix) : Attribute { }
    public class IdentityAttribute(bool identity) : Attribute { }
    public class PrimaryKeyAttribute(bool primarykey) : Attribute { }

    public enum WhereType { In }

    public record SqlParam(string where);

    public class Pager
    {
        public int pageindex { get; set; } = 1;
        public int pagesize { get; set; } = 20;
        public int total { get; set; }
    }

    public class DbHelper
    {
        static LiteDatabase db = new LiteDatabase(new MemoryStream(), new BsonMapper { EmptyStringToNull = false, TrimWhitespace = false });
        public static SqlParam MakeAndWhere(string field, object value) => new SqlParam(field + " = " + value);
        public static SqlParam MakeAndWhere(string field, WhereType type, string value) => new SqlParam(field + " IN [" + value + "]");
        public static T ExecuteModel<T>(int id) where T : new() => db.GetCollection<T>().FindById(id) ?? new T();
        public static void ExecuteInsert<T>(T model) => db.GetCollection<T>().Insert(model);
        public static void ExecuteUpdate<T>(T model) => db.GetCollection<T>().Update(model);
        public static void ExecuteDelete<T>(string idlist) => db.GetCollection<T>().DeleteMany("_id IN [" + idlist + "]");
        public static List<T> ExecuteList<T>(params SqlParam[] p) => ExecuteList<T>(new Pager { pagesize = int.MaxValue }, p);

        public static List<T> ExecuteList<T>(Pager pager, params SqlParam[] p)
        {
            var query = db.GetCollection<T>().Query();
            foreach (SqlParam s in p)
            {
                query = query.Where(s.where);
            }
            pager.total = query.Count();
            return query.OrderBy("_id").Skip((pager.pageindex - 1) * pager.pagesize).Limit(pager.pagesize).ToList();
        }
    }
}

namespace FangPage.MVC
{
    public class FPRequest
    {
        public static bool ispost;
        public static NameValueCollection form = new NameValueCollection();
        public static string GetString(string name) => form[name] ?? "";

        public static int GetInt(string name)
        {
            int.TryParse(GetString(name), out int value);
            return value;
        }
        public static T GetModel<T>() where T : new() => GetModel(new T());

        public static T GetModel<T>(T model)
        {
            foreach (var p in typeof(T).GetProperties())
            {
                if (form[p.Name] != null)
                {
                    p.SetValue(model, p.PropertyType == typeof(int) ? GetInt(p.Name) : GetString(p.Name));
                }
            }
            return model;
        }
    }
}

namespace FangPage.WMS.Model
{
    public class SortInfo
    {
        public int id { get; set; }
        public int parentid { get; set; }
    }
}

namespace FangPage.WMS.Bll
{
    public class SortBll
    {
        public static SortInfo GetSortInfo(int sortid) => DbHelper.ExecuteModel<SortInfo>(sortid);

        public static string GetChildSorts(SortInfo sortinfo)
        {
            string list = sortinfo.id.ToString();
            foreach (SortInfo s in DbHelper.ExecuteList<SortInfo>(DbHelper.MakeAndWhere("parentid", sortinfo.id)))
            {
                list += "," + GetChildSorts(s);
            }
            return list;
        }
    }
}

namespace FangPage.WMS.Web
{
    public class FPResponse
    {
        public string url;
        public void Redirect(string url) => this.url = url;
    }

    public class AdminController
    {
        protected bool ispost = FPRequest.ispost;
        protected string action = FPRequest.GetString("action");
        public FPResponse Response = new FPResponse();

        protected virtual void Controller()
        {
        }
        public void run() => Controller();
    }
}
