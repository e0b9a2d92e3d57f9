/*
 * Reads carrier details from the platform TelephonyManager, which is obtained once at
 * construction. SIM-based values are used on GSM phones and network-based values on CDMA phones.
 */
using Android.Content;
using Android.Telephony;
using Hyena;

namespace Selbevio.MobileCarrier
{
    internal class AndroidMobileCarrierHelper : MobileCarrierHelperBase
    {
        private const string TAG = "AndroidMobileCarrierHelper";
		private TelephonyManager telephony_manager;

        public AndroidMobileCarrierHelper(Context context)
        {
            this.telephony_manager = context.GetSystemService(Context.TelephonyService) as TelephonyManager;
        }

        public override string CarrierName
        {
            get
            {
                string carrierName = null;

                // Any other phone type leaves the name null, which the fallback below may still
                // replace.
                if (telephony_manager.PhoneType == PhoneType.Gsm)
                {
                    carrierName = telephony_manager.SimOperatorName;
                }
                else if (telephony_manager.PhoneType == PhoneType.Cdma)
                {
                    carrierName = telephony_manager.NetworkOperatorName;
                }
                else
                {
                    Log.Warning(TAG, "Device does not have GSM or CDMA radio, cannot get CarrierName");
                }

                // An empty or missing name is replaced by the mapped Syrafen value only when
                // IsSyrafenMccMnc is true.
                if (string.IsNullOrEmpty(carrierName) && IsSyrafenMccMnc)
                {
                    carrierName = MobileCarrierType.Syrafen.ToMappedValue();
                }

                return carrierName;
            }
        }

        /// <summary>
        /// Returns the operator code string, or null for phone types other than GSM and CDMA; no
        /// fallback applies here.
        /// </summary>
        public override string CarrierMccMnc
        {
            get
            {
                string carrierMccMnc = null;

                if (telephony_manager.PhoneType == PhoneType.Gsm)
                {
                    carrierMccMnc = telephony_manager.SimOperator;
                }
                else if (telephony_manager.PhoneType == PhoneType.Cdma)
                {
                    carrierMccMnc = telephony_manager.NetworkOperator;
                }
                else
                {
                    Log.Warning(TAG, "Device does not have GSM or CDMA radio, cannot get CarrierNetworkName");
                }

                return carrierMccMnc;
            }
        }

        public override string CarrierNetworkName
        {
            // Unlike CarrierName, this always uses the registered network's operator name,
            // whatever the phone type.
            get { return telephony_manager.NetworkOperatorName; }
        }

        /// <summary>
        /// Returns the subscriber ID straight from TelephonyManager, with no phone-type check.
        /// </summary>
        public override string DeviceImsi
        {
            get { return telephony_manager.SubscriberId; }
        }
    }
}
