/*
 * Drives a device list screen. Start loads data once: GetDevices fetches the non-archived devices,
 * orders them by IP, and keeps those whose AlreRiaDeviceId matches the id from InitFromBundle as
 * the active collection; then it loads the archived list and traffic ratings. Delete, restore and
 * rename each show a confirmation dialog, and on API success they clear OnStartCalled and call
 * GetDevices again. The view supplies behaviour through public Action and delegate fields that
 * this class only invokes. Tapping a device builds a vendor record and offers an upload through
 * SendVendor, which sends a chosen file, stored bytes or the camera stream.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;

namespace AlreRia.Core.ViewModels
{
    public class IotDevicesViewModel : BaseViewModel
    {
        private readonly IApiManager _apiManager;
        private readonly ILocalizationService _localizationService;
        private readonly ILogglyService _logglyService;
        private IFilesApiService _filesApiService;
        private IFileStoreService _fileStoreService;

        public ICommand CloseCommand
        {
            // Like the other screen's close command, this builds a new command on every read.
            get { return new MvxCommand(BackToMenu); }
        }

        private DeviceDto[] _devicesCollection;
        public DeviceDto[] OtherDevicesCollection
        {
            get => _devicesCollection;
            set => SetProperty(ref _devicesCollection, value);
        }

        private DeviceDto[] _devicesCollectionActive;
        public DeviceDto[] OtherDevicesCollectionActive
        {
            get => _devicesCollectionActive;
            set => SetProperty(ref _devicesCollectionActive, value);
        }

        private DeviceDto[] _devicesCollectionArchive;
        public DeviceDto[] OtherDevicesCollectionArchive
        {
            get => _devicesCollectionArchive;
            set => SetProperty(ref _devicesCollectionArchive, value);
        }

        //ItemSelectedCommand
        private MvxCommand<DeviceDto> _itemSelectedCommand;

        /// <summary>
        /// Unlike CloseCommand, this command is created on first read and then reused.
        /// </summary>
        public IMvxCommand ItemSelectedCommand =>
            _itemSelectedCommand ?? (_itemSelectedCommand = new MvxCommand<DeviceDto>(OnItemSelected));

        /// <summary>
        /// Start points DeleteIotDeviceItem and RestoreIotDeviceItem at DeleteDevice and
        /// RestoreDevice, so the view can call them through these signatures.
        /// </summary>
        public delegate void DeleteIotDevice(int id);

        public delegate void OpenCamera();

        public delegate void RestoreIotDevice(int id);

        /// <summary>
        /// Set by the view and passed unchanged to ShowVendorMessage in OnItemSelected.
        /// </summary>
        public OpenCamera OpenCameraDelegate;
        public DeleteIotDevice DeleteIotDeviceItem;
        public RestoreIotDevice RestoreIotDeviceItem;

        public bool Refresh;
        /// <summary>
        /// Start sets this before the first load, and a successful delete, restore or rename clears
        /// it. While it is true, Start skips GetDevices.
        /// </summary>
        public bool OnStartCalled;
        /// <summary>
        /// Set in Start and cleared only at the end of a GetDevices run that gets through both list
        /// requests.
        /// </summary>
        public bool IsLoading;
        public Action OnDevices;
        public Action OnDelete;
        public Action<bool> ShowSpinner;
        public Action<DeviceDto> ShowPopupMenu;

        /// <summary>
        /// While true, GetDevices does not show the spinner. Delete and Restore set it, and the end
        /// of GetDevices and a successful rename clear it.
        /// </summary>
        private bool _isDelete;

        /// <summary>
        /// Upload sources for SendVendor: a file path from SetFile(string) or bytes from
        /// SetFile(byte[]). Neither is cleared after an upload.
        /// </summary>
        private string _filePath;
        /// <summary>
        /// Built in OnItemSelected and sent with the file by SendVendor.
        /// </summary>
        private UnknownVendor _vendor;
        public Action HideSpinner;
        public Action<UnknownVendor> ShowDialog;
        private MessageButtonData _btnCancel;
        private MessageButtonData _btnOk;
        public Action OnResponceSuccess;
        public IAccountInfoData AccountInfoData;

        /// <summary>
        /// Filter for the active list. It stays null when the bundle has no id or the id isn't an
        /// integer.
        /// </summary>
        private int? _alreRiaDeviceId;
        /// <summary>
        /// Id of the delete or restore waiting on its dialog; 0 means none. Cancel, a successful
        /// action and Start reset it.
        /// </summary>
        private int _id;
        private byte[] _data;

        public IotDevicesViewModel(
            ILoadingService loadingService,
            IMessageService messageService,
            IApiManager apiManager,
            ILocalizationService localizationService,
            ILogglyService logglyService,
            ILogService logService,
            IFilesApiService filesApiService,
            IFileStoreService fileStoreService,
            IAccountInfoData accountInfoData,
            IMixpanelService mixpanelService)
            : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _localizationService = localizationService;
            _logglyService = logglyService;
            _filesApiService = filesApiService;
            _fileStoreService = fileStoreService;
            AccountInfoData = accountInfoData;
        }

        public override void Start()
        {
            try
            {
                base.Start();
                StartTimeTracker();
                // The pending id and the delegates are reset on every Start, even when the device
                // load below is skipped.
                _id = 0;
                IsLoading = true;
                DeleteIotDeviceItem = DeleteDevice;
                RestoreIotDeviceItem = RestoreDevice;
                _logService.OpenScreen("Iot device");

                var dic = new Dictionary<string, string>() { { "IotDevicesViewModel", "Start" } };
                _mixpanelService.Track("IotDevicesView", dic);

                // After the first Start, lists are reloaded only once a successful change has
                // cleared OnStartCalled.
                if (OnStartCalled)
                {
                    return;
                }

                OnStartCalled = true;
                GetDevices();
            }
            catch (Exception e)
            {
                ExceptionHandling("Failed to start OtherDevicesViewModel", e);
            }
        }

        public string DeviceModel { get; set; }


        public void OnItemSelected(DeviceDto selectedItem)
        {
            // Vendor is read without a null check here. GetDevices gives every active and archived
            // device a default Vendor, so taps from those lists always have one.
            _vendor = new UnknownVendor
            {
                DeviceId = selectedItem.DeviceId.ToString(),
                Model = selectedItem.Vendor.Name
            };

            var dic = new Dictionary<string, string>()
            {
                { "OnItemSelected deviceId", _vendor.DeviceId},
                { "OnItemSelected model", _vendor.Model}
            };
            _mixpanelService.Track("IotDevicesView", dic);

            _btnCancel = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CANCEL),() =>
            {
                
            });
            // OK uploads whatever file path or bytes were set before the tap; Cancel does nothing.
            _btnOk = new MessageButtonData(_localizationService.GetValue("Upload"),() =>
            {
                SendVendor();
            });
            _messageService.ShowVendorMessage(
                selectedItem.DeviceName, 
                " selectedItem.DeviceType.Name", OpenCameraDelegate, _btnOk, _btnCancel, _vendor);
        }

        public async void DeleteDevice(int id)
        {
            string title = "";

            // A repeat request for the same id is ignored while its dialog is pending. For
            // example, DeleteDevice(7) sets _id to 7, and any later DeleteDevice(7) or
            // RestoreDevice(7) returns until Cancel or a successful Delete sets it back to 0. An
            // id of 0 matches the cleared state and returns at once.
            if (_id == id)
            {
                return;
            }

            _id = id;

            var locText = _localizationService.GetValue("Please_confirm_you_want_to_sign_IoT_Ignore");

            var btnOk
                = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CONFIRM),
                    () => { Delete(id); });
            var btnCancel = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CANCEL),
                () =>
                {
                    _id = 0;
                }
            );


            await _messageService.ShowMessageAsync(title, locText, true, true, btnOk, btnCancel);
        }

        /// <summary>
        /// Confirm opens ServiceProvidersViewModel and Cancel does nothing; no state in this class
        /// changes.
        /// </summary>
        public async void ShowPopup()
        {
            string title = "";

            var locText = _localizationService.GetValue("You_should_by_subscription");

            var btnOk
                = new MessageButtonData(_localizationService.GetValue("Buy_subscription"),
                    () =>
                    {
                        ShowViewModel<ServiceProvidersViewModel>();
                    });
            var btnCancel = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CANCEL),
                () =>
                {
                }
            );


            await _messageService.ShowMessageAsync(title, locText, true, true, btnOk, btnCancel);
        }

        public async void RestoreDevice(int id)
        {
            string title = "";

            // Shares _id with DeleteDevice, so a pending delete and a restore for the same id
            // block each other.
            if (_id == id)
            {
                return;
            }

            _id = id;

            var locText = _localizationService.GetValue("Please_confirm_you_want_to_sign_IoT_Active");

            var btnOk
                = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CONFIRM),
                    () => { Restore(id); });
            var btnCancel = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CANCEL),
                () =>
                {
                    _id = 0;
                }
            );


            await _messageService.ShowMessageAsync(title, locText, true, true, btnOk, btnCancel);
        }

        private async void Delete(int id)
        {
            ApiResponse<object> apiResponse = await _apiManager.DeleteIotDevice(id.ToString());

            // Both flags are reset and _isDelete is set, so the reload runs without showing the
            // spinner.
            if (apiResponse.IsSuccessful)
            {
                OnStartCalled = false;
                _id = 0;
                _isDelete = true;
                GetDevices();
            }
        }

        private async void Restore(int id)
        {
            ApiResponse<object> apiResponse = await _apiManager.RestoreIotDevice(id.ToString());

            if (apiResponse.IsSuccessful)
            {
                OnStartCalled = false;
                _id = 0;
                // Restore sets the same _isDelete flag, so its reload also skips the spinner.
                _isDelete = true;
                GetDevices();
            }
        }


        /// <summary>
        /// This uploads the selected file path if one is set, otherwise the captured image bytes.
        /// If there is neither a file, stored data nor a camera stream, it returns early and
        /// HideSpinner is not called.
        /// </summary>
        public async void SendVendor()
        {
            var uploaded = false;
            // The camera stream is used only when neither a path nor bytes were set. It is copied
            // into _data, so it stays there after the stream is cleared below.
            if (_data == null && _filePath == null)
            {
                if (Constants.CameraStream != null)
                {
                    _data = Constants.CameraStream;
                }
                else
                {
                    return;
                }
            }

            try
            {
                string fileName;
                byte[] fileData;
                // A file path wins when both a path and bytes are set.
                if (_filePath != null)
                {
                    fileData = _fileStoreService.GetFileStream(_filePath);
                    fileName = GetFileName(_filePath);
                }
                else if (_data != null)
                {
                    fileData = _data;
                    // Captured bytes have no name of their own, so they get a random file name
                    // with a png extension.
                    fileName = "img" + Path.GetRandomFileName() + ".png";
                }
                else
                {
                    fileData = new byte[0];
                    fileName = "";
                }

                uploaded = await _filesApiService.PostMultiPartInfoAsync(fileName, fileData, _vendor);

                var dic = new Dictionary<string, string>() { { "SendVendor", uploaded.ToString() } };
                _mixpanelService.Track("IotDevicesView", dic);
            }
            catch (Exception e)
            {
                ExceptionHandling("Failed to upload unknown vendor information", e);
            }
            finally
            {
                // The camera stream is cleared after every upload attempt, whether it succeeded or
                // threw.
                Constants.CameraStream = null;
            }

            // If the upload threw, uploaded stays false, so the loyalty dialog is skipped and only
            // the spinner is hidden.
            if (uploaded)
            {
                await _messageService.ShowMessageAsync("",
                    _localizationService.GetValue("Congratulations_You_earned_loyalty_point"), true, true,
                    new MessageButtonData(_localizationService.GetValue(LocalizeConstants.OK),
                        () => { }),
                    new MessageButtonData(_localizationService.GetValue("Check_my_points"),
                        () => { ShowViewModel<LoyaltiViewModel>(); }));
            }

            HideSpinner?.Invoke();
        }

        public void GoLoyaltiPoints()
        {
            ShowViewModel<LoyaltiViewModel>();
        }

        private string GetFileName(string filepath)
        {
            string name = "";
            // Keeps the text after the last '/', so "/a/b/photo.jpg" becomes "photo.jpg". With no
            // '/', LastIndexOf gives -1 and Remove(0, 0) returns the whole string.
            name = filepath.Remove(0, filepath.LastIndexOf('/') + 1);
            return name;
        }

        private async Task GetBands(string mac)
        {
            ApiResponse<Bands> response = await _apiManager.GetIotBand(mac);

            if (response.IsSuccessful && response.Data != null)
            {
                var bands = response.Data;

                var maxPacketsSize = 0.0f;
                // Each active device is paired with the first traffic entry whose destination MAC
                // starts with the device's MAC, using an ordinal comparison. The entry's
                // PacketsSizeSum becomes the device's Rating, and the largest sum is tracked.
                for (var i = 0; i < _devicesCollectionActive.Length; i++)
                {
                    var deviceMac = _devicesCollectionActive[i].MacAddress;
                    var band = Array.Find(bands.TrafficStatistics,
                        element => element.DestMacAddress.StartsWith(deviceMac, StringComparison.Ordinal));

                    if (band != null)
                    {
                        if (band.PacketsSizeSum > maxPacketsSize)
                        {
                            maxPacketsSize = band.PacketsSizeSum;
                        }

                        _devicesCollectionActive[i].Rating = band.PacketsSizeSum;
                    }
                }


                // Ratings are scaled to 0–10 against the busiest device; for example, sums of 200
                // and 50 with a max of 200 become 10 and 2.5. The check skips division when no
                // traffic matched, and a device without a match has its existing Rating scaled as
                // well.
                if (maxPacketsSize > 0)
                {
                    for (var i = 0; i < _devicesCollectionActive.Length; i++)
                    {
                        _devicesCollectionActive[i].Rating =
                            _devicesCollectionActive[i].Rating / maxPacketsSize * 10;
                    }
                }
            }
        }

        public async void GetDevices()
        {
            try
            {
                if (!IsConnected(true))
                {
                    return;
                }

                // After delete or restore the spinner is not shown, but it is still hidden on the
                // failure path and after the archive request.
                if (!_isDelete)
                {
                    ShowSpinner?.Invoke(true);
                }

                ApiResponse<DeviceDto[]> devicesDto = await _apiManager.GetOtherDevicesDevices(false);
                // On failure the response is logged, its message is shown, the spinner is hidden,
                // and the lists keep their previous contents.
                if (!devicesDto.IsSuccessful || devicesDto.Data == null)
                {
                    FailResponseToLog(devicesDto);
                    await _messageService.ShowMessageAsync(_localizationService.GetValue(LocalizeConstants.OOPPS),
                        devicesDto.Message,
                        false, false);
                    ShowSpinner?.Invoke(false);
                    return;
                }

                var devices = devicesDto.Data;
                var activeDevices = new List<DeviceDto>();
                // After sorting by IP, the loop splits the devices into ON and other states, each
                // in IP order, and then joins them with ON first.
                Array.Sort(devices, IotDeviceIpsCompare);

                var onDevices = new List<DeviceDto>();
                var offDevices = new List<DeviceDto>();

                for (var i = 0; i < devices.Length; i++)
                {
                    if (devices[i].IsGateway)
                    {
                        // Gateway devices always get Interface 0.
                        devices[i].Interface = 0;
                    }

                    if (devices[i].State == DeviceState.ON)
                    {
                        onDevices.Add(devices[i]);
                    }
                    else
                    {
                        offDevices.Add(devices[i]);
                    }
                }

                // After AddRange, onDevices holds every device, so the array is replaced whenever
                // the response was not empty.
                onDevices?.AddRange(offDevices);
                if (onDevices.Count > 0)
                {
                    devices = onDevices.ToArray();
                }

                foreach (var device in devices)
                {
                    var alreRiaDeviceId = device.AlreRiaDeviceId;
                    // Only devices belonging to the gateway id passed in through the bundle are
                    // shown as active. If no id was passed, _alreRiaDeviceId is null and only
                    // devices whose id is also null match.
                    if (alreRiaDeviceId == _alreRiaDeviceId)
                    {
                        device.ClickDevice += OnItemSelected;
                        device.RenameDevice += OnRenameDevice;
                        // Missing Vendor and DeviceType get placeholders (DeviceTypeId 0), so
                        // OnItemSelected and IsManageableDevice can read them.
                        device.Vendor = device.Vendor ?? new Vendor();
                        device.Vendor.DeviceType = device.Vendor.DeviceType ??
                                                      new DeviceType()
                                                      {
                                                          DeviceTypeId = 0
                                                      };

                        activeDevices.Add(device);
                    }
                }

                OtherDevicesCollectionActive = activeDevices.ToArray();

                // Non-archived devices that are OFF show as IDLE in the active list.
                for (var i = 0; i < OtherDevicesCollectionActive.Length; i++)
                {
                    if (!OtherDevicesCollectionActive[i].IsArchived &&
                        OtherDevicesCollectionActive[i].State ==
                        DeviceState.OFF)
                    {
                        OtherDevicesCollectionActive[i].State =
                            DeviceState.IDLE;
                    }
                }

                ApiResponse<DeviceDto[]> devicesDtoArchive = await _apiManager.GetOtherDevicesDevices(true);
                // The spinner is hidden once the archive request returns, whether or not it
                // succeeded. A failed archive request keeps the previous archive list.
                ShowSpinner?.Invoke(false);

                if (devicesDtoArchive.IsSuccessful && devicesDtoArchive.Data != null)
                {
                    OtherDevicesCollectionArchive = new List<DeviceDto>().ToArray();

                    if (devicesDtoArchive.IsSuccessful)
                    {
                        OtherDevicesCollectionArchive = devicesDtoArchive.Data;
                    }

                    for (var i = 0; i < OtherDevicesCollectionArchive.Length; i++)
                    {
                        // Every archived device is shown with State NOTHING.
                        OtherDevicesCollectionArchive[i].State =
                            DeviceState.NOTHING;

                        OtherDevicesCollectionArchive[i].ClickDevice += OnItemSelected;
                        OtherDevicesCollectionArchive[i].RenameDevice += OnRenameDevice;
                        // A tap opens the vendor dialog here too, so the vendor gets the same default.
                        OtherDevicesCollectionArchive[i].Vendor = OtherDevicesCollectionArchive[i].Vendor ?? new Vendor();
                    }
                }

                // Traffic is loaded for the gateway MAC taken from the first device in the sorted
                // list, which is ON devices first. The result is applied only to the active
                // collection. Without an Akita on the first device there is no MAC to ask for.
                if (devices.Length != 0 && devices[0].AlreRiaDevice != null)
                {
                    await GetBands(devices[0].AlreRiaDevice.MacAddress);
                }

                // OnDevices runs, and the two flags are cleared, only when the run reaches this
                // point without returning early or throwing.
                OnDevices?.Invoke();
                IsLoading = false;
                _isDelete = false;
            }
            catch (Exception e)
            {
                ExceptionHandling("Failed to GetDevices method in OtherDevicesViewModel", e);
            }
            finally
            {
                // Stops the timer started in Start after every GetDevices run, including reloads
                // and early returns inside the try block.
                StopTimeTracker("IotDevicesViewT");
            }
        }

        public void RenameDevice(DeviceDto dto)
        {
            // WifiMonitorData holds the input text. The confirm callback reads data.WifiName when
            // it runs, so it sends the value the dialog leaves there, starting from the current
            // name.
            var data = new WifiMonitorData();
            data.WifiName = dto.Name;

            string title = "";

            var locText = _localizationService.GetValue("Please_enter_IoT_device_new_name");

            var btnOk
                = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CONFIRM),
                    () => { RenameDevice((int)dto.DeviceId, data.WifiName); });
            var btnCancel = new MessageButtonData(_localizationService.GetValue(LocalizeConstants.CANCEL),
                () =>
                {
                    _id = 0;
                }
            );


            _messageService.ShowInputMessageName(title, locText, btnOk, btnCancel, data);
        }

        private void OnRenameDevice(DeviceDto dto)
        {
            // Raised by the RenameDevice event on each listed device; the view decides what the
            // menu offers.
            ShowPopupMenu?.Invoke(dto);
        }

        private async void RenameDevice(int id, string name)
        {
            // An empty or null name is ignored, with no API call and no tracking.
            if (string.IsNullOrEmpty(name))
            {
                return;
            }

            ApiResponse<object> apiResponse = await _apiManager.RenameIotDevice(id.ToString(), name);

            var dic = new Dictionary<string, string>()
            {
                { "RenameDevice", apiResponse.IsSuccessful.ToString()},
                { "IotDevice id", id.ToString()},
                { "IotDevice name", name}
            };
            _mixpanelService.Track("IotDevicesView", dic);

            if (apiResponse.IsSuccessful)
            {
                // A rename reloads with the spinner shown, because _isDelete is cleared here.
                OnStartCalled = false;
                _id = 0;
                _isDelete = false;
                GetDevices();
            }
        }

        public void SetFile(string file)
        {
            _filePath = file;
            // Along with storing the path, the file is passed to the shared Constants.SetFile
            // callback if one is set.
            Constants.SetFile?.Invoke(file);
        }

        public void SetFile(byte[] data)
        {
            _data = data;
        }

        public void StartPhotoFromCamera()
        {
            ShowViewModel<CameraViewModel>();
        }

        private void FailResponseToLog(ApiResponse<DeviceDto[]> response)
        {
            var failResponseDictionary = new Dictionary<string, string>
            {
                {ResponseTags.RESPONSE, response.ToString()},
                {ResponseTags.APP_VERSION, Constants.CurrentAppVersion}
            };
            // Sends the response text and app version to the shared failure logger under "Get Iot
            // Devices".
            FailResponseToLog(failResponseDictionary, "Get Iot Devices");
        }

        private int IotDeviceIpsCompare(DeviceDto x, DeviceDto y)
        {
            // Devices with no IP count as equal to each other and sort after those with an IP.
            // Equal IPs put the ON device first.
            if (string.IsNullOrEmpty(x.Ip) && string.IsNullOrEmpty(y.Ip))
            {
                return 0;
            }

            if (x.Ip == y.Ip)
            {
                if ((x.State == DeviceState.ON) == (y.State == DeviceState.ON))
                {
                    return 0;
                }

                if (x.State != DeviceState.ON)
                {
                    return 1;
                }

                return -1;
            }

            if (string.IsNullOrEmpty(x.Ip))
            {
                return 1;
            }

            if (string.IsNullOrEmpty(y.Ip))
            {
                return -1;
            }

            // Each IP gets a trailing '.' so its last segment is closed like the others.
            // Characters are gathered until both strings reach a '.' at the same index, and then
            // the two segments are compared as integers.
            string v1 = x.Ip + ".";
            string v2 = y.Ip + ".";

            string s1 = "";
            string s2 = "";
            int dif;
            for (int i = 0; i < v1.Length; i++)
            {
                if (v1[i] == '.' && v2[i] == '.')
                {
                    dif = (Int32.Parse(s1) - Int32.Parse(s2));
                    if (dif != 0)
                    {
                        return dif;
                    }

                    s1 = "";
                    s2 = "";
                    continue;
                }

                if (v1[i] == '.')
                {
                    return -1;
                }

                if (v2[i] == '.')
                {
                    return 1;
                }


                s1 += v1[i];
                s2 += v2[i];
            }

            return 0;
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            // The id is read before the base handling runs, so it is already set when Start calls
            // GetDevices.
            if (parameters.Data.ContainsKey("AlreRiaDeviceId"))
            {
                var idString = parameters.Data["AlreRiaDeviceId"];
                var id = 0;
                if (Int32.TryParse(idString, out id))
                {
                    _alreRiaDeviceId = id;
                }
            }

            base.InitFromBundle(parameters);
        }

        internal static bool IsManageableDevice(DeviceDto dto)
        {
            // False when Vendor or DeviceType is null; otherwise it returns the type's
            // IsManageable flag.
            return dto.Vendor?.DeviceType != null && dto.Vendor.DeviceType.IsManageable;
        }
    }
}
