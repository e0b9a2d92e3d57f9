/*
 * Names a session's authentication state and its connection warnings, and carries the previous and
 * new status in event arguments.
 */
using System;

namespace Selbevio.Net.Secret
{
    public enum SessionStatus
    {
        NotAuthenticated,
        Authenticating,
        Authenticated
    }

    public class SessionStatusArgs : EventArgs
    {
        public SessionStatusArgs (SessionStatus previousStatus, SessionStatus status)
        {
            PreviousStatus = previousStatus;
            Status = status;
        }

        public SessionStatus PreviousStatus { get; private set; }
        public SessionStatus Status { get; private set; }
    }

    // The warnings a session shows about its connection; none means online.
    [Flags]
    public enum SessionConnectionStatus
    {
        /// <summary>
        /// Being zero, Online is tested with ==; HasFlag(Online) is true for every value.
        /// </summary>
        Online = 0,
        WarningManuallyOffline = 1,
        WarningNoNetwork = 2
    }

    public enum SelbevioDeviceType
    {
        AndroidPhone,
        AndroidTablet
    }
}
