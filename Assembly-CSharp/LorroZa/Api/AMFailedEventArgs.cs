using System;

namespace LorroZa.Api
{
    /// <summary>
    /// Carries the failure text for OnAdDidFailToLoad; on Android it is the name() of the native
    /// error enum.
    /// </summary>
    public class AMFailedEventArgs : EventArgs {

        /// <summary>
        ///     Ad failed to load with detailed message
        /// </summary>
        public string Message {
            // Null if the client raises the event without setting it.
            get;set;
        }
	
    }
}
