/*
 * Loads parcel tracking events for an email address and exposes them newest first for binding.
 * InitFromBundle takes the email from the navigation bundle, and Start then calls GetParcel.
 * GetParcel fetches the events, trims each timestamp to the minute, sorts them and publishes them
 * through AkitaTrackListItems. OnDataReceived is raised when loading ends, whether it succeeded,
 * failed or threw.
 */
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System;
using System.Collections.Generic;
using System.Linq;

namespace AlreRia.Core.ViewModels
{
    public class AkitaTrackViewModel : BaseViewModel
    {
        private readonly IApiManager _apiManager;
        private AkitaTrack[] _akitaTrackListItems;
        public AkitaTrack[] AkitaTrackListItems
        {
            get { return _akitaTrackListItems; }
            set
            {
                SetProperty(ref _akitaTrackListItems, value);
            }
        }

        /// <summary>
        /// Stays empty when the bundle has no "email" key, and the request is then made with an
        /// empty string.
        /// </summary>
        private string _email = "";
        public Action OnDataReceived;
        public AkitaTrackViewModel(IApiManager apiManager, IMixpanelService mixpanelService, ILogService logService, ILoadingService loadingService, IMessageService messageService) : base(logService, messageService, loadingService, mixpanelService)
        {
            _apiManager = apiManager;
        }
        public override void Start()
        {
            base.Start();
            GetParcel();
        }
        public async void GetParcel()
        {
            try
            {
                var responseParcel = await _apiManager.GetParcel(_email);
                var list = new List<AkitaTrack>();
                // On an unsuccessful response AkitaTrackListItems keeps its previous items.
                if (responseParcel.IsSuccessful)
                {
                    for (int i = 0; i < responseParcel.Data.Length; i++)
                    {
                        // Formatting to minutes and parsing back drops seconds and fractions:
                        // 14:05:59.900 becomes 14:05:00, so events inside the same minute compare
                        // equal.
                        string dateStr = responseParcel.Data[i].EventDT.ToString("MM/dd/yyyy HH:mm");
                        responseParcel.Data[i].EventDT = DateTime.ParseExact(dateStr, "MM/dd/yyyy HH:mm", null);
                        list.Add(responseParcel.Data[i]);
                    }
                    // OrderByDescending is stable, so events left equal keep the order the server
                    // sent them in.
                    var orderList = list.OrderByDescending(u => u.EventDT);
                    if (orderList != null)
                    {
                        AkitaTrackListItems = orderList.ToArray();
                    }
                }

            }
            catch (Exception ex)
            {
                ExceptionHandling("Failed to Connect method in AkitaTrackViewModel", ex);
            }
            finally
            {
                OnDataReceived?.Invoke();
            }
        }

        protected override void InitFromBundle(IMvxBundle parameters)
        {
            if (parameters.Data.ContainsKey("email"))
            {
                _email = parameters.Data["email"];
            }
            base.InitFromBundle(parameters);
        }
    }
}
