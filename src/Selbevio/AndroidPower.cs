/*
 * Tracks battery charging state and charge level from the system battery broadcast, and passes
 * each reading to SetBatteryState.
 */
using Android.Content;

namespace Selbevio
{
    internal class AndroidPower : PowerImplementationBase
    {
        private readonly PowerReceiver receiver;

        public AndroidPower (global::Android.Content.Context context)
        {
            receiver = new PowerReceiver (this);
            var filter = new IntentFilter (Intent.ActionBatteryChanged);
            // For this sticky broadcast, RegisterReceiver returns the most recent battery intent.
            // The current state is therefore applied at once instead of waiting for the next
            // change.
            var intent = context.RegisterReceiver(receiver, filter);
            
            HandleIntent (intent);
        }
        
        private void HandleIntent (Intent intent)
        {
            var status = intent.GetIntExtra ("status", -1);
            var is_charging = status == 2; // BatteryManager.BatteryStatusCharging

            // Missing extras become -1. Level and scale are passed on raw, so the percentage is
            // worked out in SetBatteryState.
            var level = intent.GetIntExtra ("level", -1);
            var scale = intent.GetIntExtra ("scale", -1);
            
                        
            SetBatteryState (is_charging, level, scale);
        }
        
        private class PowerReceiver : BroadcastReceiver
        {
            private AndroidPower power;
            
            public PowerReceiver (AndroidPower power) {
                this.power = power;
            }

            public override void OnReceive (Context context, Intent intent)
            {
                power.HandleIntent (intent);
            }
            
        }

    }
}
