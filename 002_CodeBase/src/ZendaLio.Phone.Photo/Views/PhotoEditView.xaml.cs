#region

using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using ZendaLio.Framework.Services.License;
using ZendaLio.Phone.Photo.ViewModels;
using ZendaLio.Phone.PictureEffects.ImgLib;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Tasks;
using System.Windows.Resources;

#endregion

namespace ZendaLio.Phone.Photo.Views
{
    public partial class PhotoEditView : PhoneApplicationPage
    {
        /// <summary>
        /// True only while the top-level button panel is showing. OnBackKeyPress then offers to
        /// discard the edits instead of stepping back through the panels.
        /// </summary>
        private bool _canNowReturnToMainPage = true;
        private bool _isMenuVisible;
        private bool _isFiltersHistoryVisible;
        private PhotoEditViewModel _viewModel;

        public PhotoEditView()
        {
            InitializeComponent();

            Loaded += PhotoEditView_Loaded;
        }

        private void PhotoEditView_Loaded(object sender, RoutedEventArgs e)
        {
            if (App.WasDeactivated)
                App.WasDeactivated = false;

            // Loaded fires again each time the page comes back into view, such as on return from
            // the crop page. A non-null DataContext means setup already ran, so the handlers are
            // not attached twice and the view model, with its filter state, is not replaced.
            if (DataContext != null)
                return;

            // _isMenuVisible flips only when an animation completes, so a toggle made while one is
            // still running sees the old state.
            ShowMenu.Completed += ((object o, EventArgs s) => { _isMenuVisible = true; });
            HideMenu.Completed += ((object o, EventArgs s) => { _isMenuVisible = false; });
            DataContext = _viewModel = new PhotoEditViewModel();
        }

        #region Button methods

        private void ChooseFilter(object sender, RoutedEventArgs e)
        {
            // The button's Tag must match a FilterChoice name, ignoring case; any other text makes
            // Enum.Parse throw. A parsed value with no case below does nothing.
            var choice = (FilterChoice)Enum.Parse(typeof(FilterChoice), ((Button)sender).Tag.ToString(), true);

            switch (choice)
            {
                case FilterChoice.SATURATION:
                    AddSaturation();
                    break;
                case FilterChoice.NEGATIVE:
                    AddNegative();
                    break;
                case FilterChoice.BLACKANDWHITE:
                    AddBlackAndWhite();
                    break;
                case FilterChoice.SEPIA:
                    AddSepia();
                    break;
                case FilterChoice.VIGNETTE:
                    AddVignette();
                    break;
                case FilterChoice.LOMO:
                    AddLomo();
                    break;
                case FilterChoice.NOISE:
                    AddNoise();
                    break;
                case FilterChoice.BRIGHTNESS:
                    AddBrightness();
                    break;
                case FilterChoice.CONTRAST:
                    AddContrast();
                    break;
                case FilterChoice.SHARPEN:
                    AddSharpen();
                    break;
                case FilterChoice.BLUR:
                    AddBlur();
                    break;
                case FilterChoice.EMBOSS:
                    AddEmboss();
                    break;
                case FilterChoice.EDGEDETECTION:
                    AddEdgeDetection();
                    break;
                case FilterChoice.POSTERIZE:
                    AddPosterize();
                    break;
                case FilterChoice.XRAY:
                    AddXRay();
                    break;
            }
        }

        private void ApplyFilter_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.AcceptFilter();
            btnReturnToMainMenu_Click(sender, e);
        }

        private void CancelFilter_Click(object sender, RoutedEventArgs e)
        {
            _viewModel.CancelFilter();
            btnReturnToMainMenu_Click(sender, e);
        }

        private void RemoveFilterButton_Click(object sender, RoutedEventArgs e)
        {
            // The row's DataContext is the FilterBase that its remove button deletes.
            _viewModel.RemoveFilter((FilterBase)((Button)sender).DataContext);
        }

        private void SavePhoto(object sender, RoutedEventArgs e)
        {
            // Trial users are stopped before the name is checked and never reach the save or share
            // calls.
            if (LicenseInfo.IsTrial)
            {
                var result = MessageBox.Show("此功能只适用于付费版本.您想购买它?", "试用版本", MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    MarketplaceDetailTask task = new MarketplaceDetailTask();
                    task.ContentIdentifier = null;
                    task.Show();
                }
                return;
            }

            if (String.IsNullOrEmpty(txtSave.Text))
            {
                MessageBox.Show("名称不能为空");
                return;
            }

            // The Tag set by btnSave_Click or ShareFacebook picks the action. Any other value does
            // nothing, but the name is still cleared and the form hidden.
            switch (gdSave.Tag.ToString())
            {
                case ("保存"):
                    _viewModel.SavePhoto(txtSave.Text);
                    break;
                case ("facebook"):
                    _viewModel.ShareByFacebook(txtSave.Text);
                    break;
            }

            txtSave.Text = String.Empty;
            HideSaving(sender, e);
        }

        private void HideSaving(object sender, RoutedEventArgs e)
        {
            // This always returns to the top-level panel, even when the form was opened from the
            // share panel.
            gdSave.Visibility = Visibility.Collapsed;
            stackPanel.Visibility = Visibility.Visible;
        }

        private void ShareFacebook(object sender, RoutedEventArgs e)
        {
            spShare.Visibility = Visibility.Collapsed;

            gdSave.Visibility = Visibility.Visible;
            gdSave.Tag = "facebook";
            SaveLabel.Text = "共享照片";
        }

        /// <summary>
        /// Steps back one level from whichever panel is open, checking panels in this fixed order
        /// and returning after the first visible one. Only when no panel is open does it toggle the
        /// slide-in menu. ApplyFilter_Click, CancelFilter_Click and OnBackKeyPress all rely on this
        /// to close the current panel.
        /// </summary>
        private void btnReturnToMainMenu_Click(object sender, RoutedEventArgs e)
        {
            if (spEffects.Visibility == Visibility.Visible)
            {
                stackPanel.Visibility = Visibility.Visible;
                spEffects.Visibility = Visibility.Collapsed;

                return;
            }
            if (spEdit.Visibility == Visibility.Visible)
            {
                stackPanel.Visibility = Visibility.Visible;
                spEdit.Visibility = Visibility.Collapsed;

                return;
            }
            if (spShare.Visibility == Visibility.Visible)
            {
                stackPanel.Visibility = Visibility.Visible;
                spShare.Visibility = Visibility.Collapsed;

                return;
            }
            if (gdSave.Visibility == Visibility.Visible)
            {
                gdSave.Visibility = Visibility.Collapsed;

                // gdSave serves both saving and sharing, and its Tag records which panel opened
                // it, so closing it goes back there.
                if (gdSave.Tag.ToString().Equals("保存"))
                {
                    stackPanel.Visibility = Visibility.Visible;
                }
                else
                {
                    spShare.Visibility = Visibility.Visible;
                }

                return;
            }

            if (gdSaturation.Visibility == Visibility.Visible)
            {
                gdSaturation.Visibility = Visibility.Collapsed;
                spEdit.Visibility = Visibility.Visible;

                // Leaving a filter grid by this route drops the filter that is still pending.
                _viewModel.CancelFilter();

                return;
            }
            if (gdSimpleEffect.Visibility == Visibility.Visible)
            {
                gdSimpleEffect.Visibility = Visibility.Collapsed;
                spEffects.Visibility = Visibility.Visible;

                _viewModel.CancelFilter();

                return;
            }
            if (gdOneSlider.Visibility == Visibility.Visible)
            {
                gdOneSlider.Visibility = Visibility.Collapsed;

                // The filter method that opened this grid set its Tag, so closing it returns to
                // that parent panel: the effects list for "特效", the edit list otherwise.
                if (gdOneSlider.Tag.ToString().Equals("特效"))
                {
                    spEffects.Visibility = Visibility.Visible;
                }
                else
                {
                    spEdit.Visibility = Visibility.Visible;
                }

                _viewModel.CancelFilter();

                return;
            }

            if (!_isMenuVisible)
            {
                ShowMenu.Begin();
                _canNowReturnToMainPage = false;
            }
            else
            {
                HideMenu.Begin();
                _canNowReturnToMainPage = true;
            }
        }

        private void btnEffects_Click(object sender, RoutedEventArgs e)
        {
            // Any sub-panel being open means Back should unwind it instead of leaving the page.
            _canNowReturnToMainPage = false;

            stackPanel.Visibility = Visibility.Collapsed;
            spEffects.Visibility = Visibility.Visible;
        }

        private void btnEdit_Click(object sender, RoutedEventArgs e)
        {
            _canNowReturnToMainPage = false;

            stackPanel.Visibility = Visibility.Collapsed;
            spEdit.Visibility = Visibility.Visible;
        }

        private void btnSave_Click(object sender, RoutedEventArgs e)
        {
            _canNowReturnToMainPage = false;

            stackPanel.Visibility = Visibility.Collapsed;
            gdSave.Visibility = Visibility.Visible;
            gdSave.Tag = "保存";
            SaveLabel.Text = "保存照片";
        }

        private void btnShare_Click(object sender, RoutedEventArgs e)
        {
            _canNowReturnToMainPage = false;

            stackPanel.Visibility = Visibility.Collapsed;
            spShare.Visibility = Visibility.Visible;
        }

        private void btnShowHideFilters_Click(object sender, RoutedEventArgs e)
        {
            // The flag changes as soon as the animation starts, unlike the menu flag, which waits
            // for Completed.
            if (!_isFiltersHistoryVisible)
            {
                ShowFiltersHistory.Begin();
                _isFiltersHistoryVisible = true;
            }
            else
            {
                HideFiltersHistory.Begin();
                _isFiltersHistoryVisible = false;
            }
        }
        #endregion

        #region Navigational
        /// <summary>
        /// At the top level, with the filter history hidden, Back asks before leaving. If the user
        /// agrees, the shared photo state in App and the query string are cleared before navigation
        /// goes ahead. In every other state Back is cancelled and only unwinds the page by one
        /// step.
        /// </summary>
        protected override void OnBackKeyPress(CancelEventArgs e)
        {
            if (_canNowReturnToMainPage && !_isFiltersHistoryVisible)
            {
                string caption = "取消更改";
                string message = "该操作将取消对照片的修改项,并返回选择照片.你确定要退出?";
                MessageBoxResult result = MessageBox.Show(message, caption, MessageBoxButton.OKCancel);
                if (result == MessageBoxResult.OK)
                {
                    App.PhotoStream = null;
                    App.OriginalPhoto = null;

                    NavigationContext.QueryString.Clear();
                }
                else
                    e.Cancel = true;
            }
            else
            {
                if (!_canNowReturnToMainPage)
                {
                    // Leaves the open sub-panel without keeping a pending filter, using the same
                    // back-step logic as the on-screen buttons.
                    CancelFilter_Click(this, new RoutedEventArgs());
                }

                if (_isFiltersHistoryVisible)
                {
                    btnShowHideFilters_Click(this, null);
                }
                e.Cancel = true;
            }
        }

        protected override void OnNavigatedTo(NavigationEventArgs e)
        {
            // These App flags are set before navigating away and are cleared once handled, so a
            // later return to this page does not crop or share a second time.
            if (App.NavigatingFromCrop)
            {
                _viewModel.Crop();
                App.NavigatingFromCrop = false;
            }
            else if (App.NavigatingFromFacebook)
            {
                _viewModel.ShareByFacebook(txtSave.Text);
                App.NavigatingFromFacebook = false;
            }

            base.OnNavigatedTo(e);
        }
        #endregion

        #region Filters
        private void AddNegative()
        {
            spEffects.Visibility = Visibility.Collapsed;

            txtSimpleEffect.Text = "底片";
            // Effects without a parameter use the simple-effect grid, which returns to the effects
            // list when closed.
            gdSimpleEffect.Visibility = Visibility.Visible;

            _viewModel.AddNegativeEffect();
        }

        private void AddSepia()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "泛黄";
            OneSliderParam.Text = "对比度";
            // Tag "特效" marks the one-slider grid as opened from the effects list, so closing it
            // returns there.
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddSepiaEffect();
        }

        private void AddVignette()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "虚光";
            OneSliderParam.Text = "暗值";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddVignetteEffect();
        }

        private void AddSaturation()
        {
            spEdit.Visibility = Visibility.Collapsed;
            // Saturation has its own grid, which always returns to the edit list.
            gdSaturation.Visibility = Visibility.Visible;

            _viewModel.AddSaturation();
        }

        private void AddBlackAndWhite()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "黑 & 白";
            OneSliderParam.Text = "对比度";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddBlackAndWhiteEffect();
        }

        private void AddBrightness()
        {
            spEdit.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "亮度";
            OneSliderParam.Text = "值";
            // Tag "编辑" sends the one-slider grid back to the edit list when it closes.
            gdOneSlider.Tag = "编辑";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddBrightnessEffect();
        }

        private void AddContrast()
        {
            spEdit.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "对比度";
            OneSliderParam.Text = "值";
            gdOneSlider.Tag = "编辑";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddContrastEffect();
        }

        private void AddLomo()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "LOMO";
            OneSliderParam.Text = "对比度";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddLomoEffect();
        }

        private void AddNoise()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "噪点";
            OneSliderParam.Text = "亮度";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddNoiseEffect();
        }

        private void AddSharpen()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "锐化";
            OneSliderParam.Text = "强度";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddSharpenEffect();
        }

        private void AddBlur()
        {
            spEffects.Visibility = Visibility.Collapsed;

            txtSimpleEffect.Text = "模糊";
            gdSimpleEffect.Visibility = Visibility.Visible;

            _viewModel.AddBlurEffect();
        }

        private void AddEmboss()
        {
            spEffects.Visibility = Visibility.Collapsed;

            txtSimpleEffect.Text = "浮雕";
            gdSimpleEffect.Visibility = Visibility.Visible;

            _viewModel.AddEmbossEffect();
        }

        private void AddEdgeDetection()
        {
            spEffects.Visibility = Visibility.Collapsed;

            txtSimpleEffect.Text = "反色";
            gdSimpleEffect.Visibility = Visibility.Visible;

            _viewModel.AddEdgeDetectionEffect();
        }

        private void AddPosterize()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "渲染";
            OneSliderParam.Text = "强度";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddPosterizeEffect();
        }

        private void AddXRay()
        {
            spEffects.Visibility = Visibility.Collapsed;

            OneSliderName.Text = "镭射";
            OneSliderParam.Text = "对比度";
            gdOneSlider.Tag = "特效";
            gdOneSlider.Visibility = Visibility.Visible;

            _viewModel.AddXRayEffect();
        }
        #endregion
        #region Crop,Rotate and Original
        private void RotateRight(object sender, RoutedEventArgs e)
        {
            _viewModel.RotateRight();
        }

        private void RotateLeft(object sender, RoutedEventArgs e)
        {
            _viewModel.RotateLeft();
        }

        private void Crop(object sender, RoutedEventArgs e)
        {
            // The photo is handed over through a static on App because the relative Uri carries
            // only a path.
            App.PhotoToCrop = _viewModel.VisiblePhotoSource;

            NavigationService.Navigate(new Uri("/Views/CropingPage.xaml", UriKind.Relative));
        }

        private void btnShowOriginal_ManipulationStarted(object sender, ManipulationStartedEventArgs e)
        {
            // The original shows while the button is held and hides when the manipulation ends.
            ShowOriginalPhoto.Begin();
        }

        private void btnShowOriginal_ManipulationCompleted(object sender, ManipulationCompletedEventArgs e)
        {
            HideOriginalPhoto.Begin();
        }
        #endregion
    }
}
