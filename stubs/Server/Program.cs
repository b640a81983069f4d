// A plain stand-in for the game's server. It answers each request the game makes with the XML the
// game's code reads back, keeping players, fighters, purchases and bouts in memory, and serving the
// small catalogue of catalogue.xml (beside this file, copied next to the program when built).
//
// Start (from the repository root):  dotnet run --project stubs/Server -- [PORT]
// Port: the first command-line argument, else the environment variable XARM_SERVER_PORT, else 8765.
// It listens on 127.0.0.1 only.
//
// The game posts (WWW/WWWForm, form fields) to absolute URLs on its own host names; the engine
// stand-in sends them through the proxy named by http_proxy, so requests arrive in proxy form
// ("POST http://game-server.example/.../xarmapi_user_SaveName.php HTTP/1.1"). A request is routed by
// the file name at the end of its URL path, whatever its host and folders; "xarmapi_..." and
// "api_..." name the same request. A refused request (unknown player, too few credits, a missing
// field) gets a 4xx status, which the game sees as WWW.error, with <hub error="..."/> as its body.

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.Logging;
using XArmServer;

int port = 8765;
string portText = args.Length > 0 ? args[0] : Environment.GetEnvironmentVariable("XARM_SERVER_PORT");
if(!string.IsNullOrEmpty(portText) && (!int.TryParse(portText, out port) || port < 1 || port > 65535))
{
	Console.Error.WriteLine("Bad port: " + portText);
	return 1;
}

GameServer server = new GameServer(Catalogue.Load(Path.Combine(AppContext.BaseDirectory, "catalogue.xml")));

WebApplicationBuilder builder = WebApplication.CreateBuilder();
builder.Logging.ClearProviders();
builder.WebHost.ConfigureKestrel(kestrel => kestrel.Listen(IPAddress.Loopback, port));
WebApplication app = builder.Build();

app.Map("{**path}", async (HttpContext context) =>
{
	string file = Path.GetFileName(context.Request.Path.Value ?? "");
	Dictionary<string, string> fields = await ReadFields(context.Request);
	Reply reply;
	lock(server)
	{
		reply = server.Answer(file, fields);
	}
	Console.WriteLine(context.Request.Method + " " + file + " -> " + reply.Status);
	context.Response.StatusCode = reply.Status;
	context.Response.ContentType = reply.ContentType;
	await context.Response.Body.WriteAsync(reply.Body);
});

Console.WriteLine("Game server stand-in listening on http://127.0.0.1:" + port + "/");
app.Run();
return 0;

// Query and form fields together; a POST without a form content type is read as URL-encoded too.
static async Task<Dictionary<string, string>> ReadFields(HttpRequest request)
{
	Dictionary<string, string> fields = new Dictionary<string, string>();
	foreach(KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> pair in request.Query)
		fields[pair.Key] = pair.Value.ToString();
	if(request.HasFormContentType)
	{
		IFormCollection form = await request.ReadFormAsync();
		foreach(KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> pair in form)
			fields[pair.Key] = pair.Value.ToString();
	}
	else if(HttpMethods.IsPost(request.Method))
	{
		string body = await new StreamReader(request.Body).ReadToEndAsync();
		foreach(KeyValuePair<string, Microsoft.Extensions.Primitives.StringValues> pair in QueryHelpers.ParseQuery(body))
			fields[pair.Key] = pair.Value.ToString();
	}
	return fields;
}
