// STAND-IN for the maker's remote update/catalogue server (not the real one, which can't be had).
// Serves on 127.0.0.1 what Calvanex.Sub requests (its settings CatalogDownloadUrl,
// CoursesDownloadRequestUrl, CoursesDownloadUrl point here):
//   GET  api/catalog                   the catalogue JSON, data/catalog.json
//   POST api/olimpoks/request          a course request: always refused (403); the subscription
//                                      decision of the distribution server is not rebuilt
//   GET  api/olimpoks/download?ID=x    the course archive data/downloads/x.zip, 404 if absent
// Setting DataDir (default: data/ next to this file) holds the files.
var builder = WebApplication.CreateBuilder(args);
var app = builder.Build();
var dataDir = Path.GetFullPath(app.Configuration["DataDir"] ?? Path.Combine(app.Environment.ContentRootPath, "data"));

app.MapGet("/api/catalog", () =>
{
    var path = Path.Combine(dataDir, "catalog.json");
    return File.Exists(path) ? Results.File(path, "application/json") : Results.NotFound();
});

app.MapPost("/api/olimpoks/request", async (HttpRequest request) =>
{
    var form = request.HasFormContentType ? await request.ReadFormAsync() : null;
    if (string.IsNullOrWhiteSpace(form?["request"]))
        return Results.BadRequest("Form field [request] is required");

    return Results.Text("Course requests are refused: this is a local stand-in, not the distribution server.",
        statusCode: StatusCodes.Status403Forbidden);
});

app.MapGet("/api/olimpoks/download", (string id) =>
{
    var path = Path.Combine(dataDir, "downloads", Path.GetFileName(id ?? "") + ".zip");
    return File.Exists(path) ? Results.File(path, "application/zip") : Results.NotFound();
});

app.Run();
