/*
 * Exercises the sign-in, password-reset, sign-up and terms screens end to end through AppSession.
 * Each test opens a session, runs scripted steps with Do (taps, typing, dialog buttons, scans,
 * Wi-Fi and Facebook answers) and waits with AppSession.Until for the top screen or a dialog text
 * to settle. It then checks both the UI (top activity name, view text, visibility) and the backend
 * store (tokens, accounts, reset codes, devices). The private helpers script the shared openings,
 * so each step begins from a known screen, and each dialog is closed before the next step, so
 * Message always reads the current one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.App;
using Android.Views;
using AlreRia.Backend;
using AlreRia.Droid.Views;
using Xunit;

namespace AlreRia.Tests
{
    /// <summary>New accounts and their way in: Facebook (J2), password reset (J4), sign-up (J6), terms (J7).</summary>
    public class AccountTests
    {
        /// <summary>The message of the dialog on top, null while none is open.</summary>
        private static string Message(AppSession app)
        {
            // The as cast gives null when the view is missing or is not a TextView. This lets a
            // wait tell "no dialog" (null) apart from a dialog with an empty message (""), which
            // the taken-email test relies on.
            return (app.Find("alertMessageTextView") as Android.Widget.TextView)?.Text;
        }

        private static bool Shown(AppSession app, string id)
        {
            // A missing view makes Visibility null, and null never equals Visible, so an absent
            // view counts as hidden.
            return app.Find(id)?.Visibility == ViewStates.Visible;
        }

        /// <summary>
        /// The Facebook answer carries ann's address, and success is judged by Home on top plus a
        /// store token whose account has that email.
        /// </summary>
        [Fact]
        public void FacebookSignInOfAnExistingAccountReachesHome()
        {
            using (var app = new AppSession())
            {
                app.Do("tap fbViewButton", "facebook ann@test.example");
                AppSession.Until(() => app.Top == "HomeView");
                Assert.Contains(app.Store.Tokens.Values, a => a.Email == "ann@test.example");
            }
        }

        [Fact]
        public void CancelledOrFailedFacebookSignInHidesTheSpinnerAndSignsNobodyIn()
        {
            using (var app = new AppSession())
            {
                // The spinner must be up right after the tap, before any Facebook answer arrives.
                // The bare facebook step answers with no account and the next answers with the
                // text No network; both must drop the spinner, keep the login page on top and
                // create no token.
                app.Do("tap fbViewButton");
                Assert.True(Shown(app, "spinner"));
                app.Do("facebook");
                Assert.False(Shown(app, "spinner"));
                app.Do("tap fbViewButton", "facebook No network");
                Assert.False(Shown(app, "spinner"));
                Assert.Equal("LoginPageView", app.Top);
                Assert.Empty(app.Store.Tokens);
            }
        }

        /// <summary>Opens the reset dialogs and has the code sent to ann.</summary>
        private static void AskForCode(AppSession app)
        {
            // Opens the email login screen, then its reset dialog, and types ann's address. After
            // the sent-code notice appears it is closed with its button, so the caller's next
            // typing goes into the following input dialog.
            app.Do("tap LoginEmailButton", "tap loginWithEmail", "type android:custom ann@test.example", "dialog OK");
            AppSession.Until(() => Message(app) == "A code has been sent to your email");
            app.Do("tap textViewMessageButton1");
        }

        [Fact]
        public void ResetPasswordWithTheMailedCodeAndSignInWithTheNewOne()
        {
            using (var app = new AppSession())
            {
                AskForCode(app);
                // The code is read from the store's ResetCodes, so it is exactly what the backend
                // issued for ann. The second typed value is the new password.
                app.Do("type android:custom " + app.Store.ResetCodes["ann@test.example"], "dialog OK", "type android:custom fresh77", "dialog OK");
                AppSession.Until(() => Message(app) == "Your password was successfully changed");
                // Closing the success notice and signing in must reach Home, and the store must
                // now hold fresh77.
                app.Do("tap textViewMessageButton1", "tap LoginButton");
                AppSession.Until(() => app.Top == "HomeView");
                Assert.Equal("fresh77", app.Store.FindAccount("ann@test.example").Password);
            }
        }

        [Fact]
        public void AResetCodeForAnUnknownEmailSaysWhy()
        {
            using (var app = new AppSession())
            {
                // Same opening as AskForCode, but with an address that has no account; the
                // backend's refusal text is shown as the dialog message.
                app.Do("tap LoginEmailButton", "tap loginWithEmail", "type android:custom nobody@test.example", "dialog OK");
                AppSession.Until(() => Message(app) == "No account has this email.");
            }
        }

        [Fact]
        public void ResetCodeChecksComeBeforeTheRequestAndAWrongCodeChangesNothing()
        {
            using (var app = new AppSession())
            {
                AskForCode(app);
                // "short" has 5 characters, one under the minimum of 6. The length message is
                // already on screen with no wait, so this check runs before any request is sent.
                app.Do("type android:custom 000", "dialog OK", "type android:custom short", "dialog OK");
                Assert.Equal("Password must be at least 6 characters", app.Text("alertMessageTextView"));
                app.Do("tap textViewMessageButton1");
                // The view model is read on the UI thread. The cast throws unless
                // LoginWithEmailView is the top activity.
                var model = AndroidHost.Run(() => ((LoginWithEmailView)AndroidHost.TopActivity).ViewModel);
                // Empty code, empty password, and a wrong code with a valid password: the first
                // two must fail with their own message, and the third only after the backend
                // refuses it.
                foreach (var (code, password, message) in new[] { ("", "fresh77", "Code is empty"), ("000", "", "Password is empty"),
                    ("000", "fresh77", "Your password has not been changed") })
                {
                    // Setting the fields and calling SendNewPassword on the UI thread skips the
                    // dialogs. Each message is awaited and closed, so the next case starts with no
                    // dialog open.
                    AndroidHost.Run(() =>
                    {
                        model.Code = code;
                        model.Password = password;
                        model.SendNewPassword();
                    });
                    AppSession.Until(() => Message(app) == message);
                    app.Do("tap textViewMessageButton1");
                }
                // After every failed attempt ann still has the password the session started with.
                Assert.Equal("secret1", app.Store.FindAccount("ann@test.example").Password);
            }
        }

        /// <summary>Opens sign-up on the phone's Wi-Fi and waits until the screen has read it.</summary>
        private static void OpenSignUp(AppSession app, string wifi)
        {
            // The Wi-Fi is set before the tap, so the screen reads it on opening. The wait ends
            // once tvWifi shows its "(" label or a warning dialog is up.
            app.Do("wifi " + wifi, "tap SignUpButton");
            AppSession.Until(() => app.Text("tvWifi").Contains("(") || Message(app) != null);
        }

        /// <summary>Fills a valid form for T-13.</summary>
        private static void FillSignUp(AppSession app, string email = "cat@test.com", string serial = "T-13")
        {
            // The defaults pass every check of the sign-up form: a scanned serial, a valid email,
            // a name, two equal 6-character passwords, and the terms switch ticked.
            app.Do("tap barCode", "scan " + serial, "type etEmail " + email, "type txtName Cat", "type etAkitaPassword cat123",
                "type etAkitaPassword2 cat123", "tap eulAgreeswitch");
        }

        [Fact]
        public void SignUpWithTheScannedSerialAndTheWifiOpensTheOnboardingVideo()
        {
            using (var app = new AppSession())
            {
                OpenSignUp(app, "CatNet");
                FillSignUp(app);
                Assert.Equal("Use your current Wi-Fi(CatNet)", app.Text("tvWifi"));
                Assert.Equal("T-13", app.Text("etAkitaNumber"));
                // Next asks for the password of the Wi-Fi read on opening. Confirming it signs up,
                // opens the video and stores cat as owner of T-13 with both Wi-Fi values.
                app.Do("tap nextButton");
                Assert.Equal("Enter password for CatNet", app.Text("alertMessageTextView"));
                app.Do("type edPassword wifi-secret", "tap textViewMessageButton1");
                AppSession.Until(() => app.Top == "LearnVideoView");
                var akita = app.Store.BySerial("T-13");
                Assert.Equal(("cat@test.com", "CatNet", "wifi-secret"), (akita.Owner, akita.WifiName, akita.WifiPassword));
            }
        }

        [Fact]
        public void SignUpValidationShowsTheFirstBrokenRuleInOrder()
        {
            using (var app = new AppSession())
            {
                OpenSignUp(app, "CatNet");
                // Drains earlier toasts, so only the toasts of the Next taps below are collected.
                AndroidHost.TakeToasts();
                // Each round taps Next, collects its toast, then repairs one field, so the n-th
                // message is the first rule broken before the n-th fix. For example, with the
                // serial set but email empty the toast is "Invalid email". "cat@test" still fails
                // it, "cat12" still fails the 6-character rule, and the last round fails only the
                // match check.
                var fixes = new[] { "type etAkitaNumber T-13", "type etEmail cat@test", "type etEmail cat@test.com", "type txtName Cat",
                    "type etAkitaPassword cat12", "type etAkitaPassword cat123", "type etAkitaPassword2 cat123" };
                var messages = new List<string>();
                foreach (var fix in fixes)
                {
                    app.Do("tap nextButton");
                    messages.AddRange(AndroidHost.TakeToasts());
                    app.Do(fix);
                }
                Assert.Equal(new[] { "Serial number can not be empty", "Invalid email", "Invalid email", "Name can not be empty",
                    "Password must be at least 6 characters", "Password must be at least 6 characters", "Passwords do not match" }, messages);
                // With every field valid but the terms switch never ticked, Next opens the terms
                // dialog instead of signing up. No account is created.
                app.Do("tap nextButton");
                Assert.Equal("Please review and approve the terms", app.Text("alertMessageTextView"));
                Assert.Null(app.Store.FindAccount("cat@test.com"));
            }
        }

        [Fact]
        public void SignUpWithATakenEmailSaysSoAndOtherFailuresAskToCheckTheSerial()
        {
            using (var app = new AppSession(seed: s => s.AddAccount("cat@test.com", "Cat", "cat123")))
            {
                OpenSignUp(app, "CatNet");
                FillSignUp(app);
                // Next, then the Wi-Fi password dialog is confirmed unfilled. The wait for ""
                // picks the dialog whose message is empty, since the reason is in its title.
                app.Do("tap nextButton", "tap textViewMessageButton1");
                AppSession.Until(() => Message(app) == "");
                Assert.Equal("User already exists", app.Text("alertTitle"));
                // A free email with an unknown serial fails differently. The device T-13 stays
                // unowned and sign-up stays on top.
                app.Do("tap textViewMessageButton1", "type etEmail dog@test.com", "type etAkitaNumber T-99", "tap nextButton", "tap textViewMessageButton1");
                AppSession.Until(() => Message(app) == "Check the device's serial number and try again");
                Assert.Equal("Unknown serial number.", app.Text("alertTitle"));
                Assert.Null(app.Store.BySerial("T-13").Owner);
                Assert.Equal("SignUpView", app.Top);
            }
        }

        /// <summary>
        /// The first Wi-Fi is one the screen answers with the 5 GHz warning and an empty label.
        /// With no Wi-Fi, there is no dialog and the not-connected sentence goes into the label
        /// instead.
        /// </summary>
        [Theory]
        [InlineData("Fast 5180", "")]
        [InlineData("", "Your mobile device is currently not connected to Wi-Fi")]
        public void WithoutATwoGigahertzWifiTheBoxStaysUntickedAndNextSignsUpWithoutWifi(string wifi, string shown)
        {
            using (var app = new AppSession())
            {
                OpenSignUp(app, wifi);
                // Only the named network brings up a warning to dismiss. With no Wi-Fi, OpenSignUp
                // already stopped on the label's "(".
                if (wifi != "")
                {
                    Assert.Equal("Akita does not support 5 GHz Wi-Fi networks. Please connect your phone to a 2.4 GHz network.", Message(app));
                    app.Do("dialog OK");
                }
                FillSignUp(app);
                Assert.Equal("Use your current Wi-Fi(" + shown + ")", app.Text("tvWifi"));
                // The box is read on the UI thread and must stay unticked after the warning.
                Assert.False(AndroidHost.Run(() => ((Android.Widget.CheckBox)app.Find("checkBox")).Checked));
                app.Do("tap nextButton");
                AppSession.Until(() => app.Top == "LearnVideoView");
                // With the box unticked, Next signs up without asking for a Wi-Fi password, and
                // the device keeps an empty Wi-Fi name.
                Assert.Empty(AndroidHost.Dialogs);
                Assert.Equal(("cat@test.com", ""), (app.Store.BySerial("T-13").Owner, app.Store.BySerial("T-13").WifiName));
            }
        }

        /// <summary>
        /// After ben's sign-in, a restart opens the terms screen. Next without the switch stays
        /// there. Ticking it stores terms 1 and 2 as accepted, and a second restart goes straight
        /// to Home.
        /// </summary>
        [Fact]
        public void TermsNotYetAcceptedOpenOnRestartAndAcceptingThemOpensHome()
        {
            using (var app = new AppSession())
            {
                app.SignIn("ben@test.example", "secret2");
                AppSession.Until(() => app.Top == "HomeView");
                app.Boot();
                AppSession.Until(() => app.Top == "EulaView");
                Assert.Equal("I accept the EULA, Privacy policy", app.Text("EulLink"));
                Assert.Equal("I have read and agree to the EULA, Privacy policy", app.Text("EulIIReadAnAgreeLink"));
                app.Do("tap btnNext");
                Assert.Equal("EulaView", app.Top);
                app.Do("tap EulaSwitch", "tap btnNext");
                AppSession.Until(() => app.Top == "HomeView");
                Assert.Equal(new[] { 1, 2 }, app.Store.FindAccount("ben@test.example").AcceptedTerms);
                app.Boot();
                AppSession.Until(() => app.Top == "HomeView");
            }
        }

        [Fact]
        public void ARestartShowsOnlyTheTermsNotYetAccepted()
        {
            // The seed adds a third term of Type 2. After the restart, the link names only that
            // term, as Terms of use.
            using (var app = new AppSession(seed: s => s.Terms.Add(new Term { Id = 3, Type = 2, Content = "https://vendor.example/tos.htm" })))
            {
                app.SignIn();
                AppSession.Until(() => app.Top == "HomeView");
                app.Boot();
                AppSession.Until(() => app.Top == "EulaView");
                Assert.Equal("I accept the Terms of use", app.Text("EulLink"));
            }
        }
    }
}
