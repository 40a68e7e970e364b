// Stand-in for the app's REST backend (the mobile API host and the functions host in one server).
// It is not the real backend: it keeps its state in memory, loaded from seed.json, and answers the
// calls of ApiManager and FilesApiService with what the stored state gives.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.WebUtilities;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Microsoft.Net.Http.Headers;
using Newtonsoft.Json;

namespace AlreRia.Backend
{
    public class Program
    {
        public static void Main(string[] args)
        {
            Build(args, Path.Combine(AppContext.BaseDirectory, "seed.json")).Run();
        }

        /// <summary>
        /// Starts a backend on the url (e.g. "http://127.0.0.1:0") with the given seed file. The
        /// bound address is in Urls; dispose the app to stop it.
        /// </summary>
        public static WebApplication Start(string url, string seedPath)
        {
            var app = Build(new[] { "--urls", url }, seedPath);
            app.StartAsync().GetAwaiter().GetResult();
            return app;
        }

        public static WebApplication Build(string[] args, string seedPath)
        {
            var builder = WebApplication.CreateBuilder(args);
            builder.Logging.AddFilter("Microsoft.AspNetCore", LogLevel.Warning);
            var store = Store.Load(seedPath);
            builder.Services.AddSingleton(store);

            var app = builder.Build();
            app.Use(async (context, next) =>
            {
                await next(context);
                Console.WriteLine($"[backend] {context.Request.Method} {context.Request.Path}{context.Request.QueryString} -> {context.Response.StatusCode}");
            });
            Endpoints.Map(app, store);
            app.MapFallback(() => Err(404, "No such endpoint"));
            return app;
        }

        /// <summary>
        /// Maps one endpoint. The body is read first (JSON in the charset the request names, or a
        /// multipart form), then the handler runs under the store's lock. Without a valid bearer
        /// token a call that is not open answers 401.
        /// </summary>
        public static void On(WebApplication app, Store store, string verb, string path, Func<Call, IResult> handler, bool open = false)
        {
            app.MapMethods(path, new[] { verb }, async (HttpContext context) =>
            {
                var call = new Call { Context = context };
                if (context.Request.ContentType?.StartsWith("multipart/", StringComparison.OrdinalIgnoreCase) == true)
                {
                    await ReadParts(context.Request, call);
                }
                else
                {
                    call.Text = await ReadText(context.Request);
                }
                lock (store)
                {
                    var header = context.Request.Headers.Authorization.ToString();
                    call.Token = header.StartsWith("Bearer ", StringComparison.OrdinalIgnoreCase) ? header.Substring(7).Trim() : null;
                    call.Me = call.Token != null && store.Tokens.TryGetValue(call.Token, out var account) ? account : null;
                    if (call.Me == null && !open)
                    {
                        return Err(401, "Authorization has been denied for this request.");
                    }
                    try
                    {
                        return handler(call);
                    }
                    catch (Exception e)
                    {
                        return Err(400, e.Message);
                    }
                }
            });
        }

        /// <summary>
        /// Reads a multipart body: named parts into Form, the part with a file name (the app sends
        /// it as "attachment", which the framework's form reader skips) into FileName/FileSize.
        /// </summary>
        static async Task ReadParts(HttpRequest request, Call call)
        {
            var boundary = HeaderUtilities.RemoveQuotes(MediaTypeHeaderValue.Parse(request.ContentType).Boundary).Value;
            var reader = new MultipartReader(boundary, request.Body);
            for (var section = await reader.ReadNextSectionAsync(); section != null; section = await reader.ReadNextSectionAsync())
            {
                var disposition = ContentDispositionHeaderValue.Parse(section.ContentDisposition);
                var bytes = new MemoryStream();
                await section.Body.CopyToAsync(bytes);
                if (disposition.FileName.HasValue)
                {
                    call.FileName = HeaderUtilities.RemoveQuotes(disposition.FileName).Value;
                    call.FileSize = bytes.Length;
                }
                else
                {
                    call.Form[HeaderUtilities.RemoveQuotes(disposition.Name).Value] = Encoding.UTF8.GetString(bytes.ToArray());
                }
            }
        }

        static async Task<string> ReadText(HttpRequest request)
        {
            var charset = request.GetTypedHeaders().ContentType?.Charset.Value;
            var encoding = string.IsNullOrEmpty(charset) ? Encoding.UTF8 : Encoding.GetEncoding(charset);
            using (var reader = new StreamReader(request.Body, encoding, true))
            {
                return await reader.ReadToEndAsync();
            }
        }

        public static IResult Json(object value, int status = 200)
        {
            return Results.Content(JsonConvert.SerializeObject(value), "application/json; charset=utf-8", null, status);
        }

        public static IResult Err(int status, string message)
        {
            return Json(new { error = message, Message = message, code = status }, status);
        }

        public static IResult Ok()
        {
            return Results.Ok();
        }
    }

    /// <summary>
    /// One request as the handlers see it.
    /// </summary>
    public class Call
    {
        public HttpContext Context;
        public Account Me;
        public string Token;
        public string Text;
        public readonly Dictionary<string, string> Form = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public string FileName;
        public long FileSize;

        /// <summary>
        /// This server's own base URL. The app sends a Host header without the port, so the port
        /// is the one the request came in on.
        /// </summary>
        public string BaseUrl => $"{Context.Request.Scheme}://{Context.Request.Host.Host}:{Context.Request.Host.Port ?? Context.Connection.LocalPort}/";

        public int Id => int.Parse((string)Context.Request.RouteValues["id"]);

        public string Query(string name) => Context.Request.Query[name].FirstOrDefault();

        public T Body<T>() => string.IsNullOrWhiteSpace(Text) ? default(T) : JsonConvert.DeserializeObject<T>(Text);

        public Req Req => Body<Req>() ?? new Req();
    }

    /// <summary>
    /// The fields of the JSON request bodies the app sends.
    /// </summary>
    public class Req
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Token { get; set; }
        public string Sn { get; set; }
        public string Name { get; set; }
        public string Code { get; set; }
        public string OldPassword { get; set; }
        public string NewPassword { get; set; }
        public string AlreRiaDeviceSerialNumber { get; set; }
        public string WiFiName { get; set; }
        public string WiFiPassword { get; set; }
        public int? AlreRiaDeviceId { get; set; }
        public string Bssid { get; set; }
        public string SerialNumber { get; set; }
        public string WifiName { get; set; }
        public string WifiPassword { get; set; }
        public string Location { get; set; }
        public string SubscriptionId { get; set; }
        public string Source { get; set; }
        public bool IsSuccessful { get; set; }
    }
}
