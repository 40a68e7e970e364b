using System.Runtime.CompilerServices;
using Android.Content;
using Android.Preferences;
using AlreRia.Core;
using AlreRia.Core.Services;
using MvvmCross.Platform;
using MvvmCross.Platform.Droid;

namespace AlreRia.Droid.Services
{
    /// <summary>
    /// Storage service.
    /// </summary>
    public class KeyValueStorageService : IKeyValueStorageService
    {
        private readonly ISharedPreferences _sharedPreferences;

        /// <summary>
        /// Initializes a new instance of the <see cref="T:AlreRia.Droid.Services.KeyValueStorageService"/> class.
        /// </summary>
        public KeyValueStorageService()
        {
            var context = Mvx.Resolve<IMvxAndroidGlobals>().ApplicationContext;
            _sharedPreferences = PreferenceManager.GetDefaultSharedPreferences(context);
        }

        /// <summary>
        /// Gets the value by key.
        /// </summary>
        /// <returns>The value.</returns>
        /// <param name="key">Key.</param>
        public SettingProperty<string> GetValue(string key)
        {
            // A missing key yields a property whose value is null. The property writes itself back
            // to preferences whenever its ValueChanged event fires.
            SettingProperty<string> localVal = new SettingProperty<string>(key, this._sharedPreferences.GetString(key, null));

            localVal.ValueChanged += SettingPropertyChanged;

            return localVal;
        }

        /// <summary>
        /// Set the specified value and key.
        /// </summary>
        /// <returns>The set.</returns>
        /// <param name="value">Value.</param>
        /// <param name="key">Key.</param>
        public void Set(string value, [CallerMemberName] string key = "")
        {
            // The key defaults to the calling member's name through CallerMemberName, so a
            // property setter stores under its own name. Commit writes synchronously before
            // returning.
            using (var editor = this._sharedPreferences.Edit())
            {
                editor.PutString(key, value);
                editor.Commit();
            }
        }

        /// <summary>
        /// Logs the out.
        /// </summary>
        public void LogOut()
        {
            var editor = this._sharedPreferences.Edit();

            editor.Clear();

            // Apply clears the in-memory values at once and writes to disk later, so reads right
            // after LogOut already see no keys.
            editor.Apply();
        }

        /// <summary>
        /// Settings the rroperty changed.
        /// </summary>
        /// <returns>The rroperty changed.</returns>
        /// <param name="key">Key.</param>
        /// <param name="value">Value.</param>
        private void SettingPropertyChanged(string key, string value)
        {
            using (var editor = this._sharedPreferences.Edit())
            {
                editor.PutString(key, value);
                editor.Commit();
            }
        }
    }
}
