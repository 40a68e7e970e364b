/*
 * Drives the home screen. Start loads account data, statistics, subscription state and the device
 * list from the API manager, then keeps them current with two timers: one polls statistics every
 * minute and one polls the first device's state. Results reach the view through bindable string
 * properties raised by SetProperty, and through public Action fields that the view assigns.
 * Several loaders are async void and start without await, so they finish in any order while
 * sharing _alreRiaDevices, AccountInfoData and static Constants values. The ICommand properties
 * turn taps into navigation to other view models, most of them only when a connection is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Api.Models.AppRunningState;
using AlreRia.Core.Api.Models.AlreRiaDevices;
using AlreRia.Core.Api.Models.Subscription;
using AlreRia.Core.Data;
using AlreRia.Core.Network;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using Plugin.LatestVersion;

namespace AlreRia.Core.ViewModels
{
  public class HomeViewModel : BaseViewModel, IDisposable
  {
    private readonly IApiManager _apiManager;
    private readonly IKeyValueStorageService _keyValueStorageService;
    private readonly IPushNotificationService _pushNotificationService;
    private readonly ILocalizationService _localizationService;
    private readonly IVersionService _versionService;
    private readonly IAppRunningStateService _appRunningStateService;
    private readonly ILogglyService _logglyService;
    private readonly INetworkMonitorService _networkMonitorService;
    /// <summary>
    /// Holds the device list from the last successful fetch. SetState, IsAkitaOn and the
    /// device-state timer read only its first element.
    /// </summary>
    private AlreRiaDeviceDto[] _alreRiaDevices;
    private string _loyaltyPoints;
    private readonly string _dateTimeForAletBadgeRequst = DateTime.UtcNow.ToString("u");
    /// <summary>
    /// Holds five health flags passed to AlreRiaProblem, where true means no problem. SetState
    /// clears index 1 for risks, 2 for internet quality and 3 for WiFi quality. It clears all five,
    /// including 0 and 4, when the first device reports a WiFi failure.
    /// </summary>
    private bool[] _sectors = new bool[5];
    private string _risksToShow = string.Empty;
    private string _iotDevicesCount = "...";
    private string _alreriaDevicesCount = "...";
    private string _appVersion = string.Empty;
    private bool _seenEULA = true;
    /// <summary>
    /// These callbacks are set by the view and invoked with ?., so an unassigned one is skipped.
    /// </summary>
    public Action ClearCach;
    public Action<bool[], int> AlreRiaProblem;
    public Action HideSpinner;
    public Action OnRates;
    public Action OpenStore;
    public Action OnAccountInfo;
    private string _image;
    private int _rateId;
    private int _problem;
    public Action CloseView;
    public Action OnAlerts;
    /// <summary>
    /// GetAlerts writes these counts from the first device's risk summary just before it invokes
    /// OnAlerts, so the view should read them inside that callback.
    /// </summary>
    public int HighAlert;
    public int CriticalAlert;
    public int MiddleAlert;
    /// <summary>
    /// Holds the one-minute statistics timer from RunGetDeviceGetAlertBadgeNumber. Each Start
    /// replaces it, and Dispose disposes the one stored last.
    /// </summary>
    private Timer _timer;
    private static Action _goSubscription;
    private static Action _goRisks;
    private static Action _logout;
    private static bool isOK = true;
    public bool IsInternet { get; set; }
    public StatisticsDto StatisticData { get; set; }

    public ActiveSubscription ActiveSubscription { get; set; }

    public IAccountInfoData AccountInfoData { get; set; }

    public string RisksToShow
    {
      get
      {
        return this._risksToShow;
      }
      set
      {
        this.SetProperty<string>(ref this._risksToShow, value, "RisksToShow");
      }
    }

    public string IotDevicesCount
    {
      get
      {
        return this._iotDevicesCount;
      }
      set
      {
        this.SetProperty<string>(ref this._iotDevicesCount, value, "IotDevicesCount");
      }
    }

    public string LoyaltyPoints
    {
      get
      {
        return this._loyaltyPoints;
      }
      set
      {
        this.SetProperty<string>(ref this._loyaltyPoints, value, "LoyaltyPoints");
      }
    }

    public string AlreRiaDevicesCount
    {
      get
      {
        return this._alreriaDevicesCount;
      }
      set
      {
        this.SetProperty<string>(ref this._alreriaDevicesCount, value, "AlreRiaDevicesCount");
      }
    }

    public string AppVersion
    {
      get
      {
        return this._appVersion;
      }
      set
      {
        this.SetProperty<string>(ref this._appVersion, value, BaseViewModel.APP_VERSION);
      }
    }

    public string Image
    {
      get
      {
        return this._image;
      }
      set
      {
        this.SetProperty<string>(ref this._image, value, "Image");
      }
    }

    public HomeViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager, IKeyValueStorageService keyValueStorageService, IPushNotificationService pushNotificationService, IAccountInfoData accountInfoData, ILocalizationService localizationService, IVersionService versionService, IAppRunningStateService appRunningStateService, ILogglyService logglyService, INetworkMonitorService networkMonitorService, ILogService logService, IMixpanelService mixpanelService)
      : base(logService, messageService, loadingService, mixpanelService)
    {
      this._apiManager = apiManager;
      this._keyValueStorageService = keyValueStorageService;
      this._pushNotificationService = pushNotificationService;
      this._localizationService = localizationService;
      this._versionService = versionService;
      this._appRunningStateService = appRunningStateService;
      this._logglyService = logglyService;
      this._networkMonitorService = networkMonitorService;
      // The as cast keeps the injected object only when it is the AccountInfoData class; any other
      // IAccountInfoData implementation leaves the property null.
      this.AccountInfoData = accountInfoData as AccountInfoData;
    }

    public override async void Start()
    {
      base.Start();
      // This first account fetch fills AccountInfoData before the image is chosen. A failed
      // response leaves whatever the shared object already held.
      ApiResponse<GetBuildingsResponse> accountInfo = await this._apiManager.GetAccountInfo();
      if (accountInfo.IsSuccessful)
        this.AccountInfoData.FillFromResponse(accountInfo.Data);
      // The account's image wins. The "photo" value in local storage is used only when the account
      // gives a null or empty image.
      if (!string.IsNullOrEmpty(this.AccountInfoData.Image))
        this.Image = this.AccountInfoData.Image;
      else
        this.Image = this._keyValueStorageService.GetValue("photo").Value;
      this.OnAccountInfo?.Invoke();
      this.StartTimeTracker();
      // This is awaited before the static handlers are attached and the timers start, so after a
      // successful fetch the first device-state tick already finds a device list.
      await this.GetAlreRiaDevices();
      Constants.CloseApp?.Invoke();
      // Each run of Start first removes the handler that the last started instance added, so the
      // static action calls only the newest instance and keeps no earlier one alive.
      Constants.GoSubscription -= _goSubscription;
      _goSubscription = () => this.GoSubscription();
      Constants.GoSubscription += _goSubscription;
      // Replaces the last instance's handler in the same way as GoSubscription.
      Constants.GoRisks -= _goRisks;
      _goRisks = () => this.GoRisks();
      Constants.GoRisks += _goRisks;
      Dictionary<string, string> data = new Dictionary<string, string>()
            {
                {
                "HomeViewModel",
                "Start"
                }
            };
      this._mixpanelService.Track("HomeView", data);
      // A global Logout closes this view through the handler added here, alongside the handlers
      // that others attached; the last started instance's handler is replaced.
      Constants.Logout -= _logout;
      _logout = () => this.CloseSelf();
      Constants.Logout += _logout;
      try
      {
        // Without a connection Start returns here, which also skips the alerts jump at the end.
        // After an exception inside this block, that jump still runs.
        if (!this.IsConnected(false))
          return;
        this._loadingService.Show(this._localizationService.GetValue(LOADING));
        this._keyValueStorageService.GetValue(HomeViewModel.IS_FIRST_START);
        // LoadAccountInfo and GetDevices are async void and not awaited. They run alongside the
        // awaited statistics and subscription calls, so the loading indicator is hidden before the
        // device list arrives; GetDevices invokes HideSpinner when it finishes.
        this.LoadAccountInfo();
        await this.GetStatistic(null);
        await this.GetSubscriptionStatus();
        this.GetDevices();
        this._loadingService.Hide();
        // RunGetDeviceGetAlertBadgeNumber blocks its thread while its timer runs, so it is started
        // on its own task to keep that wait off Start.
        new Task(new Action(this.RunGetDeviceGetAlertBadgeNumber)).Start();
        this._logService.SetUserInfo(this.AccountInfoData);
        this.ServiceProviderCallEventToLog();
        // The first tick is immediate (due time 0), then repeats every 1,000,000 ms, about 16.7
        // minutes. The timer is not kept in _timer, so Dispose does not stop it.
        new Timer(new TimerCallback(this.GetDevicesState), 0, 0, 1000000);
        this.GetVersionStore();
        // A non-empty Constants.ID opens the WiFi-change page for that id through OpenPage.
        if (!string.IsNullOrEmpty(Constants.ID))
          this.OpenPage("wifi", Constants.ID);
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to start MainViewModel", ex);
      }
      // A pending risk item with no push link opens the alerts list. The argument to Execute is
      // ignored, because MyAlerts takes none.
      if (string.IsNullOrEmpty(Constants.PushLink) && Constants.RiskItem != -1)
        this.MyAlertsCommand.Execute("");
    }

    private async void GetVersionStore()
    {
      try
      {
        // Compares the installed build with the store listing through the LatestVersion plugin.
        // Any exception, such as a failed store lookup, is swallowed. The prompt is not awaited,
        // and its Update button calls OpenStore.
        bool same = await CrossLatestVersion.Current.IsUsingLatestVersion();
        if (!same)
          this._messageService.ShowMessageAsync("Information", "New version is available in store", true, true, new MessageButtonData("Update", () => this.UpdateApp()), new MessageButtonData(HomeViewModel.CANCEL));
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Prompts only when version is non-empty and differs from the installed version reported for
    /// the package id. The test is exact string equality, so "1.2" and "1.2.0" count as different.
    /// </summary>
    private void CheckVersion(string version)
    {
      if (string.IsNullOrEmpty(version))
        return;
      string actualVersion = this._versionService.GetCurrentAppVersion("com.alreria.mob");
      if (actualVersion == version)
        return;
      this._messageService.ShowMessageAsync("Information", "New version is available in store", true, true, new MessageButtonData("Update", () => this.UpdateApp()), new MessageButtonData(HomeViewModel.CANCEL));
    }

    public void SendSubscription(string id)
    {
    }

    private void UpdateApp()
    {
      this.OpenStore?.Invoke();
    }

    /// <summary>
    /// The "Rate" entry holds either a day-of-year number or a word. If it parses and today is
    /// later in the year, it becomes "not now": a stored "100" on day 120 gives 120 - 100 = 20 &gt;
    /// 0. Across a new year, a stored "360" on day 5 gives -355, and the entry is kept.
    /// </summary>
    private async void GetRates()
    {
      SettingProperty<string> rate = this._keyValueStorageService.GetValue("Rate");
      int value;
      if (int.TryParse(rate.Value, out value) && DateTime.Now.DayOfYear - value > 0)
        rate.Value = "not now";
      ApiResponse<EULA[]> result = await this._apiManager.GetRates();
      if (result.IsSuccessful && result.Data != null)
      {
        // Only the first rate's id is kept. An empty array leaves _rateId unchanged (0 at first),
        // and SendRating then sends that value.
        if (result.Data.Length != 0)
          this._rateId = result.Data[0].Id;
        this.OnRates?.Invoke();
      }
      this.OnRates?.Invoke();
    }

    /// <summary>
    /// Writes "set" into the "Rate" entry, which no longer parses as a number, so GetRates stops
    /// resetting it. A successful agreement refreshes the loyalty points, and any exception is
    /// swallowed.
    /// </summary>
    public async void SendRating()
    {
      try
      {
        this._keyValueStorageService.Set("set", "Rate");
        ApiResponse<object> result = await this._apiManager.SendAgree(this._rateId.ToString());
        if (result.IsSuccessful)
          await this.GetLoyalti();
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Serves both as the device-state TimerCallback, which runs on a thread-pool thread, and as a
    /// direct call from GetDevices with a null state. Only the first device is queried, and errors,
    /// including ones thrown inside SetState, are swallowed.
    /// </summary>
    private async void GetDevicesState(object state)
    {

      // Depends on _alreRiaDevices having been filled by GetAlreRiaDevices. Before that, or with
      // no devices, the timer tick does nothing.
      if (!this.IsConnected(true) || this._alreRiaDevices == null || this._alreRiaDevices.Length == 0)
        return;
      try
      {
        ApiResponse<AkitaStatus> akitaStates = await this._apiManager.GetAlreRiaStates(this._alreRiaDevices[0].AlreRiaDeviceId.ToString());
        if (akitaStates.IsSuccessful && akitaStates.Data != null)
          this.SetState(akitaStates.Data);
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Uses the same "Rate" key that GetRates and SendRating read and write.
    /// </summary>
    public void SetRatingSate(string value)
    {
      this._keyValueStorageService.Set(value, "Rate");
    }

    /// <summary>
    /// Turns the device state into five sector flags and a problem count, then passes both to
    /// AlreRiaProblem.
    /// </summary>
    private void SetState(AkitaStatus akitaState)
    {
      // The sectors are reset to healthy and the problem count to zero on every call.
      for (int index = 0; index < this._sectors.Length; ++index)
        this._sectors[index] = true;
      this._problem = 0;

      AlreRiaDeviceDto alreRiaDeviceDto = this._alreRiaDevices[0];
      if (alreRiaDeviceDto != null && alreRiaDeviceDto.IsWiFiFailed == true)
      {
        ++this._problem;
        this._sectors[0] = false;
        this._sectors[4] = false;
        this._sectors[1] = false;
        this._sectors[2] = false;
        this._sectors[3] = false;
      }

      // Any critical, high or medium risk adds exactly one problem, however many risks there are.
      if (akitaState.Risks.Critical + akitaState.Risks.High + akitaState.Risks.Medium > 0)
      {
        ++this._problem;
        this._sectors[1] = false;
      }
      // ToLower lets "Poor" or "WEAK" match. For example, a WiFi-failed device with one medium
      // risk, internet "Weak" and WiFi "Good" gives problem count 3, with all five sectors false.
      switch (akitaState.InternetQuality.ToLower())
      {
        case "poor":
        case "weak":
          ++this._problem;
          this._sectors[2] = false;
          break;
      }

      switch (akitaState.WiFiQuality.ToLower())
      {
        case "poor":
        case "weak":
          ++this._problem;
          this._sectors[3] = false;
          break;
      }
      this.AlreRiaProblem?.Invoke(this._sectors, this._problem);
    }

    /// <summary>
    /// Opens the privacy-policy view model with the push link passed as "type". It then always
    /// clears PushLink, so a second call opens nothing.
    /// </summary>
    public void OpenUrl()
    {
      if (!string.IsNullOrEmpty(Constants.PushLink))
      {
        var parameters = new Dictionary<string, string>() { { "type", Constants.PushLink } };
        var trackData = new Dictionary<string, string>() { { "Open push link", Constants.PushLink } };
        this._mixpanelService.Track("HomeView", trackData);
        this.ShowViewModel<PrivacyPolicyViewModel>(parameters, null);
      }
      Constants.PushLink = "";
    }

    /// <summary>
    /// Fetches the device list and starts the first device's alert fetch without awaiting it. It
    /// then stores the list and reads that device's state. A failed fetch shows the response
    /// message in a dialog. An empty array throws at Data[0], and the catch passes that exception
    /// to ExceptionHandling. In every path, including an early return when offline, the finally
    /// invokes HideSpinner and stops the "HomeViewT" tracker started in Start.
    /// </summary>
    public async void GetDevices()
    {
      try
      {
        if (!this.IsConnected(true))
          return;
        ApiResponse<AlreRiaDeviceDto[]> alreriaDevices = await this._apiManager.GetAlreRiaDevices();
        if (!alreriaDevices.IsSuccessful || alreriaDevices.Data == null)
        {
          await this._messageService.ShowMessageAsync(this._localizationService.GetValue(HomeViewModel.OOPPS), alreriaDevices.Message, false, false, null, null);
        }
        else
        {
          this.GetAlerts(alreriaDevices.Data[0].AlreRiaDeviceId.ToString());
          AlreRiaDeviceModel[] alreRiaDeviceModels = alreriaDevices.Data.Select(device => new AlreRiaDeviceModel(device, null)).ToArray();
          // The list just fetched is stored first, so the state shown follows this load.
          this._alreRiaDevices = alreriaDevices.Data;
          this.GetDevicesState(null);
        }
      }
      catch (Exception ex)
      {
        ExceptionHandling("Failed to start SubscriptionInfoViewModel", ex);
      }
      finally
      {

        this.HideSpinner?.Invoke();
        this.StopTimeTracker("HomeViewT");
      }
    }

    /// <summary>
    /// Reached through the static Constants.GoRisks hook set in Start. A RiskItem of -1 makes it do
    /// nothing; otherwise the jump is tracked and the alerts list opens.
    /// </summary>
    private void GoRisks()
    {
      if (Constants.RiskItem == -1)
        return;
      var dictionary = new Dictionary<string, string>() { { "Open risk", Constants.RiskItem.ToString() } };
      this._mixpanelService.Track("HomeView", dictionary);
      this.MyAlertsCommand.Execute("");
    }
     
    /// <summary>
    /// Disposes only the timer held in _timer. The handlers attached to Constants still point at
    /// this instance until the next Start replaces them.
    /// </summary>
    public void Dispose()
    {
      this._timer?.Dispose();
    }

    /// <summary>
    /// Runs without await from Start. On success it copies the email to Constants.UserEmail, fills
    /// AccountInfoData and shows the loyalty points. It also registers for push notifications with
    /// the user id as token and tag, except in UI-test builds.
    /// </summary>
    private async void LoadAccountInfo()
    {
      try
      {
        if (!this.IsConnected(true))
          return;
        ApiResponse<GetBuildingsResponse> accountInfo = await this._apiManager.GetAccountInfo();
        if (!accountInfo.IsSuccessful || accountInfo.Data == null)
          return;
        Constants.UserEmail = accountInfo.Data.User.Email;
        this.AccountInfoData.FillFromResponse(accountInfo.Data);
        this.LoyaltyPoints = this.AccountInfoData.LoyaltyPoints.ToString();
        this._pushNotificationService.Token = this.AccountInfoData.UserId;
        Constants.NotificationTag = this.AccountInfoData.UserId;
        if (!Constants.UITestBuild)
          this._pushNotificationService.Register();
        // A new account closes the home view and opens the learning video with Constants.SignUp
        // set. In that case the WiFi-failure list is not copied.
        if (accountInfo.Data.IsNew)
        {
          this.Close(this);
          Constants.SignUp = true;
          this.ShowViewModel<LearnVideoViewModel>();
        }
        else if (this.AccountInfoData.WiFiFailedDevices != null && this.AccountInfoData.WiFiFailedDevices.Length != 0)
        {
          // A fresh list replaces any earlier Constants.NoWifiMac, so only the devices in this
          // response remain. With no failed devices, the old list is left as it was.
          Constants.NoWifiMac = new List<string>();
          for (int index = 0; index < this.AccountInfoData.WiFiFailedDevices.Length; ++index)
            Constants.NoWifiMac.Add(this.AccountInfoData.WiFiFailedDevices[index]);
        }
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to LoadAccountInfo method in MainViewModel", ex);
      }
    }

    /// <summary>
    /// Refreshes only the loyalty points from a new account fetch, and returns quietly when offline
    /// or when the response fails. SendRating awaits it, so the new balance shows after a rating.
    /// </summary>
    public async Task GetLoyalti()
    {
      try
      {
        if (!this.IsConnected(true))
          return;
        ApiResponse<GetBuildingsResponse> accountInfo = await this._apiManager.GetAccountInfo();
        if (!accountInfo.IsSuccessful || accountInfo.Data == null)
          return;
        this.AccountInfoData.LoyaltyPoints = accountInfo.Data.LoyaltyPoints;
        this.LoyaltyPoints = this.AccountInfoData.LoyaltyPoints.ToString();
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to LoadAccountInfo method in MainViewModel", ex);
      }
    }

    /// <summary>
    /// Calls the same state endpoint as GetDevicesState but copies only the three risk counts
    /// before raising OnAlerts. Failures are swallowed and leave the earlier counts.
    /// </summary>
    private async void GetAlerts(string id)
    {
      try
      {
        ApiResponse<AkitaStatus> result = await this._apiManager.GetAlreRiaStates(id);
        if (result.IsSuccessful && result.Data != null)
        {
          this.CriticalAlert = result.Data.Risks.Critical;
          this.HighAlert = result.Data.Risks.High;
          this.MiddleAlert = result.Data.Risks.Medium;
          this.OnAlerts?.Invoke();
        }
      }
      catch (Exception)
      {
      }
    }

    /// <summary>
    /// Unprotected accounts are asked whether to buy a subscription; Yes leads to
    /// CallServiceProvider, which opens the provider list. Protected accounts are asked whether to
    /// be contacted by email, and statistics are reloaded after that dialog closes.
    /// </summary>
    private async void PrepareToCallServiceProvider()
    {
      string title = this._localizationService.GetValue("Are_you_sure");
      string message = this._localizationService.GetValue("Doyouwanttobuyasubscription");
      MessageButtonData positiveButton = new MessageButtonData(this._localizationService.GetValue(HomeViewModel.YES), new Action(this.CallServiceProvider));
      MessageButtonData negativeButton = new MessageButtonData(this._localizationService.GetValue(HomeViewModel.NO));
      try
      {
        if (!this.AccountInfoData.IsProtected)
        {
          await this._messageService.ShowMessageAsync(title, message, true, true, positiveButton, negativeButton);
        }
        else
        {
          bool show = true;
          title = this._localizationService.GetValue("Wed_to_help");
          message = this._localizationService.GetValue("Do_you_want_Akita_engineers_to_reach_you_via_email");
          positiveButton = new MessageButtonData(this._localizationService.GetValue(HomeViewModel.YES), new Action(this.CallServiceProvider));
          negativeButton = new MessageButtonData(this._localizationService.GetValue(HomeViewModel.NO));
          // A protected account with no subscription record gets an error instead. That dialog has
          // one button, which opens the provider list, and both dialog flags are false. When
          // offline here, no dialog is shown.
          if (this.AccountInfoData.SubscriptionDto == null)
          {
            if (!this.IsConnected(true))
              return;
            show = false;
            title = this._localizationService.GetValue(HomeViewModel.ERROR);
            message = this._localizationService.GetValue("Youcantuseservices");
            positiveButton = new MessageButtonData(this._localizationService.GetValue("Updatesubscription"), () => this.ShowViewModel<ServiceProvidersViewModel>());
            negativeButton = null;
          }
          await this._messageService.ShowMessageAsync(title, message, show, show, positiveButton, negativeButton);
          await this.GetStatistic(null);
        }
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to LoadAccountInfo method in HomeViewModel", ex);
      }
    }

    /// <summary>
    /// For a protected account, sends the request behind a loading indicator, tracks the outcome as
    /// "True" or "False" and reports it in a dialog. Unprotected accounts go straight to the
    /// provider list.
    /// </summary>
    private async void CallServiceProvider()
    {
      if (!this.AccountInfoData.IsProtected)
      {
        this.ShowViewModel<ServiceProvidersViewModel>();
      }
      else
      {
        if (!this.IsConnected(true))
          return;
        this._loadingService.Show(this._localizationService.GetValue(HomeViewModel.SENDING_DATA));
        ApiResponse<object> response = await this._apiManager.CallServiceProvider();
        this._loadingService.Hide();
        bool success = response.IsSuccessful;
        Dictionary<string, string> trackData = new Dictionary<string, string>() { { "CallServiceProvider", success.ToString() } };
        this._mixpanelService.Track("HomeView", trackData);
        string header;
        string message;
        if (!success)
        {
          this.FailResponseToLog(response, "Call Service Provider");
          header = this._localizationService.GetValue(HomeViewModel.ERROR);
          // The localized text appears twice with "({0})." between the copies, and {0} becomes the
          // provider description. With text "T" and description "P", the message is "T(P).T".
          string format = this._localizationService.GetValue("Pleasetryagainlater") + "({0})." + this._localizationService.GetValue("Pleasetryagainlater");
          message = string.Format(format, this.AccountInfoData.BaseDescriptionForMainView);
        }
        else
        {
          this.ServiceProviderCallEventToLog();
          await this.GetStatistic(null);
          header = this._localizationService.GetValue("Request_sent");
          message = this._localizationService.GetValue("You_will_receive_a_response_in_less_than_24_hours");
        }
        await this._messageService.ShowMessageAsync(header, message, success, false, null, null);
      }
    }

    public async void SendOsVersion(string mobileDevicePlatform, string mobileAppVersion)
    {
      if (!this.IsConnected(true))
        return;
      await this._apiManager.SendOSVersion(mobileDevicePlatform, mobileAppVersion);
    }

    /// <summary>
    /// The timer fires GetNewAlertJob at once and then every minute. WaitOne blocks this thread
    /// until the event is signalled, and only then is the timer disposed here. GetNewAlertJob
    /// ignores the event passed as its state.
    /// </summary>
    private void RunGetDeviceGetAlertBadgeNumber()
    {
      try
      {
        AutoResetEvent autoEvent = new AutoResetEvent(false);
        this._timer = new Timer(new TimerCallback(this.GetNewAlertJob), autoEvent, TimeSpan.FromSeconds(0.0), TimeSpan.FromMinutes(1.0));
        autoEvent.WaitOne();
        this._timer.Dispose();
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to RunGetDeviceGetAlertBadgeNumber method in MainViewModel", ex);
      }
    }

    /// <summary>
    /// Skips a tick when the app is not in the foreground or is offline, so those ticks send no
    /// request. Errors are swallowed.
    /// </summary>
    private async void GetNewAlertJob(object state = null)
    {
      try
      {
        if (this._appRunningStateService.GetRunningState() != RunningState.Foreground || !this.IsConnected(false))
          return;
        ApiResponse<StatisticsDto> statistics = await this._apiManager.GetStatistics();
        if (!statistics.IsSuccessful || statistics.Data == null)
          return;
        this.StatisticData = statistics.Data;
        // With 12 alerts of which 3 are new, this gives "12 (3)". Unlike GetStatistic, it leaves
        // AlreRiaDevicesCount unchanged.
        this.RisksToShow = string.Format("{0} ({1})", this.StatisticData.AlertsNumber, this.StatisticData.NewAlertsNumber);
        this.IotDevicesCount = string.Format("{0}", this.StatisticData.DevicesNumber);
      }
      catch
      {
      }
    }

    private async void GetSubscriptionInfo()
    {
      try
      {
        string message1 = this._localizationService.GetValue("Formoreinformationaboutyoursubscription");
        bool flag = this.AccountInfoData.SubscriptionDto != null && this.AccountInfoData.SubscriptionDto.SubscriptionId > 0;
        string message2 = this._localizationService.GetValue("Subscription status") + (flag ? this._localizationService.GetValue("Valid") : this._localizationService.GetValue("Notvalid"));
        MessageButtonData btn1 = new MessageButtonData(this._localizationService.GetValue("MyProfile"), new Action(this.OpenProfilePage));
        MessageButtonData btn2 = new MessageButtonData(this._localizationService.GetValue(HomeViewModel.CANCEL));
        await this._messageService.ShowMessageAsync(message2, message1, true, true, btn1, btn2);
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to GetSubscriptionInfo method in MainViewModel", ex);
      }
    }

    /// <summary>
    /// IsProtected becomes true only when the first subscription's end date is later than now. An
    /// empty list stores a null SubscriptionDto and sets IsProtected to false. A first entry with
    /// no EndDate throws at .Value and is logged under EXCEPTION. A failed response or null data
    /// leaves both values unchanged.
    /// </summary>
    private async Task GetSubscriptionStatus()
    {
      try
      {
        if (!this.IsConnected(true))
          return;
        ApiResponse<List<SubscriptionDto>> apiResponse1 = await this._apiManager.GetSubscriptionsInfo();
        ApiResponse<List<SubscriptionDto>> apiResult = apiResponse1;
        bool isSuccessful = apiResult.IsSuccessful;
        if (!isSuccessful)
        {
          this.FailTaskToLog(HomeViewModel.ERROR, apiResult.Message.ToString());
          return;
        }
        if (apiResult.Data == null)
          return;
        this.AccountInfoData.SubscriptionDto = apiResult.Data.FirstOrDefault<SubscriptionDto>();
        if (apiResult.Data.Count == 0 || apiResult.Data[0].EndDate.Value.Ticks < DateTime.Now.Ticks)
        {
          this.AccountInfoData.IsProtected = false;
        }
        else
        {
          this.AccountInfoData.IsProtected = true;
        }
      }
      catch (Exception ex)
      {
        this.FailTaskToLog(HomeViewModel.EXCEPTION, ex.ToString());
      }
    }

    /// <summary>
    /// Shows the number of devices returned by GetOtherDevicesDevices(false). Like GetNewAlertJob,
    /// it runs only in the foreground with a connection.
    /// </summary>
    private async Task GetIotDeviceCount()
    {
      try
      {
        if (this._appRunningStateService.GetRunningState() != RunningState.Foreground || !this.IsConnected(false))
          return;
        ApiResponse<DeviceDto[]> apiResult = await this._apiManager.GetOtherDevicesDevices(false);
        if (!apiResult.IsSuccessful || apiResult.Data == null)
        {
          this.FailResponseToLog(apiResult, "get iot devices count");
        }
        else
        {
          DeviceDto[] data = apiResult.Data;
          this.IotDevicesCount = data.Length.ToString();
        }
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to GetIotDeviceCountBadge method in MainViewModel", ex);
      }
    }

    /// <summary>
    /// Start awaits this so the list is set before the polling timer starts. A failure is logged
    /// and keeps any earlier list.
    /// </summary>
    private async Task GetAlreRiaDevices()
    {
      try
      {
        if (!this.IsConnected(false))
          return;
        ApiResponse<AlreRiaDeviceDto[]> apiResult = await this._apiManager.GetAlreRiaDevices();
        if (!apiResult.IsSuccessful || apiResult.Data == null)
        {
          this.FailResponseToLog(apiResult, "get alreria devices count");
        }
        else
        {
          this._alreRiaDevices = apiResult.Data;
        }
      }
      catch (Exception ex)
      {
        this.ExceptionHandling("Failed to GetAlreRiaDeviceCountBadge method in MainViewModel", ex);
      }
    }

    /// <summary>
    /// Has no try block, so exceptions reach the awaiting caller. With AlreRiaDevicesNumber 2 and
    /// DevicesNumber 7, the texts read "2(7)" (no space) and "7". When offline or on a failed
    /// response, all three texts stay as they were, starting from "...".
    /// </summary>
    public async Task GetStatistic(object obj = null)
    {
      if (!this.IsConnected(false))
        return;
      ApiResponse<StatisticsDto> statistics = await this._apiManager.GetStatistics();
      if (!statistics.IsSuccessful || statistics.Data == null)
        return;
      this.StatisticData = statistics.Data;
      this.RisksToShow = string.Format("{0} ({1})", this.StatisticData.AlertsNumber, this.StatisticData.NewAlertsNumber);
      this.AlreRiaDevicesCount = this.StatisticData.AlreRiaDevicesNumber.ToString() + "(" + this.StatisticData.DevicesNumber.ToString() + ")";
      this.IotDevicesCount = this.StatisticData.DevicesNumber.ToString();
    }

    public void GoSubscription()
    {
    }

    /// <summary>
    /// ON and IDLE both count as on. A null first element gives false through ?.
    /// </summary>
    public bool IsAkitaOn()
    {
      bool isOn = false;
      if (this._alreRiaDevices[0]?.State == DeviceState.ON || this._alreRiaDevices[0]?.State == DeviceState.IDLE)
        isOn = true;
      return isOn;
    }

    /// <summary>
    /// GetSubscriptionStatus is the only caller, which is why the event name is fixed. messageKey
    /// is ERROR or EXCEPTION and is stored beside the user name and app version.
    /// </summary>
    private void FailTaskToLog(string messageKey, string messageValue)
    {
      var dictionary = new Dictionary<string, string>()
      {

        {
          BaseViewModel.USER_NAME,
          this.AccountInfoData.Name
        },

        {
          messageKey,
          messageValue
        },

        {
          BaseViewModel.APP_VERSION,
          Constants.CurrentAppVersion
        }
      };
      this._logService.SendCustomEvent("Error: Failed to GetSubscriptionStatus Task in MainViewModel", dictionary);
    }

    /// <summary>
    /// The event name is built from requestName: "get iot devices count" gives "Error: Failed to
    /// get iot devices count request". The response is sent as its ToString text.
    /// </summary>
    private void FailResponseToLog<T>(ApiResponse<T> response, string requestName)
    {
      var dictionary = new Dictionary<string, string>()
      {

        {
          BaseViewModel.USER_NAME,
          this.AccountInfoData.Name
        },

        {
          BaseViewModel.RESPONSE,
          response.ToString()
        },

        {
          BaseViewModel.APP_VERSION,
          Constants.CurrentAppVersion
        }
      };
      this._logService.SendCustomEvent("Error: Failed to " + requestName + " request", dictionary);
    }

    /// <summary>
    /// Contains no await, so it completes synchronously. It sends the provider description on each
    /// connected Start and after each successful provider call.
    /// </summary>
    private async void ServiceProviderCallEventToLog()
    {
      var dictionary = new Dictionary<string, string>()
      {

        {
          BaseViewModel.USER_NAME,
          this.AccountInfoData.Name
        },

        {
          BaseViewModel.SERVICE_PROVIDER_NAME,
          this.AccountInfoData.BaseDescriptionForMainView
        },

        {
          BaseViewModel.APP_VERSION,
          Constants.CurrentAppVersion
        }
      };
      this._logService.SendCustomEvent("Event New service provider call", dictionary);
    }

    /// <summary>
    /// Every navigation helper below except OpenDeviceSerialNumber checks the connection first, so
    /// an offline tap does nothing.
    /// </summary>
    private void OpenLoyalti()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<LoyaltiViewModel>();
    }

    private void OpenProfilePage()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<UserProfileViewModel>();
    }

    private void OpenDeviceSerialNumber()
    {
      this.ShowViewModel<DeviceSerialNumberViewModel>();
    }

    private void ActivateDevice()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<DeviceSerialNumberViewModel>();
    }

    private void MyAlerts()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<RisksViewModel>();
    }

    private void MyDevices()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<AkitaDevicesViewModel>();
    }

    private void IotDevices()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<IotDevicesViewModel>();
    }

    private void OpenAkitaStatus()
    {
      if (!this.IsConnected(true))
        return;
      this.ShowViewModel<HomeStatusViewModel>();
    }

    /// <summary>
    /// Constants.Logout calls this through the handler attached in Start.
    /// </summary>
    private void CloseSelf()
    {
      this.Close(this);
    }

    /// <summary>
    /// Only "wifi" is handled: the id is passed with isFail "false". Any other page name does
    /// nothing.
    /// </summary>
    public void OpenPage(string page, string id)
    {
      if (page != "wifi")
        return;
      var dictionary = new Dictionary<string, string>() { { "Id", id }, { "isFail", "false" } };
      this.ShowViewModel<ChangeWifiViewModel>(dictionary, null);
    }

    /// <summary>
    /// Each read builds a new MvxCommand, so every binding or Execute call gets a fresh wrapper
    /// around the same method.
    /// </summary>
    public ICommand CallServiceProviderCommand
    {
      get
      {
        return new MvxCommand(new Action(this.PrepareToCallServiceProvider));
      }
    }

    public ICommand GetSubscriptionInfoCommand
    {
      get
      {
        return new MvxCommand(new Action(this.GetSubscriptionInfo));
      }
    }

    public ICommand OpenProfilePageCommand
    {
      get
      {
        return new MvxCommand(new Action(this.OpenProfilePage));
      }
    }

    public ICommand OpenDeviceSerialNumberCommand
    {
      get
      {
        return new MvxCommand(new Action(this.OpenDeviceSerialNumber));
      }
    }

    public ICommand OpenLoyaltiCommand
    {
      get
      {
        return new MvxCommand(new Action(this.OpenLoyalti));
      }
    }
     
    public ICommand OpenAkitaStatusCommand
    {
      get
      {
        return new MvxCommand(new Action(this.OpenAkitaStatus));
      }
    }

    /// <summary>
    /// If building the command throws, the exception goes to ExceptionHandling and a do-nothing
    /// command is returned.
    /// </summary>
    public ICommand ActivateDeviceCommand
    {
      get
      {
        try
        {
          return new MvxCommand(new Action(this.ActivateDevice));
        }
        catch (Exception ex)
        {
          this.ExceptionHandling("Failed to ActivateDeviceCommand in MainViewModel", ex);
          return new MvxCommand(() => { });
        }
      }
    }

    public ICommand MyAlertsCommand
    {
      get
      {
        try
        {
          return new MvxCommand(new Action(this.MyAlerts));
        }
        catch (Exception ex)
        {
          this.ExceptionHandling("Failed to MyAlertsCommand in MainViewModel", ex);
          return new MvxCommand(() => { });
        }
      }
    }

    public ICommand MyDevicesCommand
    {
      get
      {
        try
        {
          return new MvxCommand(new Action(this.MyDevices));
        }
        catch (Exception ex)
        {
          this.ExceptionHandling("Failed to MyDevicesCommand in MainViewModel", ex);
          return new MvxCommand(() => { });
        }
      }
    }

    public ICommand IotDevicesCommand
    {
      get
      {
        try
        {
          return new MvxCommand(new Action(this.IotDevices));
        }
        catch (Exception ex)
        {
          this.ExceptionHandling("Failed to MyDevicesCommand in MainViewModel", ex);
          return new MvxCommand(() => { });
        }
      }
    }
  }
}
