using System;
using System.Windows;
using System.Windows.Navigation;
using Facebook;
using Microsoft.Phone.Controls;

namespace ZendaLio.Phone.Photo.Share
{
    public partial class FBLoginPage : PhoneApplicationPage
    {
        // The app's own Facebook application id goes here.
        private const string AppId = "";

        public FBLoginPage()
        {
            InitializeComponent();
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            webBrowser.Navigate(new Uri("https://www.facebook.com/dialog/oauth?client_id=" + AppId
                + "&redirect_uri=https://www.facebook.com/connect/login_success.html&response_type=token&display=touch&scope=publish_stream"));
        }

        private void webBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            FacebookOAuthResult result;
            if (FacebookOAuthResult.TryParse(e.Uri, out result) && result.IsSuccess)
            {
                App.FacebookAccessToken = result.AccessToken;
                App.NavigatingFromFacebook = true;
                NavigationService.GoBack();
            }
        }
    }
}
