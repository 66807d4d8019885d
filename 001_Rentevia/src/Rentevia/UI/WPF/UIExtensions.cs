using Fenvivia.Common.Logging;
using System;
using System.Windows.Controls;
using System.Windows.Media;

namespace Rentevia.UI.WPF
{
    /// <summary>
    /// Provides wpf and win extensions
    /// </summary>
    public static class UIExtensions
    {
        /// <summary>
        /// Sets a pack-source-image as source of a image
        /// </summary>
        /// <param name="image">image that will be set</param>
        /// <param name="path">path to pack</param>
        public static void SetPackSource(this Image image, string path)
        {
            // Any conversion failure is logged with the path and rethrown, so callers still see
            // it; a string that converts to something other than an ImageSource leaves Source null
            // without throwing.
            try
            {
                image.Source = new ImageSourceConverter().ConvertFromString(path) as ImageSource;
            }
            catch(Exception ex)
            {
                Log.UI.Error("Could not load pack uri: " + path + ", ", ex);
                throw;
            }
        }

        /// <summary>
        /// Sets a pack-source-image to notify icon
        /// </summary>
        /// <param name="notifyIcon"></param>
        /// <param name="path"></param>
        public static void SetPackSource(this System.Windows.Forms.NotifyIcon notifyIcon, string path)
        {
            try
            {
                // new Uri(path) needs an absolute pack URI; a relative path throws here and is
                // logged and rethrown below.
                var streamInfo = System.Windows.Application.GetResourceStream(new Uri(path));

                // GetResourceStream returns null when the resource is not found, so turn that into
                // an exception that goes through the same log-and-rethrow path.
                if (streamInfo == null)
                {
                    throw new Exception("Icon \"" + path + "\" not found."); //not translateable
                }

                // The stream is disposed once the Icon has been built from it.
                using (var iconStream = streamInfo.Stream)
                {
                    notifyIcon.Icon = new System.Drawing.Icon(iconStream);
                }
            }
            catch (Exception ex)
            {
                Log.UI.Error("Could not load pack uri: " + path + ", ", ex);
                throw;
            }
        }
    }
}
