/*
 * Seeds sort records whose parent ids come from the arguments, then treats each standard-input
 * line as a request such as "POST linkadd.aspx?sortid=1". For each line it runs the named
 * controller and prints that controller's own non-public instance fields as JSON, followed by the
 * redirect URL.
 */
#:project ../src/Server/RallaTia.csproj
#:property PublishAot=false
using System.Reflection;
using System.Text.Json;
using System.Web;
using FangPage.Data;
using FangPage.MVC;
using FangPage.WMS.Model;
using FangPage.WMS.Web;

foreach (string parentid in args)
{
    DbHelper.ExecuteInsert(new SortInfo { parentid = int.Parse(parentid) });
}
string line;
while ((line = Console.ReadLine()) != null)
{
    string[] request = line.Split(' ', '?');
    FPRequest.ispost = request[0] == "POST";
    FPRequest.form = HttpUtility.ParseQueryString(string.Join("&", request[2..]));
    // For "linkadd.aspx" the type name becomes "RallaTia.Controller.linkadd, RallaTia", which is
    // an assembly-qualified name.
    var page = (AdminController)Activator.CreateInstance(Type.GetType("RallaTia.Controller." + request[1].Replace(".aspx", ", RallaTia")));
    page.run();
    var fields = page.GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly).ToDictionary(f => f.Name, f => f.GetValue(page));
    Console.WriteLine(JsonSerializer.Serialize(fields));
    Console.WriteLine("redirect: " + page.Response.url);
}
