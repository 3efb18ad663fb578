/*
 * Code-behind that only loads the view's XAML-defined layout on construction.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;

namespace ZendaLio.Phone.Photo365.Views
{
	public partial class TrialInfoView : UserControl
	{
		public TrialInfoView()
		{
			InitializeComponent();
		}
	}
}
