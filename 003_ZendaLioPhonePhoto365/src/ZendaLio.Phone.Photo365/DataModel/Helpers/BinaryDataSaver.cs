/*
 * Stores bitmaps as JPEG files under Photos in isolated storage, each named by its Guid. Save
 * overwrites an existing file and creates the folder on first use. Load returns null and Delete
 * does nothing when no file exists. Each call opens and disposes its own store.
 */
using System;
using System.IO;
using System.IO.IsolatedStorage;
using System.Windows.Media.Imaging;

namespace ZendaLio.Phone.Photo365.DataModel.Helpers
{
    // The photos, as JPEG files in the app's isolated storage, by their ID.
    public static class BinaryDataSaver
    {
        private const string Folder = "Photos";

        public static void Save(Guid id, WriteableBitmap bitmap)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.DirectoryExists(Folder))
                    store.CreateDirectory(Folder);

                using (var stream = store.CreateFile(PathOf(id)))
                {
                    // Saved at full size with quality 90 of 100. JPEG is lossy, so a bitmap loaded
                    // later is not pixel for pixel the one saved.
                    bitmap.SaveJpeg(stream, bitmap.PixelWidth, bitmap.PixelHeight, 0, 90);
                }
            }
        }

        public static WriteableBitmap Load(Guid id)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(PathOf(id)))
                    return null;

                using (var stream = store.OpenFile(PathOf(id), FileMode.Open, FileAccess.Read))
                {
                    var image = new BitmapImage();
                    image.SetSource(stream);
                    // The bitmap is decoded through BitmapImage into a new WriteableBitmap while
                    // the stream is still open.
                    return new WriteableBitmap(image);
                }
            }
        }

        public static void Delete(Guid id)
        {
            using (var store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (store.FileExists(PathOf(id)))
                    store.DeleteFile(PathOf(id));
            }
        }

        private static string PathOf(Guid id)
        {
            // Guid.ToString gives the hyphenated form, e.g.
            // Photos/3f2504e0-4f89-11d3-9a0c-0305e82c3301.jpg.
            return Folder + "/" + id + ".jpg";
        }
    }
}
