using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using System.Threading;
using Android.App;
using AlreRia.Backend;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace AlreRia.Tests
{
    /// <summary>
    /// One run of the app as the phone example starts it: the backend in-process on a loopback port
    /// from the tests' own seed, the app in a temp data folder, driven by the phone's commands.
    /// </summary>
    public sealed class AppSession : IDisposable
    {
        private readonly WebApplication _backend;

        public AppSession(Action<Store> seed = null, bool boot = true)
        {
            _backend = Program.Start("http://127.0.0.1:0", Path.Combine(AppContext.BaseDirectory, "test-seed.json"));
            Store = _backend.Services.GetRequiredService<Store>();
            seed?.Invoke(Store);
            AndroidHost.SetWifi(null);
            var host = _backend.Urls.First() + "/";
            Environment.SetEnvironmentVariable("ALRERIA_API_HOST", host);
            Environment.SetEnvironmentVariable("ALRERIA_FUNCTIONS_HOST", host);
            DataDir = Path.Combine(Path.GetTempPath(), "alreria-test-" + Guid.NewGuid().ToString("N"));
            if (boot)
            {
                Boot();
            }
        }

        public Store Store { get; }
        public string DataDir { get; }
        public string Screen => Phone.Phone.Describe();
        public string Top => AndroidHost.TopActivity?.GetType().Name;

        /// <summary>Starts the app as a new process would: the app's static state fresh.</summary>
        public void Boot()
        {
            AndroidHost.Shutdown();
            foreach (var assembly in new[] { typeof(AlreRia.Core.App).Assembly, typeof(AlreRia.Droid.Setup).Assembly })
            {
                ResetStatics(assembly);
            }
            Phone.Phone.Boot(DataDir);
        }

        /// <summary>Carries out phone commands, one a line.</summary>
        public AppSession Do(params string[] commands)
        {
            foreach (var command in commands)
            {
                Phone.Phone.Execute(command);
            }
            return this;
        }

        /// <summary>Signs in with email and password from the first screen.</summary>
        public AppSession SignIn(string email = "ann@test.example", string password = "secret1")
        {
            return Do("tap LoginEmailButton", "type edittextEmail " + email, "type edittextPassword " + password, "tap LoginButton");
        }

        /// <summary>Waits up to 15 s until the condition, read on the UI thread, holds; then until the app is idle.</summary>
        public static void Until(Func<bool> condition)
        {
            var clock = Stopwatch.StartNew();
            while (!AndroidHost.Run(condition))
            {
                Assert.True(clock.ElapsedMilliseconds < 15000, Phone.Phone.Describe() + string.Join("\n", AndroidHost.Crashes));
                Thread.Sleep(20);
            }
            AndroidHost.WaitIdle();
        }

        public string Text(string id)
        {
            return AndroidHost.Run(() => ((Android.Widget.TextView)Find(id)).Text);
        }

        public Android.Views.View Find(string id)
        {
            return Phone.Phone.Lookup(id);
        }

        public void Dispose()
        {
            AndroidHost.Shutdown();
            _backend.DisposeAsync().AsTask().Wait();
            if (Directory.Exists(DataDir))
            {
                Directory.Delete(DataDir, true);
            }
        }

        private static void ResetStatics(Assembly assembly)
        {
            foreach (var type in assembly.GetTypes().Where(t => !t.ContainsGenericParameters))
            {
                var fields = type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Where(f => !f.IsLiteral && !f.IsInitOnly).ToList();
                fields.ForEach(f => f.SetValue(null, f.FieldType.IsValueType ? Activator.CreateInstance(f.FieldType) : null));
                if (fields.Count > 0 && type.TypeInitializer != null)
                {
                    // Reflection's Invoke does not run a type initializer that has already run; a call from IL does.
                    var rerun = new DynamicMethod("cctor", null, Type.EmptyTypes, type.Module, true);
                    var il = rerun.GetILGenerator();
                    il.Emit(OpCodes.Call, type.TypeInitializer);
                    il.Emit(OpCodes.Ret);
                    rerun.Invoke(null, null);
                }
            }
        }
    }
}
