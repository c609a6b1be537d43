// Request handler of the VIP purchase browser page: tells when the store has answered the order.
using System;

namespace DanmuPro.Vip
{
    public class ChargeRequestHandler
    {
        /// <summary>Raised with the store's status code (a string) as sender, e.g. "401" for an expired login.</summary>
        public event System.EventHandler OnFilterCompleted;

        /// <summary>Called by the browser when the store's answer to the order has arrived.</summary>
        public void OnResponseFiltered(string statusCode)
        {
            // The status travels as sender, so handlers cast it back to string. With no subscriber
            // it is dropped.
            OnFilterCompleted?.Invoke(statusCode, EventArgs.Empty);
        }
    }
}
