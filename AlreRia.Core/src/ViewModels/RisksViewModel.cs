/*
 * Drives the risks screen: it loads alerts from the API into four lists (active, ignored, archived
 * and service) and moves single alerts between them as the user ignores, archives or restores
 * them. Start sets the role and calls GetAlerts, which first empties every list and then fills the
 * active one; GetOtherAlerts fills the ignored or archived list on demand. AlertsCollectionArray
 * is shared scratch space: each load writes it and then copies it into a new list. The view learns
 * of changes through the public Action fields, while IsLoading and ShowSpinner mark a load in
 * progress. Dialogs, analytics tracking and failure logging wrap each server call.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.Data;
using AlreRia.Core.Models;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
namespace AlreRia.Core.ViewModels
{
    /// <summary>
    /// Uses _logService, _messageService and _mixpanelService from BaseViewModel, which receives
    /// them in the constructor.
    /// </summary>
    public class RisksViewModel : BaseViewModel
    {
        /// <summary>
        /// Value AlertsRole takes when SetRoles finds an admin-like role; otherwise the role is the
        /// empty string.
        /// </summary>
        public const string ALERT_ROLE_ADMIN = "admin";

        private readonly IApiManager _apiManager;
        private readonly ILocalizationService _localizationService;
        private readonly ILogglyService _logglyService;
        private string _alertRole;
        /// <summary>
        /// Scratch array written by each load before it is copied into one of the lists; it holds
        /// whatever the latest load produced.
        /// </summary>
        private AlertModel[] _alertsCollectionArray;
        /// <summary>
        /// These four lists get new empty instances at the start of GetAlerts and are edited in
        /// place by ManipulateCollection, which works on the fields directly, so those edits raise
        /// no property change.
        /// </summary>
        private List<AlertModel> _alertsCollectionActive;
        private List<AlertModel> _alertsCollectionIgnore;
        private List<AlertModel> _alertsCollectionArchive;
        private List<AlertModel> _alertsCollectionService;
        public IAccountInfoData AccountInfoData { get; set; }
        /// <summary>
        /// Expression-bodied, so each read creates a new MvxCommand.
        /// </summary>
        public ICommand CloseCommand => new MvxCommand(BackToMenu);
        public ICommand ShowAlertDialogCommand => new MvxCommand(ShowAlertDialog);

        /// <summary>
        /// Run by the Cancel button of the rescan confirmation dialog.
        /// </summary>
        public Action ShowPanel;

        /// <summary>
        /// Callbacks set by the view: OnRisks and OnDevices fire after GetAlerts fills the active
        /// list, while OnRestored and OnArchive fire after local moves between lists.
        /// </summary>
        public Action OnDevices;
        public Action OnRisks;
        public Action OnRestored;
        public Action OnIgnored;
        public Action OnIgnoreRisk;
        public Action OnArchiveRisk;
        public Action<bool> OnRescan;
        public Action OnSolved;
        public Action OnArchive;
        public Action OnGetIgnoredCollection;
        public Action OnGetSystemCollection;

        /// <summary>
        /// Invoked with "Full" by the Purchase button that PrepareToCallServiceProvider shows on
        /// plans 1 and 2.
        /// </summary>
        public Action<string> BySubscription;

        public string AlertsRole
        {
            get => _alertRole;
            set => SetProperty(ref _alertRole, value);
        }
        public AlertModel[] AlertsCollectionArray
        {
            get => _alertsCollectionArray;
            set => SetProperty(ref _alertsCollectionArray, value);
        }

        public List<AlertModel> AlertsCollectionActive
        {
            get => _alertsCollectionActive;
            set => SetProperty(ref _alertsCollectionActive, value);
        }
        public List<AlertModel> AlertsCollectionIgnore
        {
            get => _alertsCollectionIgnore;
            set => SetProperty(ref _alertsCollectionIgnore, value);
        }
        public List<AlertModel> AlertsCollectionArchive
        {
            get => _alertsCollectionArchive;
            set => SetProperty(ref _alertsCollectionArchive, value);
        }
        public List<AlertModel> AlertsCollectionService
        {
            get => _alertsCollectionService;
            set => SetProperty(ref _alertsCollectionService, value);
        }

        /// <summary>
        /// Created in Start; GetArrId reads its EndActive, EndIgnore and EndArchive limits.
        /// </summary>
        public EndPoints Endpoints;

        public RisksViewModel(ILoadingService loadingService, 
            IMessageService messageService, 
            IApiManager apiManager, 
            ILocalizationService localizationService, 
            IAccountInfoData accountInfoData, 
            ILogglyService logglyService,
            ILogService logService,
            IMixpanelService mixpanelService) 
            : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
            _localizationService = localizationService;
            // The as-cast keeps the value only when it is the concrete AccountInfoData type; any
            // other IAccountInfoData implementation leaves the property null.
            AccountInfoData = accountInfoData as AccountInfoData;
            _logglyService = logglyService;
        }
        public override void Start()
        {
            base.Start();

            // Endpoints is created before the connection check, so GetArrId has it even when
            // nothing was loaded.
            Endpoints = new EndPoints();

            _logService.OpenScreen("Risk");
            _mixpanelService.Track("RisksView", new Dictionary<string, string>
            {
                {"RisksViewModel", "Start" }
            });
            // When offline, no roles or alerts are loaded and IsLoading is left clear, so a later
            // refresh or archive still runs.
            if (!IsConnected())
                return;
            // Set before loading so ArchiveRisk refuses to run until GetAlerts clears it;
            // GetAlerts is not awaited here, so Start returns before the lists are filled.
            IsLoading = true;
            SetRoles();
            GetAlerts();
        }

        public Action<bool> ShowSpinner;

        /// <summary>
        /// Busy flag: ArchiveRisk returns at once while it is true, and GetAlerts and
        /// GetOtherAlerts clear it on both their success and failure paths.
        /// </summary>
        public bool IsLoading;

        /// <summary>
        /// Reports the leading alerts of each list as seen, then closes the screen whether or not
        /// the call succeeded; a failure is only logged.
        /// </summary>
        public async void SendSeen()
        {
            var arrId = GetArrId();
            var response = await _apiManager.SendSeenRisks(arrId);
            if (!response.IsSuccessful)
                FailResponseToLog(response, "put alerts list");
            Close(this);
        }

        /// <summary>
        /// Asks for confirmation first; the Rescan button runs Rescan and the Cancel button, drawn
        /// in its own color, runs ShowPanel.
        /// </summary>
        public async void PrepareRescan()
        {
            var title = _localizationService.GetValue("Rescan");
            var description = _localizationService.GetValue("You_want_to_start_rescanning_your_network");
            var rescanButton = new MessageButtonData(_localizationService.GetValue("Rescan"), Rescan);
            var cancelButton = new MessageButtonData(_localizationService.GetValue(ViewModelsContants.CANCEL), ShowPanel)
            {
                Color = "#e25855"
            };
            await _messageService.ShowMessageAsync(title, description, true, true, rescanButton, cancelButton);
        }

        /// <summary>
        /// Tells the view a rescan started, shows the spinner and, after the server call, reloads
        /// through GetAlerts, which hides the spinner when it ends.
        /// </summary>
        private async void Rescan()
        {
            OnRescan(true);
            ShowSpinner?.Invoke(true);
            await _apiManager.Rescan();
            GetAlerts();
        }

        /// <summary>
        /// Ignores an alert on the server and reloads everything on success; the lists are not
        /// changed locally before the call.
        /// </summary>
        internal async void IgroreRisk(int id)
        {
            if (!IsConnected())
                return;
            ShowSpinner?.Invoke(true);

            var response = await _apiManager.AlertIgnore(id);
            var dict = new Dictionary<string, string>();
            // Tracking records the outcome and the id before either branch runs.
            dict.Add("Igrore risk", response.IsSuccessful.ToString());
            dict.Add("Igrore risk id", id.ToString());
            _mixpanelService.Track("RisksView", dict);
            if (!response.IsSuccessful)
            {
                // On failure ManipulateCollectionUnignore moves the alert, if found in the ignored
                // or archived list, back to the active list and fires OnRestored before the error
                // dialog is shown.
                ManipulateCollectionUnignore(id);
                FailResponseToLog(response, id, "ignore");
                ShowSpinner?.Invoke(false);

                await _messageService.ShowMessageAsync(
                    _localizationService.GetValue(ViewModelsContants.ERROR),
                    string.Format(_localizationService.GetValue("Please_try_again_later"), AccountInfoData.BaseDescriptionForMainView));
            }
            else
            {
                // Awaited, so RiskEventToLog and hiding the spinner wait until the reload has
                // finished.
                await GetAlerts();
                RiskEventToLog(id, "ignored");
                ShowSpinner?.Invoke(false);
            }
        }
        /// <summary>
        /// Moves the alert to the archive list at once, before the server answers, so the view
        /// updates without waiting for the response.
        /// </summary>
        internal async void ArchiveRisk(int id)
        {
            if (!IsConnected())
                return;
            // Refuses a second archive, or an archive during a load, while IsLoading is true.
            if (IsLoading)
                return;

            ManipulateCollectionArchieve(id);
            ShowSpinner?.Invoke(true);

            // Set only after the local move; on success it stays true until the reload started
            // below finishes.
            IsLoading = true;

            var response = await _apiManager.AlertArchive(id);

            var dict = new Dictionary<string, string>();
            dict.Add("Archive risk", response.IsSuccessful.ToString());
            dict.Add("Archive risk id", id.ToString());
            _mixpanelService.Track("RisksView", dict);
            if (!response.IsSuccessful)
            {
                // Undoes the local move: the alert goes from the archive list back to active and
                // OnRestored fires.
                ManipulateCollectionUnignore(id);
                ShowSpinner?.Invoke(false);
                IsLoading = false;
                FailResponseToLog(response, id, "archieve");
                await _messageService.ShowMessageAsync(
                    _localizationService.GetValue(ViewModelsContants.ERROR),
                    string.Format(_localizationService.GetValue("Please_try_again_later"), AccountInfoData.BaseDescriptionForMainView));
            }
            else
            {
                RiskEventToLog(id, "archieved");
                // Not awaited; GetAlerts clears IsLoading and hides the spinner when the reload
                // ends.
                GetAlerts();
            }
        }
        /// <summary>
        /// A button value of 1 sends a like; any other value sends a dislike, and tracking records
        /// which one was sent.
        /// </summary>
        public async void SendLikeDislike(int button, string riskid)
        {
            if (button == 1)
                await _apiManager.SendLike(riskid);
            else
                await _apiManager.SendDisLike(riskid);
            var dict = new Dictionary<string, string>();
            dict.Add("Send like/dislike", (button == 1 ? "like" : "dislike"));
            dict.Add("Send like/dislike id", riskid.ToString());
            _mixpanelService.Track("RisksView", dict);
        }

        /// <summary>
        /// Each wrapper pairs a ManipulateCollection move with the view callback for that move.
        /// </summary>
        private List<AlertModel> ManipulateCollectionUnignore(int id)
        {
            var list = ManipulateCollection(id, AlertStatus.Open);
            OnRestored?.Invoke();
            return list;
        }
        private List<AlertModel> ManipulateCollectionArchieve(int id)
        {
            var list = ManipulateCollection(id, AlertStatus.Archive);
            OnArchive?.Invoke();
            return list;
        }
        private List<AlertModel> ManipulateCollectionIgnore(int id)
        {
            var list = ManipulateCollection(id, AlertStatus.Ignore);
            OnIgnored?.Invoke();
            return list;
        }
        /// <summary>
        /// Moves the alert with the given id into the list for newState by searching each source
        /// list in order. Example: id 7 in the active list with newState Archive gets status
        /// Archive, is appended to the archive list and is removed from active. Any state other
        /// than Open, Ignore or Archive returns at once without a change.
        /// </summary>
        private List<AlertModel> ManipulateCollection(int id, AlertStatus newState)
        {
            List<AlertModel>[] collectionsArr;
            List<AlertModel> collectionDest;
            switch (newState)
            {
                case AlertStatus.Open:
                    collectionsArr = new List<AlertModel>[]
                    {
                        _alertsCollectionIgnore,
                        _alertsCollectionArchive,
                        _alertsCollectionService
                    };
                    collectionDest = _alertsCollectionActive;
                    break;

                case AlertStatus.Ignore:
                    collectionsArr = new List<AlertModel>[]
                    {
                        _alertsCollectionActive,
                        _alertsCollectionService
                    };
                    collectionDest = _alertsCollectionIgnore;
                    break;

                case AlertStatus.Archive:
                    collectionsArr = new List<AlertModel>[]
                    {
                        _alertsCollectionActive,
                        _alertsCollectionService
                    };
                    collectionDest = _alertsCollectionArchive;
                    break;

                default:
                    return null;
            }


            // Each source list is searched separately and stops at its first match, so at most one
            // item leaves each list.
            for (var j = 0; j < collectionsArr.Length; j++)
            {
                var col = collectionsArr[j];
                for (var i = 0; i < col.Count; i++)
                {
                    var item = col[i];
                    // Matching goes through AlertModel.Equals given the int id.
                    if (item.Equals(id))
                    {
                        // An alert found in the service list is not moved: its status becomes Open
                        // and it stays there, whatever newState is.
                        if (col == _alertsCollectionService)
                        {
                            item.Dto.Status = AlertStatus.Open;
                            break;
                        }
                        item.Dto.Status = newState;
                        collectionDest.Add(item);
                        // The loop breaks right after RemoveAt, so the index shift it causes is
                        // never read.
                        col.RemoveAt(i);
                        break;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Collects the ids of the first EndActive active, EndIgnore ignored and EndArchive
        /// archived alerts, in that order, as strings. Each limit is capped by the list's length:
        /// EndActive 5 with 3 active alerts adds 3 ids.
        /// </summary>
        private string[] GetArrId()
        {
            var idList = new List<string>();
            for (var i = 0; i < Endpoints.EndActive; i++)
            {
                if (i < AlertsCollectionActive.Count)
                    idList.Add(AlertsCollectionActive[i].Dto.AlertId.ToString());
            }
            for (var i = 0; i < Endpoints.EndIgnore; i++)
            {
                if (i < AlertsCollectionIgnore.Count)
                    idList.Add(AlertsCollectionIgnore[i].Dto.AlertId.ToString());
            }
            for (var i = 0; i < Endpoints.EndArchive; i++)
            {
                if (i < AlertsCollectionArchive.Count)
                    idList.Add(AlertsCollectionArchive[i].Dto.AlertId.ToString());
            }
            return idList.ToArray();
        }

        /// <summary>
        /// Builds models from response.Data and copies them into the ignore list for type 1 or the
        /// archive list for type 2; any other type only updates AlertsCollectionArray.
        /// OnGetIgnoredCollection fires for every type.
        /// </summary>
        private void FillAlerts(ApiResponse<AlertDto[]> response, int type)
        {
            try
            {
                // If the LINQ projection throws, the catch rebuilds the array with a plain loop.
                AlertsCollectionArray = response.Data.Select(d => new AlertModel(d, this, AccountInfoData)).ToArray();
            }
            catch (Exception)
            {
                if (response != null && response.Data != null)
                {
                    var listTmp = new List<AlertModel>();
                    for (var i = 0; i < response.Data.Length; i++)
                    {
                        var d = response.Data[i];
                        listTmp.Add(new AlertModel(d, this, AccountInfoData));
                    }
                    AlertsCollectionArray = listTmp.ToArray();
                }
            }

            switch (type)
            {
                case 1:
                    AlertsCollectionIgnore = new List<AlertModel>(AlertsCollectionArray);
                    break;
                case 2:
                    AlertsCollectionArchive = new List<AlertModel>(AlertsCollectionArray);
                    break;
            }
            OnGetIgnoredCollection?.Invoke();
        }
        /// <summary>
        /// Reads the Result of the given task, so it blocks until the task completes. A failed
        /// response or one without data leaves the service list empty; OnGetSystemCollection fires
        /// in both cases.
        /// </summary>
        private void FillSystemAlerts(Task<ApiResponse<AlertDto[]>> resp)
        {
            var response = resp.Result;
            if(response != null && response.IsSuccessful && response.Data != null)
            {
                try
                {
                    AlertsCollectionArray = response.Data.Select(d => new AlertModel(d, this, AccountInfoData)).ToArray();
                }
                catch (Exception)
                {
                    var listTmp = new List<AlertModel>();
                    for (var i = 0; i < response.Data.Length; i++)
                    {
                        var d = response.Data[i];
                        listTmp.Add(new AlertModel(d, this, AccountInfoData));
                    }
                    AlertsCollectionArray = listTmp.ToArray();
                }
                
                AlertsCollectionService = new List<AlertModel>(AlertsCollectionArray);
            }
            else
            {
                AlertsCollectionService = new List<AlertModel>();
            }
            OnGetSystemCollection?.Invoke();
        }

        /// <summary>
        /// Empties all four lists first, so ignored and archived alerts are gone until
        /// GetOtherAlerts runs again, then loads open alerts into the active list, newest
        /// LastAlertArrivedAt first.
        /// </summary>
        public async Task GetAlerts()
        {
            AlertsCollectionActive = new List<AlertModel>();
            AlertsCollectionIgnore = new List<AlertModel>();
            AlertsCollectionArchive = new List<AlertModel>();
            AlertsCollectionService = new List<AlertModel>();

            // Paired with StopTimeTracker, which runs only on the success path.
            StartTimeTracker();
            var response = await _apiManager.GetAlertsByCustomer((int)AlertStatus.Open);
            if (response == null || !response.IsSuccessful || response.Data == null)
            {
                // This branch also runs when response is null; the dialog then has no message.
                await _messageService.ShowMessageAsync(_localizationService.GetValue(ViewModelsContants.OOPPS), response?.Message);
                ShowSpinner?.Invoke(false);
                FailGetAlertsResponseToLog(response);
                IsLoading = false;
                return;
            }

            try
            {
                AlertsCollectionArray = response.Data.Select(d => new AlertModel(d, this, AccountInfoData)).ToArray();
                // Ordering happens inside the try; if the fallback loop runs, the array keeps
                // server order.
                AlertsCollectionArray = AlertsCollectionArray.OrderByDescending(a => a.Dto.LastAlertArrivedAt).ToArray();
            }
            catch (Exception)
            {
                var listTmp = new List<AlertModel>();
                for (var i = 0; i < response.Data.Length; i++)
                {
                    var d = response.Data[i];
                    listTmp.Add(new AlertModel(d, this, AccountInfoData));
                }
                AlertsCollectionArray = listTmp.ToArray();
            }

            // A Constants.RiskItem of -1 means no alert to put first. Otherwise that alert moves
            // to the front and the marker resets: ids 3, 9, 4 with RiskItem 4 become 4, 3, 9. If
            // the id is absent, the marker stays set for the next load.
            if(Constants.RiskItem != -1)
            {
                var list = AlertsCollectionArray.ToList();
                var item = list.Find(x => x.Dto.AlertId == Constants.RiskItem);
                if (item != null)
                {
                    list.Remove(item);
                    list.Insert(0, item);
                    Constants.RiskItem = -1;
                    AlertsCollectionArray = list.ToArray();
                }
            }
            // Copied into a new list, so later moves within the active list leave
            // AlertsCollectionArray unchanged.
            AlertsCollectionActive = new List<AlertModel>(AlertsCollectionArray);
            OnRisks?.Invoke();
            OnDevices?.Invoke();
            StopTimeTracker("RiskViewT");
            IsLoading = false;
            ShowSpinner?.Invoke(false);
        }
        /// <summary>
        /// Type 1 loads ignored alerts and type 2 archived ones; the server is asked for status
        /// type + 1, so 2 or 3. Any other type is tracked under the archive key and only refreshes
        /// AlertsCollectionArray in FillAlerts.
        /// </summary>
        public async Task GetOtherAlerts(int type)
        {
            // Only the ignore list is cleared before its load; the archive list is replaced when
            // archive alerts (type 2) arrive.
            if (type == 1)
                AlertsCollectionIgnore = new List<AlertModel>();
            // Times only the server call; the elapsed milliseconds go to tracking under a key
            // chosen by type.
            var watch = Stopwatch.StartNew();
            var response = await _apiManager.GetAlertsByCustomer(type + 1);
            watch.Stop();
            var elapsedMs = watch.ElapsedMilliseconds;
            var dict = new Dictionary<string, string>();
            if (type == 1)
            {
                dict.Add("Get Ignore Alerts", elapsedMs.ToString());
            }
            else
            {
                dict.Add("Get Archive Alerts", elapsedMs.ToString());
            }
            _mixpanelService.Track("RisksView", dict);
            if (response == null || !response.IsSuccessful || response.Data == null)
            {
                // As in GetAlerts, a null response gives a dialog without a message.
                await _messageService.ShowMessageAsync(_localizationService.GetValue(ViewModelsContants.OOPPS), response?.Message);
                ShowSpinner?.Invoke(false);
                FailGetAlertsResponseToLog(response);
                IsLoading = false;
                return;
            }

            FillAlerts(response, type);
            IsLoading = false;
            ShowSpinner?.Invoke(false);
        }

        /// <summary>
        /// Writes the field rather than AlertsRole, so no property change is raised. Null roles
        /// give the empty string; an empty role list leaves the field as it was.
        /// </summary>
        private void SetRoles()
        {
            if (AccountInfoData.Roles == null)
            {
                _alertRole = "";
                return;
            }
            // The first admin-like role sets AlertsRole and ends the loop, so a later role does
            // not take it back. Example: roles Admin then Viewer give the admin role.
            foreach (var role in AccountInfoData.Roles)
            {
                switch (role)
                {
                    case "ServiceProvider":
                    case "SuperAdmin":
                    case "Admin":
                    case "Customer":
                    case "Manufacturer":
                        _alertRole = ALERT_ROLE_ADMIN;
                        return;

                    default:
                        _alertRole = "";
                        break;
                }
            }
        }

        /// <summary>
        /// Only plan ids 1 and 2 see this dialog; other plans get nothing. Purchase opens
        /// ServiceProvidersViewModel with Plan set to Advanced.
        /// </summary>
        private async void ShowAlertDialog()
        {
            if (AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId == 1 || AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId == 2) //free
            {
                var param = new Dictionary<string, string> { { "Plan", "Advanced" } };
                await _messageService.ShowMessageAsync("",
                    _localizationService.GetValue("To_learn_how_to_fix_the_risk"),
                    true, true, new MessageButtonData(_localizationService.GetValue("Purchase"), () => { ShowViewModel<ServiceProvidersViewModel>(param); }), new MessageButtonData(_localizationService.GetValue(ViewModelsContants.CANCEL)));

            }
        }

        /// <summary>
        /// Returns silently if the account, subscription or plan is missing. Plans 1 and 2 get the
        /// purchase prompt and then return; other plans get a confirmation dialog whose Yes button
        /// calls CallServiceProviderByAlertId.
        /// </summary>
        public async void PrepareToCallServiceProvider(int alertId)
        {
            if (AccountInfoData == null || AccountInfoData.SubscriptionDto == null || AccountInfoData.SubscriptionDto.SubscriptionPlan == null)
            {
                return;
            }
            try
            {
                if (AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId == 1 || AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId == 2) //free
                {
                    await _messageService.ShowMessageAsync("",
                        _localizationService.GetValue("Click_Purchase_to_allow_Akita"),
                        true, true, new MessageButtonData(_localizationService.GetValue("Purchase"), () => { BySubscription?.Invoke("Full"); }), new MessageButtonData(_localizationService.GetValue(ViewModelsContants.CANCEL)));
                }
                if (AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId == 1 || AccountInfoData.SubscriptionDto.SubscriptionPlan.SubscriptionPlanId == 2)
                    return;

                var title = _localizationService.GetValue("Are_you_sure");
                // The localized text gets a ({0}) slot that is filled with
                // BaseDescriptionForMainView.
                var s = _localizationService.GetValue("Youwanttocalltheserviceprovider") + "({0})";
                var description = string.Format(s, AccountInfoData.BaseDescriptionForMainView);
                var changesMade = true;
                var showCancel = true;
                var btn1 = new MessageButtonData(_localizationService.GetValue(ViewModelsContants.YES), () => CallServiceProviderByAlertId(alertId));
                var btn2 = new MessageButtonData(_localizationService.GetValue(ViewModelsContants.NO));

                if (AccountInfoData.SubscriptionDto == null)
                {
                    title = _localizationService.GetValue(ViewModelsContants.ERROR);
                    description = _localizationService.GetValue("Youcantuseservices");
                    showCancel = false;
                    changesMade = false;
                    btn1 = new MessageButtonData(_localizationService.GetValue("Updatesubscription"), () => { ShowViewModel<ServiceProvidersViewModel>(); });
                    btn2 = null;
                }
                else if (!AccountInfoData.ServiceProviderSetuped)
                {
                    // Reached when no service provider is set up: the dialog becomes a failure
                    // notice with one button to the provider selection screen and no second
                    // button, while showCancel stays true.
                    title = _localizationService.GetValue("Operation_failed");
                    description = _localizationService.GetValue("You_are_not_assigned_any_service_provider");
                    changesMade = false;
                    btn1 = new MessageButtonData(_localizationService.GetValue("Select_Service_Provider"), () => { ShowViewModel<ServiceProvidersViewModel>(); });
                    btn2 = null;
                }

                await _messageService.ShowMessageAsync(title, description, changesMade, showCancel, btn1, btn2);
            }
            catch (Exception ex)
            {
                // Any exception while building or showing the dialogs is shown as an error dialog
                // with its message and a single OK button.
                await _messageService.ShowMessageAsync(_localizationService.GetValue(ViewModelsContants.ERROR), ex.Message, false, false, new MessageButtonData(_localizationService.GetValue(ViewModelsContants.OK)), null);
            }
        }

        /// <summary>
        /// Sends the call request, shows success or failure in a dialog, and reloads the alerts
        /// after that dialog in both cases.
        /// </summary>
        private async void CallServiceProviderByAlertId(int alertId)
        {
            if (!IsConnected())
                return;
            ShowSpinner?.Invoke(true);
            var response = await _apiManager.CallServiceProviderByAlertId(alertId);
            ShowSpinner?.Invoke(false);

            var dict = new Dictionary<string, string>();
            dict.Add("CallServiceProviderByAlertId", response.IsSuccessful.ToString());
            dict.Add("CallServiceProviderByAlertId id", alertId.ToString());
            _mixpanelService.Track("RisksView", dict);
            // The success flag also becomes the dialog's changesMade argument.
            var changesMade = response.IsSuccessful;
            string title;
            string description;
            if (!changesMade)
            {
                FailResponseToLog(response, "call service providers");

                title = _localizationService.GetValue(ViewModelsContants.ERROR);
                description = string.Format(_localizationService.GetValue("Sorryanerroroccured") + " ({0})." + _localizationService.GetValue("Pleasetryagainlater"), AccountInfoData.BaseDescriptionForMainView);
            }
            else
            {
                // OnSolved fires only on success, before the event is logged.
                OnSolved?.Invoke();
                ServiceProviderCallEventToLog();

                title = _localizationService.GetValue(ViewModelsContants.SUCCESSFULLY);
                description = string.Format(_localizationService.GetValue("Requesttoyourserviceprovider") + " ({0}) " + _localizationService.GetValue("hasbeensent"), AccountInfoData.BaseDescriptionForMainView);
            }

            await _messageService.ShowMessageAsync(title, description, changesMade, false);
            // Not awaited; the method returns while the reload runs.
            GetAlerts();
        }

        /// <summary>
        /// Logs the whole response text with the app version under the given request name.
        /// </summary>
        private void FailResponseToLog(ApiResponse<object> response, string requestName)
        {
            var dict = new Dictionary<string, string>
            {
                {RESPONSE, response.ToString()},
                {APP_VERSION, Constants.CurrentAppVersion}
            };
            FailResponseToLog(dict, requestName);
        }
        /// <summary>
        /// Logs the user name, response message, app version and risk id under "risk " plus the
        /// verb.
        /// </summary>
        private void FailResponseToLog(ApiResponse<object> response, int id, string verb)
        {
           var dict = new Dictionary<string, string>
            {
                {USER_NAME, AccountInfoData.Name},
                {RESPONSE_MESSAGE, response.Message},
                {APP_VERSION, Constants.CurrentAppVersion},
                {RISK_ID, id.ToString()}
            };
            FailResponseToLog(dict, "risk " + verb);
        }
        /// <summary>
        /// Uses ?. because GetAlerts and GetOtherAlerts call it when the response itself is null.
        /// </summary>
        private void FailGetAlertsResponseToLog(ApiResponse<AlertDto[]> response)
        {
            var dict = new Dictionary<string, string>
            {
                {RESPONSE, response?.ToString()},
                {APP_VERSION, Constants.CurrentAppVersion}
            };
            FailResponseToLog(dict, "get alerts");
        }
        /// <summary>
        /// Sends a custom event named "Event: Risk " plus the verb, with the user, provider
        /// description, app version and risk id.
        /// </summary>
        private void RiskEventToLog(int id, string verb)
        {
            var dict = new Dictionary<string, string>
            {
                {USER_NAME, AccountInfoData.Name},
                {SERVICE_PROVIDER_NAME, AccountInfoData.BaseDescriptionForMainView},
                {APP_VERSION, Constants.CurrentAppVersion},
                {RISK_ID, id.ToString()}
            };
            _logService.SendCustomEvent("Event: Risk " + verb, dict);
        }
        /// <summary>
        /// Sends the purchase result, tracks the outcome with the plan and the isSuccessful flag,
        /// and passes any exception to ExceptionHandling so it is not thrown out of this async void
        /// method.
        /// </summary>
        public async void SendSubscription(string plan, string token, string source, bool isSuccessful)
        {
            try
            {
                var createdResponseReq = await _apiManager.SendSubscription(plan, token, source, isSuccessful, "");
                var createdResponse = createdResponseReq;
                var dict = new Dictionary<string, string>();
                dict.Add("Send subscription", createdResponse.IsSuccessful.ToString());
                dict.Add("Plan", plan);
                dict.Add("Is successful", isSuccessful.ToString());
                _mixpanelService.Track("RisksView", dict);
                if (!createdResponse.IsSuccessful)
                {
                    return;
                }
            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to SendSubscriptionPlan ", ex);
            }
        }
        /// <summary>
        /// Custom event logged after a successful service provider call; unlike RiskEventToLog it
        /// carries no risk id.
        /// </summary>
        private void ServiceProviderCallEventToLog()
        {
            var dict = new Dictionary<string, string>
            {
                {USER_NAME, AccountInfoData.Name},
                {SERVICE_PROVIDER_NAME, AccountInfoData.BaseDescriptionForMainView},
                {APP_VERSION, Constants.CurrentAppVersion}
            };
            _logService.SendCustomEvent("Event: New service provider call", dict);
        }
    }
}
