/*
 * Turns bitmap resources into WPF BitmapImage objects for binding from XAML as static members.
 * Each public field calls one of the two converters with an Images member once, when the class is
 * initialized. The converter saves the System.Drawing bitmap into a memory stream, rewinds it, and
 * lets a BitmapImage decode from it. Because every field converts during type initialization, an
 * exception in any conversion surfaces as a TypeInitializationException on first use of any
 * member.
 */
using System.IO;
using System.Windows.Media.Imaging;
using Rentevia.Resources;
using System.Drawing;

namespace Rentevia.Resources
{
    /// <summary>
    /// Provides access to the image resources packaged with the current 
    /// version of the WPF user control library. 
    /// </summary>
    /// <example><code>Add An Image In Xaml: 
    /// <![CDATA[<Page Window.Icon="{x:Static UtilityLibrary:BitmapImages.Error_48}">]]>
    /// </code></example>
    public static class BitmapImages
    {
        /// <summary>
        /// Converts a System.Drawing bitmap to a BitmapImage by encoding it as PNG in memory and
        /// decoding it back. The result does not depend on the stream, which is disposed before the
        /// caller receives the image.
        /// </summary>
        public static BitmapImage FromPngToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                // Encoding as PNG keeps the alpha channel for the WPF decoder.
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Png);
                // Save leaves the stream position at the end, so without rewinding the decoder
                // would start reading at the end of the data.
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                // OnLoad makes EndInit decode all pixels at once; without it the image would try
                // to read the stream after the using block has disposed it.
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }

        /// <summary>
        /// Same steps as the PNG converter, but the intermediate encoding is GIF, which uses an
        /// indexed palette.
        /// </summary>
        public static BitmapImage FromGifToBitmapImage(Bitmap bitmap)
        {
            using (MemoryStream memory = new MemoryStream())
            {
                bitmap.Save(memory, System.Drawing.Imaging.ImageFormat.Gif);
                memory.Position = 0;
                BitmapImage bitmapimage = new BitmapImage();
                bitmapimage.BeginInit();
                bitmapimage.StreamSource = memory;
                bitmapimage.CacheOption = BitmapCacheOption.OnLoad;
                bitmapimage.EndInit();

                return bitmapimage;
            }
        }

        /// <summary>
        /// Each field is built once during class initialization and then shared by every caller, so
        /// all bindings to a field use the same BitmapImage instance.
        /// </summary>
        public static BitmapImage Spinner_Background_Green_128 = FromPngToBitmapImage(Images.Spinner_Background_Green_128);
        public static BitmapImage Spinner_Foreground_Green_128 = FromPngToBitmapImage(Images.Spinner_Foreground_Green_128);

        public static BitmapImage Rentevia_Logo_128 = FromPngToBitmapImage(Images.Rentevia_Logo_128);
        public static BitmapImage Rentevia_Logo_Offline_128 = FromPngToBitmapImage(Images.Rentevia_Logo_Offline_128);
        public static BitmapImage Rentevia_Icon_64_png = FromPngToBitmapImage(Images.Rentevia_Icon_64_png);
        public static readonly BitmapImage Toast_Success_Icon_14 = FromPngToBitmapImage(Images.Toast_Success_Icon_14);
        public static readonly BitmapImage Toast_Success_Close_5 = FromPngToBitmapImage(Images.Toast_Success_Close_5);
        public static readonly BitmapImage Toast_Error_Icon_14 = FromPngToBitmapImage(Images.Toast_Error_Icon_14);
        public static readonly BitmapImage Toast_Error_Close_5 = FromPngToBitmapImage(Images.Toast_Error_Close_5);
        public static readonly BitmapImage Toast_Information_Icon_14 = FromPngToBitmapImage(Images.Toast_Information_Icon_14);
        public static readonly BitmapImage Toast_Information_Close_5 = FromPngToBitmapImage(Images.Toast_Information_Close_5);
        public static readonly BitmapImage Toast_Warning_Icon_14 = FromPngToBitmapImage(Images.Toast_Warning_Icon_14);
        public static readonly BitmapImage Toast_Warning_Close_5 = FromPngToBitmapImage(Images.Toast_Warning_Close_5);
        public static readonly BitmapImage Toast_Tip_Icon_14 = FromPngToBitmapImage(Images.Toast_Tip_Icon_14);
        public static readonly BitmapImage Toast_Tip_Close_5 = FromPngToBitmapImage(Images.Toast_Tip_Close_5);
        public static readonly BitmapImage Group_48 = FromPngToBitmapImage(Images.Group_48);
        public static readonly BitmapImage User_48 = FromPngToBitmapImage(Images.User_48);
        public static readonly BitmapImage Warning_32 = FromPngToBitmapImage(Images.Warning_32);
        /// <summary>
        /// The field name drops the 96x96 suffix used by the resource it reads.
        /// </summary>
        public static readonly BitmapImage QR_Code_96 = FromPngToBitmapImage(Images.QR_Code_96x96);
        public static readonly BitmapImage Facebook_64 = FromPngToBitmapImage(Images.Facebook_64);
        public static readonly BitmapImage Twitter_64 = FromPngToBitmapImage(Images.Twitter_64);
        public static readonly BitmapImage Green_Arrow_Right_128 = FromPngToBitmapImage(Images.Green_Arrow_Right_128);
        public static readonly BitmapImage White_Arrow_128 = FromPngToBitmapImage(Images.White_Arrow_128);
        public static readonly BitmapImage Tour_Welcome = FromPngToBitmapImage(Images.Tour_Welcome);
        public static readonly BitmapImage Tour_CloudStorage = FromPngToBitmapImage(Images.Tour_CloudStorage);
        public static readonly BitmapImage Tour_Share = FromPngToBitmapImage(Images.Tour_Share);
        public static readonly BitmapImage Tour_Tray = FromPngToBitmapImage(Images.Tour_Tray);
        public static readonly BitmapImage Tour_Encrypt = FromPngToBitmapImage(Images.Tour_Encrypt);
        public static readonly BitmapImage Error_48 = FromPngToBitmapImage(Images.Error_48);
    }
}
