/*
 * Shows a list of ways to earn loyalty points. Start checks connectivity, shows a loading
 * indicator and calls GetPartners. GetPartners fills EarnLoyalitiList with two fixed entries,
 * raises OnPartners so the view can render them, and then hides the indicator.
 */
using System;
using System.Windows.Input;
using AlreRia.Core.Api;
using AlreRia.Core.Api.Models;
using AlreRia.Core.Data;
using AlreRia.Core.Services;
using MvvmCross.Core.ViewModels;
using System.Collections.Generic;

namespace AlreRia.Core.ViewModels
{
	public class EarnLoyalitiViewModel : BaseViewModel
	{
		private readonly IApiManager _apiManager;
		private readonly ILocalizationService _localizationService;
		private readonly ILogglyService _logglyService;
		/// <summary>
		/// Stays null until GetPartners runs, so the view should read it only after OnPartners
		/// fires.
		/// </summary>
		public List<EarnLoyaliti> EarnLoyalitiList;
		public Action OnPartners;


        public IAccountInfoData AccountInfoData { get; set; }

        public ICommand CloseCommand
		{
			get { return new MvxCommand(BackToMenu); }
		}

		public EarnLoyalitiViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager,
			ILocalizationService localizationService, IAccountInfoData accountInfoData, ILogglyService logglyService, ILogService logService, IMixpanelService mixpanelService) : base(logService, messageService, loadingService, mixpanelService)
		{
			_apiManager = apiManager;
			_localizationService = localizationService;
			// The `as` cast yields null when the injected object is not the concrete
			// AccountInfoData type.
			AccountInfoData = accountInfoData as AccountInfoData;
			_logglyService = logglyService;

		}

		public override void Start()
		{
			base.Start();

            // When offline it returns before the loading indicator appears, so the list stays null
            // and OnPartners never fires.
            if (!IsConnected(true)) return;

			_loadingService.Show(_localizationService.GetValue(LOADING));

			GetPartners();
		}

		public void GotoIotDevices()
		{
			ShowViewModel<IotDevicesViewModel>();
		}

		/// <summary>
		/// There is no await inside, so this runs to completion synchronously within Start.
		/// </summary>
		private async void GetPartners()
		{
			EarnLoyalitiList = new List<EarnLoyaliti>();
			// Each entry is given this view model instance.
			EarnLoyalitiList.Add(new EarnLoyaliti(this){ Task = "Unk vendor1", Descriprion = "Description1", Points = 1 });
			EarnLoyalitiList.Add(new EarnLoyaliti(this){ Task = "Unk vendor2", Descriprion = "Description2", Points = 2 });


			// The view is notified while the indicator is still visible, and the indicator is
			// hidden afterwards.
			OnPartners?.Invoke();
			_loadingService.Hide();
		}
	}
}
