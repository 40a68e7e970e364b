/*
 * Wraps one alert record for a risk list. It holds the text shown for who handled the alert and
 * exposes commands that pass the alert's id to the parent RisksViewModel for calling a service
 * provider, ignoring or archiving. Each command does nothing when the alert has no id.
 */
using AlreRia.Core.Api.Models;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.ViewModels;
using MvvmCross.Core.ViewModels;
using System.Windows.Input;
using AlreRia.Core.Data;

namespace AlreRia.Core.Models
{
    public class AlertModel
    {
        private readonly RisksViewModel _parent;

        public AlertDto Dto { get; set; }
        public bool IsSubscribe { get; set; }
        public IAccountInfoData AccountInfoData { get; set; }

        public string HandledByText { get; set; }
        public string StatusText { get; set; }

        /// <summary>
        /// HandledByText is chosen in order: "Solved" when there is no handling user, otherwise
        /// "Handled by " plus the user name. An alert with Ignore status then overrides either text
        /// with "Ignored".
        /// </summary>
        public AlertModel(AlertDto dto, RisksViewModel parent, IAccountInfoData accountInfoData)
        {
            _parent = parent;
            Dto = dto;
            // The as-cast leaves AccountInfoData null when the injected object is not the concrete
            // AccountInfoData type.
            AccountInfoData = accountInfoData as AccountInfoData;

            HandledByText = Dto.HandledByUser == null ? "Solved" : "Handled by " + Dto.HandledByUser.UserName;
            if(dto.Status == AlertStatus.Ignore)
            {
                HandledByText = "Ignored";
            }
        }

        /// <summary>
        /// The expression-bodied getter builds a new command object each time the property is read.
        /// </summary>
        public ICommand CallServiceProviderCommand => new MvxCommand(() =>
        {
            if (Dto.AlertId != null)
            {
                _parent.PrepareToCallServiceProvider(Dto.AlertId.Value);
            }
        
        });
        public ICommand IgnoreRiskCommand => new MvxCommand(() =>
        {
            // Ignore is only forwarded while the alert is neither already ignored nor archived.
            if (Dto.Status != AlertStatus.Ignore
                && Dto.Status != AlertStatus.Archive
                && Dto.Status != AlertStatus.Ignore)
            {
                if (Dto.AlertId != null)
                {
                    _parent.IgroreRisk(Dto.AlertId.Value);
                }
            }
        });
        public ICommand ArchiveRiskCommand => new MvxCommand(() =>
        {
            if (Dto.AlertId != null)
            {
                _parent.ArchiveRisk(Dto.AlertId.Value);
            }
        });
        /// <summary>
        /// Compares against the nullable id, so an alert without an id never equals any number.
        /// </summary>
        public bool Equals(int id) => Dto.AlertId == id;
    }
}
