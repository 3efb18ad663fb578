using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using Microsoft.Phone.Controls;
using ZendaLio.Phone.Photo365.ViewModels;
using Microsoft.Phone.Tasks;
using ZendaLio.Framework;
using System.IO;
using System.Windows.Media.Imaging;
using Microsoft.Phone.Media;
using Facebook;
using ZendaLio.Framework.Threading;
using ZendaLio.Framework.Services;
using ZendaLio.Phone.Photo365.Resources;
using ZendaLio.Framework.Services.License;

namespace ZendaLio.Phone.Photo365.Views
{
	public partial class PhotosView : PhoneApplicationPage
	{
		PhotosViewModel _viewModel;
		private int _lastPhotoShown;
		private int photoToShow;
		bool _isPhotoEnlarged = false;

		public PhotosView()
		{
			InitializeComponent();
			Loaded += new RoutedEventHandler(PhotosView_Loaded);
			pvMain.SelectionChanged += new SelectionChangedEventHandler(pvMain_SelectionChanged);

		}

		void PhotosView_Loaded(object sender, RoutedEventArgs e)
		{
			try
			{
				// photoToShow can be out of range (e.g. -1 when showLast meets a day with only the
				// placeholder entry); the empty catch leaves the default selection then.
				pvMain.SelectedItem = _viewModel.ItemsCollection[photoToShow];
			}
			catch { }

			// Set before opening the login page; SharePhoto stored photoToShow, so the share
			// resumes on the same photo.
			if (App.NavigatingFromFacebook)
			{
				App.NavigatingFromFacebook = false;
				SharePhoto();
			}
		}

		private void pvMain_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			SetPictureCount();
		}

		protected override void OnNavigatedTo(NavigationEventArgs e)
		{
			base.OnNavigatedTo(e);
			if (NavigationContext.QueryString.ContainsKey("date"))
			{
				var dateString = NavigationContext.QueryString["date"];
				DateTime date = DateTime.Parse(dateString);
				// The view model is built only on the first navigation; returning from the chooser
				// or login page keeps the current state.
				if (DataContext == null)
				{
					DataContext = _viewModel = new PhotosViewModel(date);
					if (NavigationContext.QueryString.ContainsKey("showLast"))
					{
						// The last item is always the empty "add photo" placeholder, so Count - 2
						// is the last real photo: 5 items gives index 3.
						photoToShow = _viewModel.ItemsCollection.Count - 2;
						// Removed so a later navigation to this page does not jump to the end
						// again.
						NavigationContext.QueryString.Remove("showLast");
					}
					else
					{
						photoToShow = 0;
					}
					
				}
			}
			
		}

		private void PhotoChooserCompleted(object sender, PhotoResult e)
		{
			if (e.ChosenPhoto != null)
			{
				_viewModel = (PhotosViewModel)DataContext;
				// The placeholder entry receives the chosen photo; a new placeholder is appended
				// after it is saved.
				var pvm = _viewModel.ItemsCollection.Last();
				BitmapImage image = new BitmapImage();
				image.SetSource(e.ChosenPhoto);
                WriteableBitmap img = PhotosViewModel.ScaleImage(new WriteableBitmap(image));
                
				pvm.SetPhotoSource(img);
				pvm.SavePhoto();
				_viewModel.AddEmptyEntry();
				photoToShow = _viewModel.ItemsCollection.Count - 2;

				GoToPivotItem(_lastPhotoShown, photoToShow);
			}
			else
			{
				photoToShow = _lastPhotoShown;
				GoToPivotItem(_lastPhotoShown, photoToShow);
			}
		}

		private void StackPanel_Tap(object sender, GestureEventArgs e)
		{
			if (pvMain.SelectedIndex == pvMain.Items.Count - 1)
			{
				CapturePhoto();
			}
		
		}

		private void CapturePhoto()
		{
			if (LicenseInfo.IsTrial)
			{
				// Trial builds stop at 7 saved photos in total, not per day.
				if (App.TotalSavedPhotos >= 7)
				{
					MessageBox.Show(LangResources.TrialIsLimitedTo7Photos);
					return;
				}
			}

			// Remembered so the chooser callback can return to this index, or step forward from
			// it.
			_lastPhotoShown = pvMain.SelectedIndex;
			var photoChooserTask = new PhotoChooserTask();
			photoChooserTask.ShowCamera = true;
			photoChooserTask.Completed += new EventHandler<PhotoResult>(PhotoChooserCompleted);
			try
			{
				photoChooserTask.Show();
			}
			catch { }
		}

		private void btnDelete_Click(object sender, RoutedEventArgs e)
		{
			int currentIndex = pvMain.SelectedIndex;
			PhotoEntryViewModel vm;
			// The trailing placeholder cannot be deleted.
			if (currentIndex != _viewModel.ItemsCollection.Count - 1)
			{

				if (MessageBox.Show(LangResources.PhotosViewWouldYouLikeToDeletePhoto, LangResources.PhotosViewDeletePhoto, MessageBoxButton.OKCancel) == MessageBoxResult.OK)
				{
					vm = (PhotoEntryViewModel)pvMain.SelectedItem;

					_viewModel.DeleteEntry(vm);

					// The placeholder always stays at the end, so currentIndex is still valid and
					// now selects the next entry.
					pvMain.SelectedItem = _viewModel.ItemsCollection[currentIndex];
				}
			}
		}

		private void btnCapture_Click(object sender, RoutedEventArgs e)
		{
			CapturePhoto();
		}

		private void btnComment_Click(object sender, RoutedEventArgs e)
		{
			if (pvMain.SelectedIndex != pvMain.Items.Count - 1)
			{
				editComment.Visibility = Visibility.Visible;
				var vm = (PhotoEntryViewModel)pvMain.SelectedItem;

				if (!String.IsNullOrEmpty(vm.Note))
				{
					commentTextBox.Text = vm.Note;
				}
				else
				{
					commentTextBox.Text = String.Empty;
				}
				commentTextBox.Focus();
			}
			else
			{
				MessageBox.Show(LangResources.PhotoEntryViewModelSelectPhotoToAddNote);
			}
		}

		private void btnCancel_Click(object sender, RoutedEventArgs e)
		{
			editComment.Visibility = Visibility.Collapsed;
		}

		private void btnOk_Click(object sender, RoutedEventArgs e)
		{
			editComment.Visibility = Visibility.Collapsed;
			var vm = (PhotoEntryViewModel)pvMain.SelectedItem;
			vm.Note = commentTextBox.Text;
			vm.SaveNote();
		}

		private void bntNextDay_Click(object sender, RoutedEventArgs e)
		{
			DateTime date = _viewModel.Date;
			date = date.AddDays(1);
			_viewModel.Date = date;
			_viewModel.LoadData();

			pvMain.SelectedItem = _viewModel.ItemsCollection[0];
		}

		private void bntPreviousDay_Click(object sender, RoutedEventArgs e)
		{
			DateTime date = _viewModel.Date;
			date = date.AddDays(-1);
			_viewModel.Date = date;
			_viewModel.LoadData();

			pvMain.SelectedItem = _viewModel.ItemsCollection[0];
		}

		private void GoToPivotItem(int oldIndex, int newIndex)
		{
			// Selects each item in turn from oldIndex to newIndex; when newIndex is lower, the
			// selection is left unchanged.
			if (newIndex >= oldIndex)
			{
				for (int i = oldIndex; i <= newIndex; i++)
				{
					pvMain.SelectedItem = _viewModel.ItemsCollection[i];

				}
			}
			SetPictureCount();
		}

		private void SetPictureCount()
		{
			try
			{
				// Counts exclude the placeholder: index 2 of 5 items shows "3/4".
				if (pvMain.SelectedIndex != _viewModel.ItemsCollection.Count - 1)
				{
					txtPictureCount.Text = (pvMain.SelectedIndex + 1).ToString() + "/" + (_viewModel.ItemsCollection.Count - 1).ToString();
					arrowNext.Visibility = Visibility.Visible;
				}
				else
				{
					txtPictureCount.Text = LangResources.PhotosViewAddNewPhoto;
					arrowNext.Visibility = Visibility.Collapsed;
				}

				if (pvMain.SelectedIndex == 0)
				{
					arrowPrevious.Visibility = Visibility.Collapsed;
				}
				else
				{
					arrowPrevious.Visibility = Visibility.Visible;
				}
			}
			catch {}
		}

		private void PhoneApplicationPage_BackKeyPress(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// Back closes an open overlay instead of leaving the page.
			if (editComment.Visibility == System.Windows.Visibility.Visible)
			{
				editComment.Visibility = System.Windows.Visibility.Collapsed;
				e.Cancel = true;
			}

			if (LargePhotoGrid.Visibility == System.Windows.Visibility.Visible)
			{
				LargePhotoGrid.Visibility = System.Windows.Visibility.Collapsed;
				_isPhotoEnlarged = false;
				e.Cancel = true;
			}
		}

		private void btnShare_Click(object sender, RoutedEventArgs e)
		{
			SharePhoto();
		}

		public void SharePhoto()
		{
			if (pvMain.SelectedIndex == pvMain.Items.Count - 1)
			{
				return;
			}

			// Without a token, go to the login page; Loaded calls SharePhoto again after
			// returning.
			if (String.IsNullOrEmpty(App.FacebookAccessToken))
			{
				photoToShow = pvMain.SelectedIndex;
				ServiceLocator.GetInstance<INavigationService>().Navigate(new Uri("/Share/FBLoginPage.xaml", UriKind.Relative));
				return;
			}

			BusyPopup.ShowBusy("sending...");

			var vm = (PhotoEntryViewModel)pvMain.SelectedItem;

			var wb = vm.ImageSource;
			byte[] fileBytes = null;
			using (MemoryStream ms = new MemoryStream())
			{
				// Re-encoded at full size, orientation 0, quality 100.
				wb.SaveJpeg(ms, wb.PixelWidth, wb.PixelHeight, 0, 100);
				fileBytes = new byte[ms.Length];
				ms.Position = 0;
				ms.Read(fileBytes, 0, (int)ms.Length);
			}

			FacebookApp fbApp = new FacebookApp();
			IDictionary<string, object> nParams = new Dictionary<string, object>();

			nParams.Add("access_token", App.FacebookAccessToken);
			nParams.Add("message", "Created by Photo 365 - " + _viewModel.DateString);
			
			FacebookMediaObject media = new FacebookMediaObject()
			{
				FileName = _viewModel.DateString,
				ContentType = "image/jpeg"
			};

			media.SetValue(fileBytes);
			nParams["source"] = media;

			fbApp.PostAsync("/me/photos", nParams, new FacebookAsyncCallback(this.UploadComplete), null);
		}

		public void UploadComplete(FacebookAsyncResult result)
		{
			// Marshalled to the UI thread before touching the popup and message box.
			UiDispatcher.BeginInvoke(() =>
			{
				BusyPopup.HideBusy();
				MessageBox.Show(LangResources.PhotosViewYourImageHasBeenSuccessfullyPosted);
			});
		}

		private void EnlargePhoto(object sender, GestureEventArgs e)
		{
			if (pvMain.SelectedIndex != pvMain.Items.Count - 1)
			{
				if (!_isPhotoEnlarged)
				{
					var vm = (PhotoEntryViewModel)pvMain.SelectedItem;
					
					// Landscape photos are rotated 90 degrees about their centre to fill the
					// portrait screen.
					if (vm.ImageSource.PixelWidth > vm.ImageSource.PixelHeight)
					{
						RotateTransform rt = new RotateTransform();
						rt.Angle = 90;
						rt.CenterX = .5;
						rt.CenterY = .5;
						LargePhoto.RenderTransformOrigin = new Point(.5, .5);
						LargePhoto.RenderTransform = rt;
					}
					else
					{
						LargePhoto.RenderTransform = null;
					}

					LargePhotoGrid.Visibility = System.Windows.Visibility.Visible;
					_isPhotoEnlarged = true;
				}
				else
				{
					LargePhotoGrid.Visibility = System.Windows.Visibility.Collapsed;
					_isPhotoEnlarged = false;
				}
			}
		}
	}
}
