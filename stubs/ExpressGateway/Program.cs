// Stand-in for the shipment-tracking gateway that SolneLia.Office.Express.KdNiao queries, used
// because the real gateway cannot be had here. It takes KdNiao's form post (RequestData,
// EBusinessID, RequestType, DataSign, DataType), checks the business ID and the sign (Base64 of the
// lower-case hex MD5 of RequestData + key) against the account of its data file, and answers JSON
// with Success, Reason and the Traces (AcceptTime, AcceptStation) of the asked carrier and waybill,
// read from the same file.
//
// Usage: dotnet ExpressGateway.dll [--port 8092] [--data waybills.json]
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var opt = new Dictionary<string, string>();
for (int i = 0; i + 1 < args.Length; i += 2) opt[args[i].TrimStart('-')] = args[i + 1];
var data = JObject.Parse(File.ReadAllText(opt.GetValueOrDefault("data", Path.Combine(AppContext.BaseDirectory, "waybills.json"))));

var builder = WebApplication.CreateSlimBuilder();
builder.WebHost.UseUrls("http://127.0.0.1:" + opt.GetValueOrDefault("port", "8092"));
builder.Logging.ClearProviders();
var app = builder.Build();

app.MapPost("/Ebusiness/EbusinessOrderHandle.aspx", async (HttpRequest request) =>
{
    IFormCollection form = await request.ReadFormAsync();
    string requestData = form["RequestData"];
    string id = form["EBusinessID"];
    var reply = new JObject { ["EBusinessID"] = id, ["Success"] = false, ["Reason"] = null, ["Traces"] = new JArray() };
    string sign = Convert.ToBase64String(Encoding.UTF8.GetBytes(Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(requestData + (string)data["AppKey"])))));
    if (id != (string)data["EBusinessID"])
        reply["Reason"] = "unknown EBusinessID";
    else if (form["DataSign"] != sign)
        reply["Reason"] = "DataSign does not match RequestData";
    else if (form["RequestType"] != "1002" || form["DataType"] != "2")
        reply["Reason"] = "only RequestType 1002 with DataType 2 (JSON) is served";
    else
    {
        JObject query;
        try { query = JObject.Parse(requestData); }
        catch (JsonException) { query = null; }
        string shipper = (string)query?["ShipperCode"], code = (string)query?["LogisticCode"];
        reply["ShipperCode"] = shipper;
        reply["LogisticCode"] = code;
        if (data["Waybills"]?[shipper ?? ""]?[code ?? ""] is JArray traces)
        {
            reply["Success"] = true;
            reply["Traces"] = traces;
        }
        else reply["Reason"] = query == null ? "RequestData is not JSON" : "no traces for this waybill";
    }
    return Results.Text(reply.ToString(), "application/json; charset=utf-8");
});
app.Run();
