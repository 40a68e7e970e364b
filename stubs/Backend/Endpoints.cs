// Stand-in for the app's REST backend (not the real one): the endpoints ApiManager and
// FilesApiService call, on both the mobile API host and the functions host.
using System;
using System.Globalization;
using System.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.JsonPatch;
using static AlreRia.Backend.Program;
using static AlreRia.Backend.Store;

namespace AlreRia.Backend
{
    public static class Endpoints
    {
        public static void Map(WebApplication app, Store s)
        {
            void On(string verb, string path, Func<Call, IResult> handler, bool open = false) => Program.On(app, s, verb, path, handler, open);

            // Signing in and out, signing up, passwords.
            On("POST", "/api/account/login", r =>
            {
                var b = r.Req;
                var a = s.FindAccount(b.Email);
                if (a == null || a.Password == null || a.Password != b.Password)
                {
                    return Err(400, "The email or password is incorrect.");
                }
                return Json(new { a.Email, Token = s.Issue(a), AlreRiaDeviceId = s.AkitasOf(a).Select(k => k.AlreRiaDeviceId).FirstOrDefault() });
            }, true);

            // The Facebook stand-in's access token is "fb:<email>".
            On("POST", "/api/account/sn-login", r =>
            {
                var b = r.Req;
                var email = b.Sn == "fb" && b.Token != null && b.Token.StartsWith("fb:") ? b.Token.Substring(3).Trim() : null;
                if (string.IsNullOrEmpty(email) || !email.Contains("@"))
                {
                    return Err(400, "The Facebook sign-in is not valid.");
                }
                var a = s.FindAccount(email);
                if (a == null)
                {
                    a = s.AddAccount(email, email.Split('@')[0], null);
                    a.IsNew = true;
                }
                return Json(new { b.Sn, Token = s.Issue(a) });
            }, true);

            On("POST", "/api/v2/account/signup", r =>
            {
                var b = r.Req;
                if (string.IsNullOrWhiteSpace(b.Email) || string.IsNullOrEmpty(b.Password))
                {
                    return Err(400, "Email and password are required.");
                }
                if (s.FindAccount(b.Email) != null)
                {
                    return Err(409, "This email already has an account.");
                }
                var k = s.BySerial(b.AlreRiaDeviceSerialNumber);
                if (k == null || k.Owner != null)
                {
                    return Err(400, k == null ? "Unknown serial number." : "This Akita is already registered.");
                }
                var a = s.AddAccount(b.Email, b.Name, b.Password);
                k.Owner = a.Email;
                k.WifiName = b.WiFiName;
                k.WifiPassword = b.WiFiPassword;
                return Json(new { a.Email, Token = s.Issue(a), k.AlreRiaDeviceId });
            }, true);

            On("POST", "/api/account/logout", r =>
            {
                s.Tokens.Remove(r.Token);
                return Ok();
            });

            On("POST", "/api/account/reset-password", r =>
            {
                var a = s.FindAccount(r.Req.Email);
                if (a == null)
                {
                    return Err(404, "No account has this email.");
                }
                var code = Random.Shared.Next(100000, 1000000).ToString();
                s.ResetCodes[a.Email] = code;
                s.Record($"mail to {a.Email}: your password reset code is {code}");
                return Ok();
            }, true);

            On("POST", "/api/account/new-password", r =>
            {
                var b = r.Req;
                var a = s.FindAccount(b.Email);
                if (a == null || !s.ResetCodes.TryGetValue(a.Email, out var code) || code != b.Code?.Trim())
                {
                    return Err(400, "The code is not valid.");
                }
                if (string.IsNullOrEmpty(b.Password))
                {
                    return Err(400, "The password is empty.");
                }
                a.Password = b.Password;
                s.ResetCodes.Remove(a.Email);
                return Ok();
            }, true);

            On("POST", "/api/account/password", r =>
            {
                var b = r.Req;
                if (r.Me.Password != b.OldPassword)
                {
                    return Err(400, "The old password is incorrect.");
                }
                if (string.IsNullOrEmpty(b.NewPassword))
                {
                    return Err(400, "The new password is empty.");
                }
                r.Me.Password = b.NewPassword;
                return Json(new { });
            });

            // The account.
            On("GET", "/api/account/info", r => Json(s.Info(r.Me, r.BaseUrl)));

            On("POST", "/api/account", r =>
            {
                var name = r.Req.Name;
                if (string.IsNullOrWhiteSpace(name))
                {
                    return Err(400, "The name is empty.");
                }
                r.Me.Name = name.Trim();
                return Json(s.Info(r.Me, r.BaseUrl));
            });

            On("PATCH", "/api/account", r =>
            {
                r.Body<JsonPatchDocument>().ApplyTo(r.Me);
                return Json(s.Info(r.Me, r.BaseUrl));
            });

            On("GET", "/api/account/keep-alive", r => Json(new { Time = DateTime.UtcNow }));

            On("GET", "/api/account/statistics", r => Json(s.Statistics(r.Me)));

            // Terms are types 1-3; type 4 is the app rating.
            On("GET", "/api/account/terms", r => Json(s.Terms.Where(t => t.Type != 4 && !r.Me.AcceptedTerms.Contains(t.Id))));

            On("GET", "/api/account/rates", r => Json(s.Terms.Where(t => t.Type == 4 && !r.Me.AcceptedTerms.Contains(t.Id))));

            On("PUT", "/api/account/terms/{id:int}", r =>
            {
                if (!s.Terms.Any(t => t.Id == r.Id))
                {
                    return Err(404, "No such terms.");
                }
                if (!r.Me.AcceptedTerms.Contains(r.Id))
                {
                    r.Me.AcceptedTerms.Add(r.Id);
                }
                return Ok();
            });

            // Plans, subscriptions, payments, loyalty points.
            On("GET", "/api/payments/plans", r => Json(s.Plans.Where(p => p.ProductId != null).Select(p => new
            {
                p.Name,
                Id = p.ProductId,
                p.Interval,
                Amount = p.Amount.ToString(CultureInfo.InvariantCulture),
                Metadata = new { p.Name, p.Description, p.Features }
            })), true);

            On("GET", "/api/account/subscriptions", r => Json(s.Subscriptions.Where(x => Same(x.Owner, r.Me.Email)).Select(x => new
            {
                x.SubscriptionId,
                x.StartDate,
                x.EndDate,
                x.SubscriptionPlanId,
                SubscriptionPlan = s.Plan(x.SubscriptionPlanId) is Plan p ? new { p.SubscriptionPlanId, p.Name, p.Amount, p.Days } : null
            })));

            // No store can verify a purchase here, so a payment is only recorded and grants no plan.
            On("POST", "/api/account/payments", r =>
            {
                var b = r.Req;
                s.Record($"payment from {r.Me.Email}: {b.SubscriptionId} via {b.Source}, IsSuccessful={b.IsSuccessful}; not verified, no plan granted");
                return Ok();
            });

            On("POST", "/api/account/purchase", r =>
            {
                s.Record($"purchase asked by {r.Me.Email}; not verified, no plan granted");
                return Ok();
            });

            On("POST", "/api/me/loyalty-point-operations", r =>
            {
                var operation = r.Req.Name;
                if (operation == "earn")
                {
                    r.Me.LoyaltyPoints++;
                }
                else if (operation == "use" && r.Me.LoyaltyPoints > 0)
                {
                    r.Me.LoyaltyPoints--;
                }
                else
                {
                    return Err(400, operation == "use" ? "There are no loyalty points to use." : "Unknown loyalty operation.");
                }
                return Ok();
            });

            // Service provider.
            On("POST", "/api/account/callServiceProvider", r =>
            {
                s.Record($"service provider call asked by {r.Me.Email}");
                return Ok();
            });

            On("POST", "/api/account/callServiceProvider/{id:int}", r =>
            {
                if (!s.AlertsOf(r.Me).Any(a => a.AlertId == r.Id))
                {
                    return Err(404, "No such alert.");
                }
                s.Record($"service provider call asked by {r.Me.Email} for alert {r.Id}");
                return Ok();
            });

            // Alerts.
            On("GET", "/api/account/alerts", r =>
            {
                var status = r.Query("status");
                return Json(s.AlertsOf(r.Me).Where(a => string.IsNullOrEmpty(status) || a.Status == int.Parse(status)).Select(s.AlertDto));
            });

            On("GET", "/api/account/alerts/system", r => Json(s.AlertsOf(r.Me).Where(a => s.TypeOf(a)?.IsSystem == true).Select(s.AlertDto)));

            On("POST", "/api/account/alerts/{id:int}/{action}", r =>
            {
                var alert = s.AlertsOf(r.Me).FirstOrDefault(a => a.AlertId == r.Id);
                if (alert == null)
                {
                    return Err(404, "No such alert.");
                }
                switch (((string)r.Context.Request.RouteValues["action"]).ToLowerInvariant())
                {
                    case "ignore": alert.Status = 2; break;
                    case "unignore": alert.Status = 0; break;
                    case "archive": alert.Status = 3; break;
                    case "like": alert.Likes++; break;
                    case "dislike": alert.Dislikes++; break;
                    default: return Err(404, "No such endpoint");
                }
                return Ok();
            });

            On("POST", "/api/account/alerts/rescan", r =>
            {
                s.Record($"rescan of the home network asked by {r.Me.Email}");
                return Ok();
            });

            On("PUT", "/api/account/alertcollections/is-shown", r =>
            {
                var ids = r.Body<string[]>() ?? new string[0];
                foreach (var alert in s.AlertsOf(r.Me).Where(a => ids.Contains(a.AlertId.ToString())))
                {
                    alert.Shown = true;
                }
                return Ok();
            });

            // IoT devices.
            On("GET", "/api/account/devices", r =>
            {
                var archived = Same(r.Query("isarchived"), "true");
                return Json(s.DevicesOf(r.Me).Where(d => d.IsArchived == archived).Select(s.DeviceDto));
            });

            IResult ChangeDevice(Call r, Action<Device> change)
            {
                var device = s.DevicesOf(r.Me).FirstOrDefault(d => d.DeviceId == r.Id);
                if (device == null)
                {
                    return Err(404, "No such device.");
                }
                change(device);
                return Ok();
            }

            On("DELETE", "/api/account/devices/{id:int}", r => ChangeDevice(r, d => d.IsArchived = true));

            On("PATCH", "/api/account/devices/{id:int}", r => ChangeDevice(r, d => r.Body<JsonPatchDocument>().ApplyTo(d)));

            // A photo that names an unknown device earns a loyalty point.
            On("POST", "/api/account/unknown-devices/{id:int}/photos", r =>
            {
                if (r.FileName == null)
                {
                    return Err(400, "No photo was sent.");
                }
                return ChangeDevice(r, d =>
                {
                    r.Form.TryGetValue("Model", out var model);
                    r.Form.TryGetValue("Link", out var link);
                    s.Record($"photo of device {d.DeviceId} from {r.Me.Email}: {r.FileName} ({r.FileSize} bytes), Model={model}, Link={link}");
                    r.Me.LoyaltyPoints++;
                });
            });

            On("POST", "/api/account/scan-logs", r =>
            {
                s.Record($"scan log from {r.Me.Email}: {r.FileName} ({r.FileSize} bytes)");
                return Ok();
            });

            // Akita devices.
            On("GET", "/api/account/alreRiaDevices", r => Json(s.AkitasOf(r.Me).Select(s.AkitaDto)));

            On("POST", "/api/v2/account/AlreRiaDevices", r =>
            {
                var k = s.BySerial(r.Req.AlreRiaDeviceSerialNumber);
                if (k == null || (k.Owner != null && !Same(k.Owner, r.Me.Email)))
                {
                    return Err(400, k == null ? "Unknown serial number." : "This Akita is already registered.");
                }
                k.Owner = r.Me.Email;
                r.Me.IsNew = false;
                return Json(new { alreRiaDeviceId = k.AlreRiaDeviceId });
            });

            On("GET", "/api/v2/account/AlreRiaDevices/{id:int}/state", r =>
            {
                var k = s.AkitasOf(r.Me).FirstOrDefault(x => x.AlreRiaDeviceId == r.Id);
                if (k == null)
                {
                    return Err(404, "No such Akita.");
                }
                k.Polls++;
                if (k.Networks.Count == 0 || k.Polls <= k.ReportsAfterPolls)
                {
                    return Err(404, "The Akita has not reported yet.");
                }
                if (k.ActivatedAt != null)
                {
                    r.Context.Response.Headers["X-Connected"] = "true";
                }
                return Json(k.Networks);
            });

            On("GET", "/api/account/AlreRiaDevices/{id:int}/stats", r =>
            {
                var k = s.AkitasOf(r.Me).FirstOrDefault(x => x.AlreRiaDeviceId == r.Id);
                if (k == null)
                {
                    return Err(404, "No such Akita.");
                }
                var open = s.AlertsOf(r.Me).Where(a => a.AlreRiaDeviceId == k.AlreRiaDeviceId && a.Status == 0).ToList();
                return Json(new
                {
                    State = k.State == 1 || k.State == 2 ? "ON" : "OFF",
                    k.InternetQuality,
                    k.WiFiQuality,
                    Risks = new { Critical = open.Count(a => a.Severity == 3), High = open.Count(a => a.Severity == 2), Medium = open.Count(a => a.Severity == 1) }
                });
            });

            On("GET", "/api/account/AlreRiaDeviceLogs", r =>
            {
                var k = s.AkitasOf(r.Me).FirstOrDefault(x => Same(x.MacAddress, r.Query("macAddress")));
                return k == null ? Err(404, "No such Akita.") : Json(k.Logs);
            });

            On("GET", "/api/account/AlreRiaDevices/WifiSettings", r =>
            {
                var k = s.AkitasOf(r.Me).FirstOrDefault(x => x.AlreRiaDeviceId.ToString() == r.Query("alreRiaDeviceId"));
                if (k == null)
                {
                    return Err(404, "No such Akita.");
                }
                return Json(new { k.WifiName, WiFiState = k.IsWiFiFailed == true || k.WifiName == null ? 0 : 1, Bssid = k.WiFiBssid });
            });

            // The Akita joins the network it is given: it is activated and reports what it sees.
            On("POST", "/api/account/AlreRiaDevices/WifiSettings", r =>
            {
                var b = r.Req;
                var k = s.AkitasOf(r.Me).FirstOrDefault(x => x.AlreRiaDeviceId == b.AlreRiaDeviceId);
                if (k == null)
                {
                    return Err(404, "No such Akita.");
                }
                k.WifiName = b.Name;
                k.WifiPassword = b.Password;
                k.WiFiBssid = b.Bssid;
                k.IsWiFiFailed = false;
                k.State = 1;
                k.ActivatedAt = k.ActivatedAt ?? DateTime.UtcNow;
                k.ReportsAfterPolls = 0;
                return Json(new { });
            });

            On("POST", "/api/v2/account/setAlreRiaDevice", r =>
            {
                var b = r.Req;
                var k = s.AkitasOf(r.Me).FirstOrDefault(x => Same(x.SerialNumber, b.SerialNumber));
                if (k == null)
                {
                    return Err(400, "Unknown serial number.");
                }
                k.WifiName = b.WifiName;
                k.WifiPassword = b.WifiPassword;
                k.Location = b.Location;
                k.State = 1;
                k.ActivatedAt = k.ActivatedAt ?? DateTime.UtcNow;
                return Json(s.AkitaDto(k));
            });

            // Functions host and lists.
            On("GET", "/api/trafficReport/Sources", r =>
            {
                var report = s.TrafficReports.FirstOrDefault(t => Same(t.MacAddress, r.Query("mac")));
                if (report == null)
                {
                    return Err(404, "No traffic report for this MAC address.");
                }
                var hours = int.TryParse(r.Query("lastXHours"), out var h) ? h : 5;
                var now = DateTime.UtcNow;
                return Json(new { report.MacAddress, WindowStart = now.AddHours(-hours).ToString("s"), WindowEnd = now.ToString("s"), report.TrafficStatistics });
            }, true);

            On("POST", "/api/scan-public-ips", r =>
            {
                s.Record("scan of public IPs asked for " + r.Req.Email);
                return Ok();
            }, true);

            On("GET", "/api/black-lists/ip-ports", r => Json(s.BlackPorts), true);

            On("GET", "/api/parcels", r => Json(s.Parcels.Where(p => Same((string)p["Email"], r.Query("email")))), true);
        }
    }
}
