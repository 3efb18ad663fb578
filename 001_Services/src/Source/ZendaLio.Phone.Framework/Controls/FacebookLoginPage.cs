using System;
using System.Windows;
using System.Windows.Navigation;
using Facebook;
using Microsoft.Phone.Controls;

namespace ZendaLio.Framework.Controls
{
    // The Facebook sign-in page: its browser shows Facebook's login, and the access token it hands back is kept by the app before going back.
    public abstract class FacebookLoginPage : PhoneApplicationPage
    {
        // The app's own Facebook application id goes here.
        private const string AppId = "";

        private readonly WebBrowser _browser = new WebBrowser { IsScriptEnabled = true };

        protected FacebookLoginPage()
        {
            Content = _browser;
            _browser.Navigated += Browser_Navigated;
            Loaded += FacebookLoginPage_Loaded;
        }

        protected abstract void KeepAccessToken(string accessToken);

        private void FacebookLoginPage_Loaded(object sender, RoutedEventArgs e)
        {
            _browser.Navigate(new Uri("https://www.facebook.com/dialog/oauth?client_id=" + AppId
                + "&redirect_uri=https://www.facebook.com/connect/login_success.html&response_type=token&display=touch&scope=publish_stream"));
        }

        private void Browser_Navigated(object sender, NavigationEventArgs e)
        {
            FacebookOAuthResult result;
            if (FacebookOAuthResult.TryParse(e.Uri, out result) && result.IsSuccess)
            {
                KeepAccessToken(result.AccessToken);
                NavigationService.GoBack();
            }
        }
    }
}
