/*
 * Stores string settings by key. When a caller omits the key, Set uses the calling member's name
 * through CallerMemberName.
 */
using System.Runtime.CompilerServices;

namespace AlreRia.Core.Services
{
    public interface IKeyValueStorageService
    {
        SettingProperty<string> GetValue(string key);

        void LogOut();

        void Set(string value, [CallerMemberName] string key = "");
    }
}
