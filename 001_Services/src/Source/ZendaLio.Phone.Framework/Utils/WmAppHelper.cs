/*
 * Reads attributes of the App element in the WMAppManifest.xml packed with the application, such
 * as its title and version, and loads the manifest again on each call.
 */
using System;
using System.IO;
using System.Windows;
using System.Xml.Linq;

namespace ZendaLio.Framework.Utils
{
    public static class WmAppHelper
    {
        public static string GetApplicationTitle()
        {
            return GetAppAttribute("Title");
        }

        public static string GetVersion()
        {
            return GetAppAttribute("Version");
        }

        private static string GetAppAttribute(string name)
        {
            using (Stream manifest = Application.GetResourceStream(new Uri("WMAppManifest.xml", UriKind.Relative)).Stream)
            {
                // A missing App element or attribute throws NullReferenceException here.
                return XDocument.Load(manifest).Root.Element("App").Attribute(name).Value;
            }
        }
    }
}
