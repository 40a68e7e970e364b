/*
 * Exercises the app's REST client directly after boot, taking IApiManager and IFilesApiService
 * from the MvvmCross container. Start issues a backend token for the first account and writes it
 * where the client reads its token, so calls are authorized without the sign-in screens. Listen
 * sets up a raw TCP responder on a free loopback port for replies the backend cannot give, and
 * tests point the host environment variables at it partway through. Results are read from the
 * returned responses, from the Store and from the stored token.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using Xunit;

namespace AlreRia.Tests
{
    /// <summary>
    /// The REST client's rules, with the booted app's own ApiManager and FilesApiService, against
    /// the stand-in backend. The app is on its first screen, in the foreground.
    /// </summary>
    public class ApiManagerTests
    {
        /// <summary>
        /// The token is returned through the out parameter so a test can later compare it with the
        /// stored value.
        /// </summary>
        private static (AppSession, IApiManager) Start(out string token)
        {
            var app = new AppSession();
            token = app.Store.Issue(app.Store.FindAccount("ann@test.example"));
            // Writing the value through the storage service is what makes it the client's token.
            Mvx.Resolve<IKeyValueStorageService>().GetValue("token").Value = token;
            return (app, Mvx.Resolve<IApiManager>());
        }

        private static string StoredToken => Mvx.Resolve<IKeyValueStorageService>().GetValue("token").Value;

        /// <summary>A host on a loopback port that answers the given number of requests with the given reply.</summary>
        private static string Listen(string status, string contentType, string body, int requests = 1)
        {
            // Port 0 lets the system pick a free port, which is read back from LocalEndpoint to
            // build the returned URL.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Task.Run(() =>
            {
                // Each accepted connection serves one request, since the reply closes it; with
                // requests = 2 the listener waits for a second connection.
                for (var i = 0; i < requests; i++)
                {
                    using (var client = listener.AcceptTcpClient())
                    using (var stream = client.GetStream())
                    {
                        var reader = new StreamReader(stream, Encoding.ASCII);
                        // Reads and discards request lines up to the blank line that ends the
                        // headers; any request body is ignored.
                        while (!string.IsNullOrEmpty(reader.ReadLine()))
                        {
                        }
                        // Content-Length uses the UTF-8 byte count rather than the character
                        // count, and Connection: close tells the client not to reuse the socket.
                        var reply = Encoding.UTF8.GetBytes($"HTTP/1.1 {status}\r\nContent-Type: {contentType}\r\nContent-Length: {Encoding.UTF8.GetByteCount(body)}\r\nConnection: close\r\n\r\n{body}");
                        stream.Write(reply, 0, reply.Length);
                    }
                }
                // Stops once the last request is served, so any further request finds nothing
                // listening.
                listener.Stop();
            });
            return $"http://127.0.0.1:{((IPEndPoint)listener.LocalEndpoint).Port}/";
        }

        [Fact]
        public async Task AnInfoReplyWithoutHostFallsBackToTheDefaultHost()
        {
            var (app, api) = Start(out _);
            using (app)
            {
                // The info reply names no Host, so the call itself goes to the same default host.
                Environment.SetEnvironmentVariable("ALRERIA_API_HOST", Listen("200 OK", "application/json", "{}", 2));
                // The listener answers {} both times, so success means both requests reached it.
                Assert.True((await api.KeepAlive()).IsSuccessful);
            }
        }

        [Fact]
        public async Task ScanIPSendsTheEmail()
        {
            var (app, api) = Start(out _);
            using (app)
            {
                Assert.True((await api.ScanIP("ann@test.example")).IsSuccessful);
                // The backend journals the scan request with the email it received.
                Assert.Contains("scan of public IPs asked for ann@test.example", app.Store.Journal);
            }
        }

        [Fact]
        public async Task RelativeCallsGoToTheHostInfoNamesWithTheStoredToken()
        {
            var (app, api) = Start(out _);
            using (app)
            {
                // The first account has two alerts.
                Assert.Equal(2, (await api.GetAlertsByCustomer(0)).Data.Length);
                // The default host now leads nowhere; relative calls keep to the host info named.
                Environment.SetEnvironmentVariable("ALRERIA_API_HOST", "http://127.0.0.1:9/");
                // Switching to another account's token changes the result to none, which shows
                // that each call reads the stored token afresh.
                Mvx.Resolve<IKeyValueStorageService>().GetValue("token").Value = app.Store.Issue(app.Store.FindAccount("ben@test.example"));
                Assert.Empty((await api.GetAlertsByCustomer(0)).Data);
            }
        }

        [Fact]
        public async Task AnEmptyOrNullReplyFailsOnlyWhenContentIsNeeded()
        {
            var (app, api) = Start(out _);
            using (app)
            {
                // AlertIgnore needs no reply content, so it succeeds, and the alert's status
                // becomes 2.
                Assert.True((await api.AlertIgnore(31)).IsSuccessful);
                Assert.Equal(2, app.Store.Alerts.Single(a => a.AlertId == 31).Status);
                Assert.True((await api.GetBlackPorts()).IsSuccessful);
                // With BlackPorts null the reply has no content, and GetBlackPorts, which needs
                // content, fails.
                app.Store.BlackPorts = null;
                Assert.False((await api.GetBlackPorts()).IsSuccessful);
            }
        }

        [Fact]
        public async Task ErrorRepliesGiveTheMessagesTheScreensShow()
        {
            var (app, api) = Start(out _);
            using (app)
            {
                var signUp = await api.SignUp(new UserRequest { Email = "ann@test.example", Password = "x", AlreRiaDeviceSerialNumber = "T-13" });
                // The backend's message for an email that already exists reaches Message
                // unchanged.
                Assert.Equal("User already exists", signUp.Message);

                // Giving T-13 an owner lets the state query reach the activation check: the first
                // query returns the wait message and the second succeeds.
                app.Store.BySerial("T-13").Owner = "ann@test.example";
                var state = await api.GetDeviceState(new ConnectData { AlreRiaDeviceId = 13 });
                Assert.Equal((false, "Activation taking it's time. Please stand by"), (state.IsSuccessful, state.Message));
                Assert.True((await api.GetDeviceState(new ConnectData { AlreRiaDeviceId = 13 })).IsSuccessful);

                // An HTML 502 page puts the JSON parser's own error into Message.
                Environment.SetEnvironmentVariable("ALRERIA_FUNCTIONS_HOST", Listen("502 Bad Gateway", "text/html", "<html>Bad gateway</html>"));
                var band = await api.GetIotBand("b8:27:eb:00:00:11");
                Assert.False(band.IsSuccessful);
                Assert.StartsWith("Unexpected character encountered while parsing value: <", band.Message);
            }
        }

        [Fact]
        public async Task A401ClearsTheStoredTokenOnlyWhenTheInfoProbeIsRefusedToo()
        {
            var (app, api) = Start(out var token);
            using (app)
            {
                // A 401 from the functions host alone leaves the token in place, because the info
                // probe still accepts it.
                Environment.SetEnvironmentVariable("ALRERIA_FUNCTIONS_HOST", Listen("401 Unauthorized", "application/json", "{\"Message\":\"Denied\"}"));
                Assert.False((await api.GetIotBand("b8:27:eb:00:00:11")).IsSuccessful);
                Assert.Equal(token, StoredToken);

                // Clearing the backend's tokens makes the info probe refuse as well, and only then
                // is the stored token emptied.
                app.Store.Tokens.Clear();
                Assert.False((await api.GetAlertsByCustomer(0)).IsSuccessful);
                Assert.Equal("", StoredToken);
            }
        }

        [Fact]
        public async Task ARenamePatchAndAPhotoUploadReachTheBackend()
        {
            var (app, api) = Start(out _);
            using (app)
            {
                // The rename reaches the Store under device id 22.
                Assert.True((await api.RenameIotDevice("22", "Printer")).IsSuccessful);
                Assert.Equal("Printer", app.Store.Devices.Single(d => d.DeviceId == 22).Name);

                var vendor = new UnknownVendor { DeviceId = "22", Model = "P-100" };
                // The multipart upload carries the file name, the bytes and the vendor fields, and
                // the journal line records them with a byte count of 3.
                Assert.True(await Mvx.Resolve<IFilesApiService>().PostMultiPartInfoAsync("printer.jpg", new byte[] { 1, 2, 3 }, vendor));
                Assert.Contains("photo of device 22 from ann@test.example: printer.jpg (3 bytes), Model=P-100, Link=", app.Store.Journal);
            }
        }
    }
}
