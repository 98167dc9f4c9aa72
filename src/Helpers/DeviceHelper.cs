/*
 * Supplies a per-install device identifier and a network check for the screens. GetDeviceImei
 * tries, in order, the Constants.DeviceImei cache, the device_id entry in app_prefs, the system
 * Android ID and finally a new GUID. A freshly resolved value is written back to both the
 * preferences and the cache, so later calls return it directly.
 */
using System;
using Android.Content;
using Android.Net;
using Android.Provider;

namespace SelnoFen.Clientes.Helpers
{
    public class DeviceHelper
    {
        readonly Context context;
        public DeviceHelper(Context context)
        {
            this.context = context;
        }

        public string GetDeviceImei()
        {
            if (!string.IsNullOrWhiteSpace(Constants.DeviceImei))
                return Constants.DeviceImei;

            var prefs = context.GetSharedPreferences("app_prefs", FileCreationMode.Private);
            var saved = prefs.GetString("device_id", null);

            if (!string.IsNullOrWhiteSpace(saved))
                return Constants.DeviceImei = saved;

            var androidId = Settings.Secure.GetString(context.ContentResolver, Settings.Secure.AndroidId);

            if (string.IsNullOrWhiteSpace(androidId))
                androidId = Guid.NewGuid().ToString();

            prefs.Edit().PutString("device_id", androidId).Apply();
            Constants.DeviceImei = androidId;

            return androidId;
        }
        public bool IsConnectedToInternet()
        {
            var connectivityManager = (ConnectivityManager)context.GetSystemService(Context.ConnectivityService);
            var networkInfo = connectivityManager.ActiveNetworkInfo;
            // ActiveNetworkInfo is null when no network is active, which makes this return false.
            return networkInfo != null && networkInfo.IsConnected;
        }
    }
}
