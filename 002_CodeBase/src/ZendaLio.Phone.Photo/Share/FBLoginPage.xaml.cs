/*
 * Stores the received token in App.FacebookAccessToken and sets App.NavigatingFromFacebook, just
 * before the base page navigates back.
 */
using ZendaLio.Framework.Controls;

namespace ZendaLio.Phone.Photo.Share
{
    public partial class FBLoginPage : FacebookLoginPage
    {
        public FBLoginPage()
        {
            InitializeComponent();
        }

        protected override void KeepAccessToken(string accessToken)
        {
            App.FacebookAccessToken = accessToken;
            App.NavigatingFromFacebook = true;
        }
    }
}
