using System;

namespace ZendaLio.Framework.Services
{
    public interface IBusyService
    {
        bool IsBusyShown { get; }

        /// <summary>
        /// Shows the busy screen with the provided message.
        /// </summary>
        /// <param name="message">The message.</param>
        void ShowBusy(string message);

        /// <summary>
        /// Shows the busy screen for the provided timespan.
        /// </summary>
        /// <param name="timeToShow">The time to show.</param>
        /// <param name="message">The message.</param>
        void ShowBusy(TimeSpan timeToShow, string message);

        void ShowBusy(double milliSecondsToShow, string message);

        /// <summary>
        /// Hides the currently showing busy screen after the provided milliseconds.
        /// </summary>
        /// <param name="millisecondsToWait">The milliseconds to wait.</param>
        void HideBusy(double millisecondsToWait);

        /// <summary>
        /// Hides the currently showing busy screen after the provided delay.
        /// </summary>
        void HideBusy(TimeSpan delay);

        /// <summary>
        /// Hides the busy screen.
        /// </summary>
        void HideBusy();
    }
}
