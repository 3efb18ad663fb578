/*
 * Shows the app's title and version, read from its manifest when the page is built.
 */
using Microsoft.Phone.Controls;
using ZendaLio.Framework.Utils;

namespace ZendaLio.Phone.Photo365.Views
{
    public partial class AboutView : PhoneApplicationPage
    {
        public AboutView()
        {
            InitializeComponent();

            txtTitle.Text = WmAppHelper.GetApplicationTitle();
            txtVersion.Text = WmAppHelper.GetVersion();
        }
    }
}
