/*
 * Describes what the connection to the service offers as combinable flags, and carries the status
 * before and after a change in event arguments.
 */
using System;

namespace Selbevio.Net
{
    // What the connection to the service offers.
    [Flags]
    public enum ConnectionStatus
    {
        /// <summary>
        /// Powers of two, so statuses combine: NetworkAvailable | WifiAvailable is 3, and all four
        /// flags together are 15.
        /// </summary>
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
