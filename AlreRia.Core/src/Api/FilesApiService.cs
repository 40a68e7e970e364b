/*
 * Uploads files to a remote API as multipart form posts: either a photo of an unknown device with
 * its device id, model and link, or a scan log. Each public method delegates to a private upload
 * routine that builds the form and resolves the base address. It then creates an HttpClient
 * through the proxy configurator, adds a bearer token from key-value storage and posts. The reply
 * is reduced to a success flag. On failure the body is parsed as a BaseResponse to fill error
 * fields, but the public methods return only the flag.
 */
using System;
using System.IO;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Threading.Tasks;
using MvvmCross.Platform;
using Newtonsoft.Json;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Services;

namespace AlreRia.Core.Api
{
    public class FilesApiService : IFilesApiService
    {
        private readonly IProxyConfiguratorService _proxyConfiguratorService;
        private readonly IKeyValueStorageService _keyValueStorageService;
        private readonly IAppRunningStateService _appRunningStateService;
        private readonly IFileStoreService _fileStoreService;
        private const string FormdataTemplate = "Content-Disposition: form-data; name=\"{0}\"\r\n\r\n{1}";
        private const string HeaderTemplate = "Content-Disposition: form-data; name=\"{0}\"; filename=\"{1}\"\r\nContent-Type: {2}\r\n\r\n";

        const string Host = "http://service-api.example/";
        const string TestHost = "http://service-api-test.example/";
        /// <summary>
        /// Re-read from the environment on each access, falling back to a built-in default. Paths
        /// are appended by plain concatenation, so the value must end with '/'; a base ending in
        /// "/" plus "api/account/scan-logs" yields a well-formed URL.
        /// </summary>
        static string ApiHost => Environment.GetEnvironmentVariable("ALRERIA_API_HOST") ?? "https://mobile-api.example/";

        /// <summary>
        /// Keeps the proxy configurator, which supplies each request's HTTP handler, and the
        /// storage service, which holds the auth token.
        /// </summary>
        public FilesApiService(IProxyConfiguratorService proxyConfiguratorService, IFileStoreService fileStoreService, IKeyValueStorageService keyValueStorageService)
        {
            _proxyConfiguratorService = proxyConfiguratorService;
            _fileStoreService = fileStoreService;
            _keyValueStorageService = keyValueStorageService;
        }

        /// <summary>
        /// Sends the vendor's DeviceId, the file name, Model and Link as form fields plus the raw
        /// bytes as an attachment. DeviceId is also placed in the URL path.
        /// </summary>
        private async Task<ApiResponse<object>> UploadDocument(byte[] file, string filename, UnknownVendor vendor)
		{
            // StringContent rejects null, so a missing link becomes empty; this writes back to the
            // caller's vendor object.
            if(vendor.Link == null)
            {
                vendor.Link = "";
            }

			var apiResponse = new ApiResponse<object>();

			var content = new MultipartFormDataContent();

            content.Add(new StringContent(vendor.DeviceId), "DeviceId");
            content.Add(new StringContent(filename), "File");
            content.Add(new StringContent(vendor.Model), "Model");
            content.Add(new StringContent(vendor.Link), "Link");

            var fileContent = new ByteArrayContent(file);
            string baseurl;
            if (Constants.TestBuild)
            {
                baseurl = ApiHost;
            }
            else
            {
                baseurl = ApiHost;
            }
            // For DeviceId "abc" the path is "api/account/unknown-devices/abc/photos", appended to
            // the base.
            string localUrl = "api/account/unknown-devices/" + vendor.DeviceId + "/photos";
            Uri baseAddress = new Uri(baseurl + localUrl);
            // A new client is built per call with a 30-second timeout. A timeout or connection
            // failure surfaces as an exception from PostAsync rather than as an unsuccessful
            // result.
            var client = new HttpClient(_proxyConfiguratorService.Configure()) { Timeout = TimeSpan.FromSeconds(30) };
			client.DefaultRequestHeaders.Host = baseAddress.Host;

			// Reads the token stored under "token"; when it is null or empty the request is sent
			// without an Authorization header.
			var token = _keyValueStorageService.GetValue("token").Value;

			if (!string.IsNullOrEmpty(token))
				client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            // The file part is added without a form field name and is identified only by this
            // attachment file name.
            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = filename };
            content.Add(fileContent);

            HttpResponseMessage response = await client.PostAsync(baseAddress, content);

            if (response.IsSuccessStatusCode)
            {
                apiResponse.IsSuccessful = true;
            }
            else
            {
                apiResponse.IsSuccessful = false;

                // A non-JSON error body makes JsonConvert throw. An empty body deserializes to
                // null, which leaves both error messages unset.
                var resultContent = await response.Content.ReadAsStringAsync();
                var error = JsonConvert.DeserializeObject<BaseResponse>(resultContent);

                if (error != null)
                {
                    apiResponse.ApiErrorMessage = error.error;
                    apiResponse.ErrorMessage = error.Message;
                }
            }

			return apiResponse;
		}

        /// <summary>
        /// Follows the same flow as UploadDocument but posts to the scan-logs path. The fixed name
        /// "ListDevices" is used both as the "File" field and as the attachment file name.
        /// </summary>
        private async Task<ApiResponse<object>> UploadDevices(byte[] file)
        {
            var apiResponse = new ApiResponse<object>();

            var content = new MultipartFormDataContent();

            content.Add(new StringContent("ListDevices"), "File");

            var fileContent = new ByteArrayContent(file);
            string baseurl;
            if (Constants.TestBuild)
            {
                baseurl = ApiHost;
            }
            else
            {
                baseurl = ApiHost;
            }
            Uri baseAddress = new Uri(baseurl + "api/account/scan-logs");
            var client = new HttpClient(_proxyConfiguratorService.Configure()) { Timeout = TimeSpan.FromSeconds(30) };
            client.DefaultRequestHeaders.Host = baseAddress.Host;

            var token = _keyValueStorageService.GetValue("token").Value;

            if (!string.IsNullOrEmpty(token))
                client.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", token);

            fileContent.Headers.ContentDisposition = new ContentDispositionHeaderValue("attachment") { FileName = "ListDevices" };
            content.Add(fileContent);

            HttpResponseMessage response = await client.PostAsync(baseAddress, content);

            if (response.IsSuccessStatusCode)
            {
                apiResponse.IsSuccessful = true;
            }
            else
            {
                apiResponse.IsSuccessful = false;

                var resultContent = await response.Content.ReadAsStringAsync();
                var error = JsonConvert.DeserializeObject<BaseResponse>(resultContent);

                if (error != null)
                {
                    apiResponse.ApiErrorMessage = error.error;
                    apiResponse.ErrorMessage = error.Message;
                }
            }

            return apiResponse;
        }

        public async Task<bool> PostMultiPartInfoAsync(string fileName, byte[] imageAsBytes, UnknownVendor vendor)
        {
            // Any error text gathered in the ApiResponse is dropped; callers only learn success or
            // failure.
            var response = await UploadDocument(imageAsBytes, fileName, vendor);

            return response.IsSuccessful;
        }

        /// <summary>
        /// The bytes are sent as the scan log file.
        /// </summary>
        public async Task<bool> PostMultiPartDevicesAsync(byte[] scanLog)
        {
            var response = await UploadDevices(scanLog);

            return response.IsSuccessful;
        }
	}
}
