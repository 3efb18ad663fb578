/*
 * Builds a six-by-seven month calendar of PhotoInfoViewModel cells, attaching the stored photo
 * entry for each date that has one. ReloadData and ReloadPhotos allocate a fresh grid and call
 * SetDaysInArray. That method finds the first and last dates shown, filters the repository's
 * entries to that span, then fills the cells row by row before raising the DaysArray change.
 */
using System;
using System.Collections.Generic;
using ZendaLio.Framework.Data.Sqlite;
using ZendaLio.Phone.Photo365.DataModel;
using ZendaLio.Phone.Photo365.DataModel.Repositories;
using ZendaLio.Framework;
using System.Linq;
using System.IO.IsolatedStorage;
using System.Globalization;
using ZendaLio.Phone.Photo365.UI;
using ZendaLio.Framework.ViewModels;
using ZendaLio.Framework.Threading;

namespace ZendaLio.Phone.Photo365.ViewModels
{
	public class MainViewModel : ViewModelBase
	{
		readonly IPhotoEntryRepository _repository = ServiceLocator.GetInstance<IPhotoEntryRepository>();

		private PhotoInfoViewModel[,] _daysArray;
		public PhotoInfoViewModel[,] DaysArray
		{
			get { return _daysArray; }
			set
			{
				_daysArray = value;
				NotifyOfPropertyChange(() => DaysArray);
			}
		}

		private DateTime _currentDate;
		public DateTime CurrentDate
		{
			get { return _currentDate; }
			set
			{
				_currentDate = value;
				NotifyOfPropertyChange(() => CurrentDate);
			}
		}

		private DayOfWeek _firstDayInWeek;
		public DayOfWeek FirstDayInWeek
		{
			get {return _firstDayInWeek; }
			set
			{
				_firstDayInWeek = value;
				NotifyOfPropertyChange(() => FirstDayInWeek);
			}
		}

		private Action _onLoadDataCompleted;
		
		/// <summary>
		/// The callback runs after every grid rebuild without a null check, so it must be supplied.
		/// Column order follows the current culture's first weekday.
		/// </summary>
		public MainViewModel(Action onLoadDataCompleted)
		{
			_onLoadDataCompleted = onLoadDataCompleted;
			_firstDayInWeek = CultureInfo.CurrentCulture.DateTimeFormat.FirstDayOfWeek;
		}

		public void ReloadData()
		{
			// Sets the field directly, so no CurrentDate change is raised. The grid is rebuilt for
			// today's month, whereas ReloadPhotos keeps the month being viewed.
			_currentDate = DateTime.Now;
			if (_daysArray != null)
			{
				Array.Clear(_daysArray, 0, _daysArray.Length);
			}
			_daysArray = new PhotoInfoViewModel[6, 7];
			SetDaysInArray();
		}

		public void ReloadPhotos()
		{
			if (_daysArray != null)
			{
				Array.Clear(_daysArray, 0, _daysArray.Length);
			}
			_daysArray = new PhotoInfoViewModel[6, 7];
			SetDaysInArray();
		}

		public void GoToNextMonth()
		{
			// Only moves the month and raises the change; the grid keeps showing the old month
			// until ReloadPhotos runs.
			CurrentDate = CurrentDate.AddMonths(1);
		}

		public void GoToPreviousMonth()
		{
			CurrentDate = CurrentDate.AddMonths(-1);
		}

		private void SetDaysInArray()
		{
			int daysInMonth = DateTime.DaysInMonth(_currentDate.Year, _currentDate.Month);
			int row = 0;
			int col = 0;

			DayOfWeek firstDayOfWeek = (new DateTime(_currentDate.Year, _currentDate.Month, 1)).DayOfWeek;
			// This is the zero-based column of the 1st. For example, with Monday as the first
			// weekday and the 1st falling on a Sunday, DayToNumber returns 7, so col is 6.
			col = DayToNumber(firstDayOfWeek) - 1;
			int daysInLastMonth = (_currentDate.Month > 1) ? DateTime.DaysInMonth(_currentDate.Year, _currentDate.Month - 1) : DateTime.DaysInMonth(_currentDate.Year, 12);
			var startDate = new DateTime(_currentDate.Year, _currentDate.Month, 1);
			var endDate = new DateTime(_currentDate.Year, _currentDate.Month, 1);

			// Runs col times, backing startDate up to the date shown in the top-left cell.
			for (int i = col - 1; i >= 0; i--)
			{
				daysInLastMonth--;
				startDate = startDate.AddDays(-1);
			}

			// Advances the cell position past each day of the month. endDate lands on the 1st of
			// the next month and then steps back to the last day.
			for (int i = 1; i <= daysInMonth; i++)
			{
				if (col == 6)
				{
					col = 0;
					row++;
				}
				else
				{
					col++;
				}
				endDate = endDate.AddDays(1);
			}
			endDate = endDate.AddDays(-1);
			int daysInNextMonth = 1;

			// Walks the remaining cells to the end of row six, so endDate becomes the date in the
			// bottom-right cell.
			while (row < 6)
			{
				if (col == 6)
				{
					col = 0;
					row++;
				}
				else
				{
					col++;
				}
				daysInNextMonth++;
				endDate = endDate.AddDays(1);
			}
			var lista = _repository.GetAll().Where(e => e.Date.Date >= startDate.Date && e.Date.Date <= endDate.Date);

			for (int i = 0; i < 6; i++)
			{
				for (int j = 0; j < 7; j++)
				{
					PhotoEntryDataModel photo = lista.FirstOrDefault(d => d.Date.Date == startDate.Date);

					PhotoInfoViewModel vm = null;

					if (photo == null)
					{
						vm = new PhotoInfoViewModel(startDate, startDate.Month == _currentDate.Month);
					}
					else
					{
						// A missing PhotoID becomes 0.
						vm = new PhotoInfoViewModel(photo.Date, startDate.Month == _currentDate.Month, photo.PhotoID.GetValueOrDefault());
					}
					_daysArray[i, j] = vm;
					startDate = startDate.AddDays(1);
				}
			}

			// When the rebuild ran off the UI thread, the change notification and the callback are
			// sent to the UI thread.
			if (!UiDispatcher.CheckAccess())
			{
				UiDispatcher.BeginInvoke(new Action(this.OnDaysArrayLoaded));
			}
			else
			{
				NotifyOfPropertyChange(() => DaysArray);
				_onLoadDataCompleted.Invoke();
			}
		}

		private int DayToNumber(DayOfWeek day)
		{
			// Shifts weekdays so the culture's first day maps to 1 and its last to 7. Zero or
			// negative results wrap by adding 7.
			int difference = - (int) _firstDayInWeek;
			var result = (int) day + difference + 1;
			if (result <= 0)
			{
				result = 7 + result;
			}
			return result;
		}

		private void OnDaysArrayLoaded()
		{
			NotifyOfPropertyChange(() => DaysArray);
			_onLoadDataCompleted.Invoke();
		}
	}
}
