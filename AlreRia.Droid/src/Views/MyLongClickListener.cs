/*
 * Handles long presses on an MvxListView of devices. It finds the DeviceDto at the pressed
 * position, then asks IotDevicesViewModel to restore it if it is disabled or delete it otherwise,
 * and sets the view model's Refresh flag afterwards.
 */
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;
using AlreRia.Core.Api.Models.Alerts;
using AlreRia.Core.ViewModels;
using MvvmCross.Binding.Droid.Views;
using Object = Java.Lang.Object;

namespace AlreRia.Droid.Views
{
    public class MyLongClickListener : Object, AdapterView.IOnItemLongClickListener
    {
        private IotDevicesViewModel _vm;
        public MyLongClickListener(IotDevicesViewModel vm)
        {
            _vm = vm;
        }
        public bool OnItemLongClick(AdapterView parent, View view, int position, long id)
        {
            var list = parent as MvxListView;
            var items = list.ItemsSource;
            // ItemsSource is walked while counting, because it is only enumerable. For example,
            // position 2 stops on the third item.
            var index = 0;
            // -1 means no device was found. It stays -1 when the position is past the end, and
            // then no view-model call is made.
            int? devId = -1;
            var isDisabled = false;
            foreach (var item in items)
            {
                if (index == position)
                {
                    devId = ((DeviceDto)item).DeviceId;
                    if (((DeviceDto)item).State == DeviceState.Disabled)
                        isDisabled = true;
                    break;
                }
                index++;
            }
            if (devId != -1)
            {
                if (isDisabled)
                {
                    _vm.RestoreDevice((int)devId);
                }
                else
                {
                    _vm.DeleteDevice((int)devId);
                }
                _vm.Refresh = true;
            }

            // Returning true consumes the long press even when no device matched.
            return true;
        }
    }
}
