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

namespace Selbevio.Net
{
    // What the connection to the service offers.
    [Flags]
    public enum ConnectionStatus
    {
        NetworkAvailable = 1,
        WifiAvailable = 2,
        ServiceAccessible = 4,
        Authenticated = 8
    }

    public class ConnectionStatusArgs : EventArgs
    {
        public ConnectionStatusArgs (ConnectionStatus previousStatus, ConnectionStatus currentStatus)
        {
            PreviousStatus = previousStatus;
            CurrentStatus = currentStatus;
        }

        public ConnectionStatus PreviousStatus { get; private set; }
        public ConnectionStatus CurrentStatus { get; private set; }
    }
}
