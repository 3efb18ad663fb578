// Stand-in for the Windows Phone SDK: the launchers and choosers (no device here to show them) and XNA's media library, whose pictures are files in the folder that the WP_PICTURES_FOLDER setting names.
using System;
using System.IO;

namespace Microsoft.Phone.Tasks
{
    public enum TaskResult { None, OK, Cancel }

    public class TaskEventArgs : EventArgs
    {
        public TaskResult TaskResult { get; set; }
    }

    public class PhotoResult : TaskEventArgs
    {
        public Stream ChosenPhoto { get; set; }
    }

    public class PhotoChooserTask
    {
        public event EventHandler<PhotoResult> Completed;

        public bool ShowCamera { get; set; }

        /// <summary>
        /// Show does nothing and Completed is never raised here, unlike the phone, where the
        /// chooser opens and later reports through Completed.
        /// </summary>
        public void Show()
        {
        }
    }

    public class CameraCaptureTask
    {
        public event EventHandler<PhotoResult> Completed;

        public void Show()
        {
        }
    }

    public class MarketplaceDetailTask
    {
        public string ContentIdentifier { get; set; }

        public void Show()
        {
        }
    }

    public class EmailComposeTask
    {
        public string To { get; set; }

        public string Subject { get; set; }

        public string Body { get; set; }

        public void Show()
        {
        }
    }
}

namespace Microsoft.Xna.Framework.Media
{
    public class Picture
    {
        internal Picture(string path)
        {
            Path = path;
        }

        internal string Path { get; private set; }

        public Stream GetImage()
        {
            return File.OpenRead(Path);
        }
    }

    public class MediaLibrary : IDisposable
    {
        private static string Folder
        {
            get
            {
                string folder = Environment.GetEnvironmentVariable("WP_PICTURES_FOLDER")
                    ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyPictures), "Saved Pictures");
                Directory.CreateDirectory(folder);
                return folder;
            }
        }

        public Picture SavePicture(string name, Stream source)
        {
            string path = Path.Combine(Folder, Path.GetFileName(name));
            using (FileStream file = File.Create(path))
            {
                source.CopyTo(file);
            }
            return new Picture(path);
        }

        public Picture GetPictureFromToken(string token)
        {
            return new Picture(Path.Combine(Folder, Path.GetFileName(token)));
        }

        public void Dispose()
        {
        }
    }
}
