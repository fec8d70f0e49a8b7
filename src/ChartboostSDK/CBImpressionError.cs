using UnityEngine;

namespace ChartboostSDK {
  /// <summary>
  ///   This enum specifies the available errors that can be returned from the OnImpressionFailure delegate.
  /// </summary>
  public enum CBImpressionError {
    /// <summary>
    /// Values count up from 0, so Internal is 0 and NoAdFound is 6.
    /// </summary>
    Internal,                         // Default -- Internal SDK error.
    InternetUnavailable,              // Returned when showing an ad with no internet connection.
    TooManyConnections,               // Returned when too many connections are occuring simultaneously.
    WrongOrientation,                 // Returned when displaying an ad with the wrong orientation.
                                      // This means the device will need to rotate to display this ad.
    FirstSessionInterstitialsDisabled,// Returned when displaying an ad within 30 seconds of app launch
                                      // or from install. Interstitials should generally be disabled for this
                                      // time.
    NetworkFailure,                   // Returned when a request fails because of network issues.
    NoAdFound,                        // Returned when there is a lack of inventory for the current scheduled
                                      // ad impression.
    ImpressionAlreadyVisible = 8,     // Returned when an ad is requested to display but one is already
                                      // visible.
    NoHostActivity,
    UserCancellation,
  }
}
