/*
 * Passes INavigationService calls to the application's root frame, which must already be the root
 * visual.
 */
using System;
using System.Windows;
using Microsoft.Phone.Controls;

namespace ZendaLio.Framework.Services
{
    public class NavigationServiceProxy : INavigationService
    {
        public void Navigate(Uri uri)
        {
            ((PhoneApplicationFrame)Application.Current.RootVisual).Navigate(uri);
        }
    }
}
