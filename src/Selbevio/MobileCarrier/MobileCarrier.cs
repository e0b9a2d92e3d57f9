/*
 * Decides whether the phone uses the Syrafen carrier. The decision compares the carrier name,
 * which the platform subclass reports, without regard to case. The static helper answers Unknown
 * when no platform implementation is registered.
 */
using System;
using Selbevio.Modules;

namespace Selbevio.MobileCarrier
{
    public enum MobileCarrierType
    {
        Unknown,
        Syrafen
    }

    public static class MobileCarrierTypeExtensions
    {
        // The carrier's name as the service and the phone name it.
        public static string ToMappedValue (this MobileCarrierType type)
        {
            // Only Syrafen has a mapped value; Unknown gives null.
            return type == MobileCarrierType.Syrafen ? "Syrafen" : null;
        }
    }

    // The phone's carrier, as the platform reads it from the SIM and the network.
    public abstract class MobileCarrierHelperBase
    {
        const string SYRAFEN_MCC_MNC = "310999";

        public abstract string CarrierName { get; }
        public abstract string CarrierMccMnc { get; }
        public abstract string CarrierNetworkName { get; }
        public abstract string DeviceImsi { get; }

        protected bool IsSyrafenMccMnc {
            // An exact match of the reported MCC and MNC string.
            get { return CarrierMccMnc == SYRAFEN_MCC_MNC; }
        }

        public MobileCarrierType MobileCarrierType {
            get {
                // Decided by name alone, so "SYRAFEN" matches, while a null name gives Unknown.
                return String.Equals (CarrierName, MobileCarrierType.Syrafen.ToMappedValue (), StringComparison.OrdinalIgnoreCase)
                    ? MobileCarrierType.Syrafen : MobileCarrierType.Unknown;
            }
        }
    }

    public static class MobileCarrierHelper
    {
        public static MobileCarrierType MobileCarrierType {
            get {
                var helper = ImplementationContainer<MobileCarrierHelperBase>.Implementation;
                return helper == null ? MobileCarrierType.Unknown : helper.MobileCarrierType;
            }
        }
    }
}
