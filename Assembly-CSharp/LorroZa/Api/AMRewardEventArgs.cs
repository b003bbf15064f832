using System;


namespace LorroZa.Api
{
    /// <summary>
    /// Reward data passed with OnAdDidCompleteWithReward; both values are strings as the native SDK
    /// sends them.
    /// </summary>
    public class AMRewardEventArgs : EventArgs {

        /// <summary>
        ///     Reward name to give to user
        /// </summary>
        public string Currency {
            get; set;
        }

        /// <summary>
        ///     Value of reward, should be parsable as integer number
        /// </summary>
        public string Amount {
            // Kept as a string; callers must parse it, and must handle a value that does not
            // parse.
            get; set;
        }
    }
}
