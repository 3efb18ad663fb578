/*
 * One dated entry with an optional note; PhotoID is null when the entry has no photo.
 */
using System;

namespace ZendaLio.Phone.Photo365.DataModel
{
    public class PhotoEntryDataModel
    {
        public Guid ID { get; set; }

        public DateTime Date { get; set; }

        public Guid? PhotoID { get; set; }

        public string Note { get; set; }
    }
}
