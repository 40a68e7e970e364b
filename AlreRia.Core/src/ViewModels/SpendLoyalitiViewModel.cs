/*
 * Shows a list of ways to spend loyalty points. Start tracks the screen, checks connectivity,
 * shows a loading indicator and calls GetPartners. GetPartners fills SpendLoyalitiList with two
 * fixed entries, raises OnPartners for the view and hides the indicator.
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
	public class SpendLoyalitiViewModel : BaseViewModel
	{
		private readonly IApiManager _apiManager;
		private readonly ILocalizationService _localizationService;
		private readonly ILogglyService _logglyService;

		public IAccountInfoData AccountInfoData { get; set; }

		/// <summary>
		/// Stays null until GetPartners runs, so the view should read it only after OnPartners
		/// fires.
		/// </summary>
		public List<SpendLoyaliti> SpendLoyalitiList;
		public Action OnPartners;

		public ICommand CloseCommand
		{
			get { return new MvxCommand(BackToMenu); }
		}

		public SpendLoyalitiViewModel(ILoadingService loadingService, IMessageService messageService, IApiManager apiManager,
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
			// Tracking happens before the connectivity check, so it is recorded even when offline.
			_mixpanelService.Track("SpendLoyalitiView", new Dictionary<string, string> { { "SpendLoyalitiViewModel", "Start" } });

			// When offline the list is never built and OnPartners is not raised.
			if (!IsConnected(true)) return;

			_loadingService.Show(_localizationService.GetValue(LOADING));

			GetPartners();
		}

		/// <summary>
		/// There is no await inside, so this completes synchronously within Start.
		/// </summary>
		private async void GetPartners()
		{
			SpendLoyalitiList = new List<SpendLoyaliti>();
			// Benefit holds a percentage as text, and UsePoint starts empty.
			SpendLoyalitiList.Add(new SpendLoyaliti { BrandImage = "LifX", Benefit = "10%", Points = 1, UsePoint = "" });
			SpendLoyalitiList.Add(new SpendLoyaliti { BrandImage = "Plume", Benefit = "15%", Points = 2, UsePoint = "" });

			// The view is notified before the indicator is hidden.
			OnPartners?.Invoke();
			_loadingService.Hide();
		}
	}
}
