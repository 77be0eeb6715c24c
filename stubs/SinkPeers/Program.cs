// Stand-in for two outside servers that the Sink service sends to; they can't be had here, so this
// small web app on 127.0.0.1 takes their place:
//  - the RosMinTrud registry: POST /rosmintrud/push takes a "request" XML part (ApiKey) and a
//    zipped "data" part holding a RegistrySet, keeps its RegistryRecords and answers
//    <Response><Accepted>n</Accepted></Response>, or <Error> with StatusCode and Message;
//    POST /rosmintrud/pull takes an EducatedPersonFilter XML part (ApiKey, PageSize,
//    ProtocolNumber) and answers the kept records of that protocol as a RegistrySet;
//  - an HTTP file receiver: POST /files/... saves each uploaded file under the setting
//    ReceivedFilesDir (default /tmp/sink-peers-received).
// A request without an API key is refused. Records are kept in memory only.
using System.IO.Compression;
using System.Xml.Linq;

var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var receivedFilesDir = app.Configuration.GetValue("ReceivedFilesDir", "/tmp/sink-peers-received");
var records = new List<XElement>();

app.MapPost("/rosmintrud/push", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var pushRequest = await ReadXmlPartAsync(form.Files["request"]);
    if (string.IsNullOrWhiteSpace(pushRequest?.Element("ApiKey")?.Value))
    {
        return Xml(new XElement("Error", new XElement("StatusCode", 401), new XElement("Message", "API key is missing")));
    }

    var data = form.Files["data"];
    if (data == null)
    {
        return Xml(new XElement("Error", new XElement("StatusCode", 400), new XElement("Message", "No data part")));
    }

    using var zip = new ZipArchive(data.OpenReadStream(), ZipArchiveMode.Read);
    var entry = zip.Entries.FirstOrDefault();
    if (entry == null)
    {
        return Xml(new XElement("Error", new XElement("StatusCode", 400), new XElement("Message", "Empty archive")));
    }

    await using var entryStream = entry.Open();
    var set = await XDocument.LoadAsync(entryStream, LoadOptions.None, CancellationToken.None);
    var pushed = set.Root!.Elements("RegistryRecord").ToList();
    lock (records) records.AddRange(pushed);
    return Xml(new XElement("Response", new XElement("Accepted", pushed.Count)));
});

app.MapPost("/rosmintrud/pull", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    var filter = await ReadXmlPartAsync(form.Files["request"]);
    if (string.IsNullOrWhiteSpace(filter?.Element("ApiKey")?.Value))
    {
        return Results.Text("API key is missing", statusCode: 401);
    }

    var protocolNumber = filter.Element("ProtocolNumber")?.Value;
    var pageSize = int.TryParse(filter.Element("PageSize")?.Value, out var size) ? size : 100;
    List<XElement> found;
    lock (records) found = records.Where(r => r.Element("Test")?.Element("ProtocolNumber")?.Value == protocolNumber).Take(pageSize).ToList();
    return Xml(new XElement("RegistrySet", found));
});

app.MapPost("/files/{**path}", async (HttpRequest request) =>
{
    var form = await request.ReadFormAsync();
    Directory.CreateDirectory(receivedFilesDir);
    foreach (var file in form.Files)
    {
        await using var output = File.Create(Path.Combine(receivedFilesDir, Path.GetFileName(file.FileName)));
        await file.CopyToAsync(output);
    }

    return Results.Text($"Received {form.Files.Count} file(s)");
});

app.Run();

static async Task<XElement> ReadXmlPartAsync(IFormFile part)
{
    if (part == null) return null;
    await using var stream = part.OpenReadStream();
    return (await XDocument.LoadAsync(stream, LoadOptions.None, CancellationToken.None)).Root;
}

static IResult Xml(XElement element) => Results.Text(element.ToString(), "application/xml");
