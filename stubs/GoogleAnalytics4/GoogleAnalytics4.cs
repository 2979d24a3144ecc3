/*
 * Stand-in for the Google Analytics 4 helper (Talsatec.GA4Helper, Jalnetro.Components.GoogleAnalytics4):
 * events are accepted and dropped; nothing is sent over the network or written anywhere.
 */
namespace Jalnetro.Components.GoogleAnalytics4
{
    /// <summary>
    /// Posts analytics events; the stand-in drops them.
    /// </summary>
    public class Helper
    {
        /// <summary>
        /// Drops the event.
        /// </summary>
        public void PostEvent(string name, string category, string label)
        {
        }
    }
}

namespace Talsatec.GA4Helper
{
    /// <summary>
    /// Holds the program's analytics helper.
    /// </summary>
    public static class GoogleAnalytics4
    {
        /// <summary>
        /// The shared helper.
        /// </summary>
        public static global::Jalnetro.Components.GoogleAnalytics4.Helper GA4 { get; } = new global::Jalnetro.Components.GoogleAnalytics4.Helper();
    }
}
