// Stand-in for the app's REST backend (not the real one): its in-memory state, loaded from seed.json,
// and the shapes of the replies the app reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AlreRia.Backend
{
    public class Store
    {
        public List<Account> Accounts { get; set; } = new List<Account>();
        public List<Akita> Akitas { get; set; } = new List<Akita>();
        public List<Device> Devices { get; set; } = new List<Device>();
        public List<AlertType> AlertTypes { get; set; } = new List<AlertType>();
        public List<Alert> Alerts { get; set; } = new List<Alert>();
        public List<Term> Terms { get; set; } = new List<Term>();
        public List<Plan> Plans { get; set; } = new List<Plan>();
        public List<Subscription> Subscriptions { get; set; } = new List<Subscription>();
        public List<TrafficReport> TrafficReports { get; set; } = new List<TrafficReport>();
        public JArray BlackPorts { get; set; } = new JArray();
        public List<JObject> Parcels { get; set; } = new List<JObject>();

        // Kept by the calls.
        public readonly Dictionary<string, Account> Tokens = new Dictionary<string, Account>();
        public readonly Dictionary<string, string> ResetCodes = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        public readonly List<string> Journal = new List<string>();

        public static Store Load(string path)
        {
            return JsonConvert.DeserializeObject<Store>(File.ReadAllText(path));
        }

        public static bool Same(string a, string b) => string.Equals(a, b, StringComparison.OrdinalIgnoreCase);

        /// <summary>
        /// Keeps a line of what a call asked for and writes it to the log.
        /// </summary>
        public void Record(string line)
        {
            Journal.Add(line);
            Console.WriteLine("[backend] " + line);
        }

        public string Issue(Account account)
        {
            var token = Guid.NewGuid().ToString("N");
            Tokens[token] = account;
            return token;
        }

        public Account FindAccount(string email) => Accounts.FirstOrDefault(a => Same(a.Email, email?.Trim()));

        public Account AddAccount(string email, string name, string password)
        {
            var account = new Account { Email = email.Trim(), Name = name, Password = password, UserId = Guid.NewGuid().ToString(), Roles = new[] { "Customer" }, AllowPushNotifications = true };
            Accounts.Add(account);
            return account;
        }

        public Akita BySerial(string serial) => Akitas.FirstOrDefault(k => Same(k.SerialNumber, serial?.Trim()));

        public IEnumerable<Akita> AkitasOf(Account a) => Akitas.Where(k => Same(k.Owner, a.Email));

        public IEnumerable<Device> DevicesOf(Account a) => Devices.Where(d => Same(d.Owner, a.Email));

        public IEnumerable<Alert> AlertsOf(Account a) => Alerts.Where(x => AkitasOf(a).Any(k => k.AlreRiaDeviceId == x.AlreRiaDeviceId));

        public Plan Plan(int id) => Plans.FirstOrDefault(p => p.SubscriptionPlanId == id);

        public AlertType TypeOf(Alert a) => AlertTypes.FirstOrDefault(t => t.AlertTypeId == a.AlertTypeId);

        public object Info(Account a, string host)
        {
            var sub = Subscriptions.FirstOrDefault(x => Same(x.Owner, a.Email));
            return new
            {
                Host = host,
                User = new { a.Name, a.Email, a.AllowPushNotifications },
                a.Name,
                WiFiFailedDevices = AkitasOf(a).Where(k => k.IsWiFiFailed == true).Select(k => k.MacAddress).ToArray(),
                a.IsNew,
                a.IsProtected,
                a.AllowRescan,
                a.Image,
                a.UserId,
                a.Roles,
                a.AkitaLastStateOffAt,
                a.LoyaltyPoints,
                a.ServiceProviderId,
                ServiceProvider = a.ServiceProviderId == null ? null : new { a.ServiceProviderId, Name = a.ServiceProviderName },
                ActiveSubscription = sub == null ? null : new
                {
                    SubscriptionId = sub.SubscriptionId.ToString(),
                    a.UserId,
                    SubscriptionPlanId = sub.SubscriptionPlanId.ToString(),
                    SubscriptionPlan = Plan(sub.SubscriptionPlanId)?.Name,
                    StartDate = sub.StartDate.ToString("s"),
                    EndDate = sub.EndDate?.ToString("s")
                }
            };
        }

        public object Statistics(Account a)
        {
            var open = AlertsOf(a).Where(x => x.Status == 0).ToList();
            return new
            {
                AlertsNumber = open.Count,
                NewAlertsNumber = open.Count(x => !x.Shown),
                DevicesNumber = DevicesOf(a).Count(d => !d.IsArchived),
                AlreRiaDevicesNumber = AkitasOf(a).Count()
            };
        }

        public object AkitaDto(Akita k)
        {
            return new
            {
                k.AlreRiaDeviceId, k.MacAddress, k.Name, k.SerialNumber, k.Version, k.State, k.Vendor,
                k.WifiName, k.WiFiBssid, k.ActivatedAt, k.IsWiFiFailed, k.Location
            };
        }

        /// <summary>
        /// A device seen on the home network without a given Akita is shown with the owner's first
        /// Akita.
        /// </summary>
        public object DeviceDto(Device d)
        {
            var akita = Akitas.FirstOrDefault(k => k.AlreRiaDeviceId == d.AlreRiaDeviceId) ?? Akitas.FirstOrDefault(k => Same(k.Owner, d.Owner));
            return new
            {
                d.DeviceId, d.MacAddress, d.Name, d.DeviceName, d.AlreRiaDeviceId, d.State, d.Ip, d.IsGateway, d.IsArchived, d.Interface,
                Vendor = d.Vendor == null ? null : new { Name = d.Vendor, DeviceType = new { d.DeviceTypeId, d.IsManageable } },
                AlreRiaDevice = akita == null ? null : AkitaDto(akita)
            };
        }

        public object AlertDto(Alert a)
        {
            var akita = Akitas.FirstOrDefault(k => k.AlreRiaDeviceId == a.AlreRiaDeviceId);
            var device = Devices.FirstOrDefault(d => d.DeviceId == a.DeviceId);
            return new
            {
                a.AlertId, a.Date, a.LastAlertArrivedAt, a.Message, a.Status, a.Severity, a.Counter, a.Country,
                a.DeviceId, a.AlreRiaDeviceId, a.AlertTypeId,
                HandledByUser = a.HandledBy == null ? null : new { UserName = a.HandledBy },
                AlertType = TypeOf(a),
                Device = device == null ? null : new { device.DeviceId, device.Name, device.MacAddress, Vendor = new { Name = device.Vendor } },
                AlreRiaDevice = new { akita.AlreRiaDeviceId, akita.Name, akita.SerialNumber, akita.MacAddress }
            };
        }
    }

    public class Account
    {
        public string Email { get; set; }
        public string Password { get; set; }
        public string Name { get; set; }
        public string UserId { get; set; }
        public string Image { get; set; }
        public string[] Roles { get; set; }
        public bool IsNew { get; set; }
        public bool IsProtected { get; set; }
        public bool AllowRescan { get; set; }
        public bool AllowPushNotifications { get; set; }
        public int LoyaltyPoints { get; set; }
        public int? ServiceProviderId { get; set; }
        public string ServiceProviderName { get; set; }
        public DateTime? AkitaLastStateOffAt { get; set; }
        public string MobileAppVersion { get; set; }
        public string MobileDevicePlatform { get; set; }
        public List<int> AcceptedTerms { get; set; } = new List<int>();
    }

    /// <summary>
    /// An Akita; Owner is the account's email, null while no account has registered it. Its
    /// Networks are reported from the poll after ReportsAfterPolls polls of its state, or at once
    /// after its Wi-Fi has been set.
    /// </summary>
    public class Akita
    {
        public int AlreRiaDeviceId { get; set; }
        public string Owner { get; set; }
        public string SerialNumber { get; set; }
        public string MacAddress { get; set; }
        public string Name { get; set; }
        public string Vendor { get; set; }
        public string Version { get; set; }
        public int State { get; set; }
        public DateTime? ActivatedAt { get; set; }
        public string Location { get; set; }
        public string WifiName { get; set; }
        public string WifiPassword { get; set; }
        public string WiFiBssid { get; set; }
        public bool? IsWiFiFailed { get; set; }
        public List<Network> Networks { get; set; } = new List<Network>();
        public int ReportsAfterPolls { get; set; }
        public int Polls { get; set; }
        public string InternetQuality { get; set; }
        public string WiFiQuality { get; set; }
        public JArray Logs { get; set; } = new JArray();
    }

    public class Network
    {
        public string Ssid { get; set; }
        public int Signal { get; set; }
        public string Bssid { get; set; }
    }

    public class Device
    {
        public int DeviceId { get; set; }
        public string Owner { get; set; }
        public int? AlreRiaDeviceId { get; set; }
        public string MacAddress { get; set; }
        public string Name { get; set; }
        public string DeviceName { get; set; }
        public string Ip { get; set; }
        public int State { get; set; }
        public bool IsArchived { get; set; }
        public bool IsGateway { get; set; }
        public int? Interface { get; set; }
        public string Vendor { get; set; }
        public int DeviceTypeId { get; set; }
        public bool IsManageable { get; set; }
    }

    public class AlertType
    {
        public int AlertTypeId { get; set; }
        public string Name { get; set; }
        public int Severity { get; set; }
        public bool IsSystem { get; set; }
        public string Link { get; set; }
        public string LearnLink { get; set; }
        public string HowToFix { get; set; }
        public string LearnText { get; set; }
        public string Tag { get; set; }
    }

    public class Alert
    {
        public int AlertId { get; set; }
        public int AlreRiaDeviceId { get; set; }
        public int? DeviceId { get; set; }
        public int AlertTypeId { get; set; }
        public int Severity { get; set; }
        public int Status { get; set; }
        public int Counter { get; set; }
        public string Message { get; set; }
        public string Country { get; set; }
        public string HandledBy { get; set; }
        public DateTime Date { get; set; }
        public DateTime LastAlertArrivedAt { get; set; }
        public bool Shown { get; set; }
        public int Likes { get; set; }
        public int Dislikes { get; set; }
    }

    /// <summary>
    /// Type 1 EULA, 2 terms of use, 3 privacy policy, 4 the app rating asked for by api/account/rates.
    /// </summary>
    public class Term
    {
        public int Id { get; set; }
        public int Type { get; set; }
        public string Content { get; set; }
    }

    /// <summary>
    /// A plan; those with a ProductId are offered in the store (api/payments/plans).
    /// </summary>
    public class Plan
    {
        public int SubscriptionPlanId { get; set; }
        public string Name { get; set; }
        public float Amount { get; set; }
        public int Days { get; set; }
        public string ProductId { get; set; }
        public string Interval { get; set; }
        public string Description { get; set; }
        public string[] Features { get; set; }
    }

    public class Subscription
    {
        public int SubscriptionId { get; set; }
        public string Owner { get; set; }
        public int SubscriptionPlanId { get; set; }
        public DateTime StartDate { get; set; }
        public DateTime? EndDate { get; set; }
    }

    public class TrafficReport
    {
        public string MacAddress { get; set; }
        public JArray TrafficStatistics { get; set; } = new JArray();
    }
}
