// Stand-in for the vendor's activation server, which the supervisor's api/activation/activate
// forwards to (setting "activation-url"). It is no licence server: it refuses every request.
// Start: dotnet run --project stubs/ActivationServer -- --urls http://127.0.0.1:9052
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;

WebApplication app = WebApplication.CreateBuilder(args).Build();
app.MapPost("/{**path}", () => Results.Json(new { Code = -1, Message = "Activation refused: this is a stand-in for the vendor's activation server." }));
app.Run();
