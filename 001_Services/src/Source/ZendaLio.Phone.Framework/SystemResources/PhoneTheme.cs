/*
 * Detects the light theme by the system resource PhoneLightThemeVisibility being Visible.
 */
using System.Windows;

namespace ZendaLio.Framework.SystemResources
{
    public static class PhoneTheme
    {
        public static bool IsLightTheme
        {
            get { return (Visibility)Application.Current.Resources["PhoneLightThemeVisibility"] == Visibility.Visible; }
        }
    }
}
