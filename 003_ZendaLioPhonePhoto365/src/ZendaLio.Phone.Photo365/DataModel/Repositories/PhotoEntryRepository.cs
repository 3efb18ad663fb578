/*
 * Keeps photo entries in the PhotoEntry table of the SQLite file Photo365.sqlite, whose schema
 * comes from an embedded resource run at construction. Guids and dates are stored as text: dates
 * use the ISO round-trip format, which GetAll parses back with their kind. A null PhotoID or Note
 * is stored as NULL.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Data.Sqlite;
using ZendaLio.Framework.Data.Sqlite;

namespace ZendaLio.Phone.Photo365.DataModel.Repositories
{
    public class PhotoEntryRepository : IPhotoEntryRepository
    {
        private readonly SqliteDatabase _database;

        public PhotoEntryRepository()
        {
            // The resource name must match the embedded file exactly. If it is not found,
            // GetManifestResourceStream returns null and the StreamReader constructor throws.
            using (var schema = new StreamReader(typeof(PhotoEntryRepository).Assembly.GetManifestResourceStream("ZendaLio.Phone.Photo365.DataModel.Schema.sql")))
            {
                _database = new SqliteDatabase("Photo365.sqlite", schema.ReadToEnd());
            }
        }

        public List<PhotoEntryDataModel> GetAll()
        {
            var entries = new List<PhotoEntryDataModel>();
            using (SqliteConnection connection = _database.Open())
            using (SqliteCommand command = connection.CreateCommand())
            {
                // Sorts by the date text, which follows time order only while all stored dates
                // share one kind and offset.
                command.CommandText = "SELECT ID, Date, PhotoID, Note FROM PhotoEntry ORDER BY Date";
                using (SqliteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        entries.Add(new PhotoEntryDataModel
                        {
                            ID = Guid.Parse(reader.GetString(0)),
                            Date = DateTime.Parse(reader.GetString(1), CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind),
                            PhotoID = reader.IsDBNull(2) ? (Guid?)null : Guid.Parse(reader.GetString(2)),
                            Note = reader.IsDBNull(3) ? null : reader.GetString(3)
                        });
                    }
                }
            }
            return entries;
        }

        public void Add(PhotoEntryDataModel item)
        {
            // INSERT OR REPLACE makes Add an upsert, replacing any row it clashes with on a unique
            // key.
            _database.Execute("INSERT OR REPLACE INTO PhotoEntry (ID, Date, PhotoID, Note) VALUES ($0, $1, $2, $3)",
                item.ID.ToString(), item.Date.ToString("o", CultureInfo.InvariantCulture), item.PhotoID.HasValue ? item.PhotoID.ToString() : null, item.Note);
        }

        public void Delete(Guid id)
        {
            // Deleting an ID that is not stored changes nothing.
            _database.Execute("DELETE FROM PhotoEntry WHERE ID = $0", id.ToString());
        }
    }
}
