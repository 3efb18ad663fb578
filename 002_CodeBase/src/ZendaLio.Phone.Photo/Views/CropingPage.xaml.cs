using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using Microsoft.Phone.Controls;

namespace CollageMaker
{
    public partial class CropingPage : PhoneApplicationPage
	{
        private TranslateTransform transDot1;
        private TranslateTransform transDot2;
        private TranslateTransform transBorder;
        private TranslateTransform draggedDot;
        private bool isWindowDrag;

		public CropingPage()
		{
			InitializeComponent();
            isWindowDrag = false;

            DataContext = ZendaLio.Phone.Photo.App.PhotoToCrop;
            transDot1 = new TranslateTransform();
            transDot2 = new TranslateTransform();
            transBorder = new TranslateTransform();

            transDot1.X = grid.ActualWidth / 2;
            transDot1.Y = grid.ActualHeight / 2;

            transDot2.X = grid.ActualWidth / 2;
            transDot2.Y = grid.ActualHeight / 2;

            dot1.RenderTransform = transDot1;
            dot2.RenderTransform = transDot2;
            darkenBorder.RenderTransform = transBorder;
            transBorder.X = (grid.ActualWidth - ZendaLio.Phone.Photo.App.PhotoToCrop.PixelWidth) / 2;
            transBorder.Y = 0;
		}

        private void gestures_PinchDelta(object sender, PinchGestureEventArgs e)
        {
            Point p1 = e.GetPosition(this, 0);
            Point p2 = e.GetPosition(this, 1);

            transDot1.X = p1.X;
            transDot1.Y = p1.Y;

            transDot2.X = p2.X;
            transDot2.Y = p2.Y;

            CheckDots();
            UpdateCanvas();
        }

        private void UpdateCanvas()
        {
            this.transBorder.X = Math.Min(transDot1.X, transDot2.X);
            this.transBorder.Y = Math.Min(transDot1.Y, transDot2.Y);

            cropWindow.Width = Math.Abs(transDot1.X - transDot2.X);
            cropWindow.Height = Math.Abs(transDot1.Y - transDot2.Y);

            this.transBorder.X = Math.Min(transDot1.X, transDot2.X);
            this.transBorder.Y = Math.Min(transDot1.Y, transDot2.Y);
        }

        private void CheckDots()
        {
            GeneralTransform t = img.TransformToVisual(this);
            Point imgLocation1 = t.Transform(new Point(0, 0));
            Point imgLocation2 = new Point(imgLocation1.X + img.ActualWidth, imgLocation1.Y + img.ActualHeight);

            transDot1.X = Math.Max(Math.Min(imgLocation2.X, transDot1.X), imgLocation1.X);
            transDot1.Y = Math.Max(Math.Min(imgLocation2.Y, transDot1.Y), imgLocation1.Y);

            transDot2.X = Math.Max(Math.Min(imgLocation2.X, transDot2.X), imgLocation1.X);
            transDot2.Y = Math.Max(Math.Min(imgLocation2.Y, transDot2.Y), imgLocation1.Y);
        }

        private void gestures_DragStarted(object sender, DragStartedGestureEventArgs e)
        {
            if (e.OriginalSource == this.dot1 || e.OriginalSource == this.dot2)
            {
                this.draggedDot = (e.OriginalSource as UIElement).RenderTransform as TranslateTransform;
                (e.OriginalSource as UIElement).Opacity = 0.5;
            }
            else
            {
                Point p = e.GetPosition(cropWindow);

                if (p.X > 0 && p.Y > 0 && p.X < cropWindow.RenderSize.Width && p.Y < cropWindow.RenderSize.Height)
                    isWindowDrag = true;
            }
        }

        private void gestures_DragDelta(object sender, DragDeltaGestureEventArgs e)
        {
            if (draggedDot != null)
            {
                draggedDot.X += e.HorizontalChange;
                draggedDot.Y += e.VerticalChange;
            }
            else if (isWindowDrag)
            {
                this.transDot1.X += e.HorizontalChange;
                this.transDot1.Y += e.VerticalChange;
                this.transDot2.X += e.HorizontalChange;
                this.transDot2.Y += e.VerticalChange;
            }
            CheckDots();
            UpdateCanvas();
        }

        private void gestures_DragCompleted(object sender, Microsoft.Phone.Controls.DragCompletedGestureEventArgs e)
        {
            this.draggedDot = null;
            this.isWindowDrag = false;
            this.dot1.Opacity = 1;
            this.dot2.Opacity = 1;
        }

        private void PhoneApplicationPage_Loaded(object sender, RoutedEventArgs e)
        {
            this.CheckDots();
            this.UpdateCanvas();
        }

        private void AcceptClick(object sender, ManipulationCompletedEventArgs e)
        {
            IsHitTestVisible = false;
            Rect rect = new Rect();

            GeneralTransform t = img.TransformToVisual(this);
            Point imgLocation = t.Transform(new Point(0, 0));

            rect.X = (transBorder.X - imgLocation.X) / img.ActualWidth;
            rect.Y = (transBorder.Y - imgLocation.Y) / img.ActualHeight;
            rect.Width = cropWindow.Width / img.ActualWidth;
            rect.Height = cropWindow.Height / img.ActualHeight;

            ZendaLio.Phone.Photo.App.CropArea = rect;
            ZendaLio.Phone.Photo.App.NavigatingFromCrop = true;
            try
            {
                NavigationService.GoBack();
            }
            catch (Exception)
            {
            }
        }

        private void CancelClick(object sender, ManipulationCompletedEventArgs e)
        {
            ZendaLio.Phone.Photo.App.NavigatingFromCrop = false;
            try
            {
                NavigationService.GoBack();
            }
            catch (Exception)
            {
            }
        }

        private void gestures_PinchStarted(object sender, PinchStartedGestureEventArgs e)
        {
            dot1.Opacity = 0.5;
            dot2.Opacity = 0.5;
        }

        private void gestures_PinchCompleted(object sender, PinchGestureEventArgs e)
        {
            dot1.Opacity = 1;
            dot2.Opacity = 1;
        }

        private void img_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            GeneralTransform t = img.TransformToVisual(this);
            Point p1 = t.Transform(new Point(0, 0));
            Point p2 = new Point(p1.X + e.NewSize.Width, p1.Y + e.NewSize.Height);

            transDot1.X = p1.X;
            transDot1.Y = p1.Y;
            transDot2.X = p2.X;
            transDot2.Y = p2.Y;

            UpdateCanvas();
        }
    }
}
