/*
 * Turns System.Drawing bitmaps from Resources.Images into WPF BitmapImage objects held in static
 * fields, so UI code can use ready-decoded images directly. Every field initializer calls
 * FromPngToBitmapImage, which re-encodes the bitmap as PNG into a memory stream and has WPF decode
 * it at once. The initializers run in textual order when the class is first touched, so all images
 * are decoded together at that point, not when a given field is first read. If any initializer
 * throws, the runtime wraps it in a TypeInitializationException and rethrows that on every later
 * access to the class.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Media.Imaging;
using System.IO;

namespace Rentevia.Resources
{
    /// <summary>
    /// Convenience class containing pre-computed images.
    /// </summary>
    public static class BitmapImages
    {
        /// <summary>
        /// Background part of spinner.
        /// </summary>
        public static BitmapImage Spinner_Background_Green_128 = FromPngToBitmapImage(Resources.Images.Spinner_Background_Green_128);

        /// <summary>
        /// Foreground part of spinner.
        /// </summary>
        public static BitmapImage Spinner_Foreground_Green_128 = FromPngToBitmapImage(Resources.Images.Spinner_Foreground_Green_128);

        /// <summary>
        /// Static green spinner.
        /// </summary>
        public static BitmapImage Spinner_Still_Green_128 = FromPngToBitmapImage(Resources.Images.Spinner_Still_Green_128);

        /// <summary>
        /// Rentevia logo.
        /// </summary>
        public static BitmapImage Rentevia_Logo_128 = FromPngToBitmapImage(Resources.Images.Rentevia_Logo_128);
        /// <summary>
        /// This field and those above it lack readonly, so any code can assign a different image to
        /// them, and every later reader then sees the replacement instead of the resource image.
        /// </summary>
        public static BitmapImage Rentevia_Logo_Offline_128 = FromPngToBitmapImage(Resources.Images.Rentevia_Logo_Offline_128);
        public static BitmapImage Rentevia_Logo_Tutorial_128 = FromPngToBitmapImage(Resources.Images.Rentevia_Logo_Tutorial_128);
        public static BitmapImage Rentevia_Logo_Help_128 = FromPngToBitmapImage(Resources.Images.Rentevia_Logo_Help_128);
        public static BitmapImage Rentevia_Icon_64_png = FromPngToBitmapImage(Resources.Images.Rentevia_Icon_64_png);        
        public static BitmapImage Rentevia_Icon_128_png = FromPngToBitmapImage(Resources.Images.Rentevia_Icon_128_png);
        
        /// <summary>
        /// Each toast kind (success, error, information, warning, tip) has a pair of images, an
        /// icon and a close glyph, loaded the same way as the rest.
        /// </summary>
        public static readonly BitmapImage Toast_Success_Icon_14 = FromPngToBitmapImage(Resources.Images.Toast_Success_Icon_14);
        
        public static readonly BitmapImage Toast_Success_Close_5 = FromPngToBitmapImage(Resources.Images.Toast_Success_Close_5);

                
        public static readonly BitmapImage Toast_Error_Icon_14 = FromPngToBitmapImage(Resources.Images.Toast_Error_Icon_14);
        
        public static readonly BitmapImage Toast_Error_Close_5 = FromPngToBitmapImage(Resources.Images.Toast_Error_Close_5);
        
        
        public static readonly BitmapImage Toast_Information_Icon_14 = FromPngToBitmapImage(Resources.Images.Toast_Information_Icon_14);
        
        public static readonly BitmapImage Toast_Information_Close_5 = FromPngToBitmapImage(Resources.Images.Toast_Information_Close_5);


        public static readonly BitmapImage Toast_Warning_Icon_14 = FromPngToBitmapImage(Resources.Images.Toast_Warning_Icon_14);

        public static readonly BitmapImage Toast_Warning_Close_5 = FromPngToBitmapImage(Resources.Images.Toast_Warning_Close_5);

        
        public static readonly BitmapImage Toast_Tip_Icon_14 = FromPngToBitmapImage(Resources.Images.Toast_Tip_Icon_14);

        public static readonly BitmapImage Toast_Tip_Close_5 = FromPngToBitmapImage(Resources.Images.Toast_Tip_Close_5);

        public static readonly BitmapImage Group_48 = FromPngToBitmapImage(Resources.Images.Group_48);

        public static readonly BitmapImage User_48 = FromPngToBitmapImage(Resources.Images.User_48);

        public static readonly BitmapImage Warning_32 = FromPngToBitmapImage(Resources.Images.Warning_32);

        /// <summary>
        /// The field name differs from the resource name it reads, QR_Code_96x96, so a search for
        /// one will not find the other.
        /// </summary>
        public static readonly BitmapImage QR_Code_96 = FromPngToBitmapImage(Resources.Images.QR_Code_96x96);

		public static readonly BitmapImage Facebook_64 = FromPngToBitmapImage(Resources.Images.Facebook_64);

        public static readonly BitmapImage Twitter_64 = FromPngToBitmapImage(Resources.Images.Twitter_64);

        public static readonly BitmapImage Green_Arrow_Right_128 = FromPngToBitmapImage(Resources.Images.Green_Arrow_Right_128);
        
        public static readonly BitmapImage White_Arrow_128 = FromPngToBitmapImage(Resources.Images.White_Arrow_128);

		#region Tutorial and Tour

		/// <summary>
		/// The tour pages are separate named fields, not a collection, so code that shows them in
		/// sequence has to list each field itself.
		/// </summary>
		public static readonly BitmapImage Tour_Welcome = FromPngToBitmapImage(Resources.Images.Tour_Welcome);
		public static readonly BitmapImage Tour_CloudStorage = FromPngToBitmapImage(Resources.Images.Tour_CloudStorage);
		public static readonly BitmapImage Tour_Share = FromPngToBitmapImage(Resources.Images.Tour_Share);
		public static readonly BitmapImage Tour_Tray = FromPngToBitmapImage(Resources.Images.Tour_Tray);
		public static readonly BitmapImage Tour_Encrypt = FromPngToBitmapImage(Resources.Images.Tour_Encrypt);
		public static readonly BitmapImage Error_48 = FromPngToBitmapImage( Resources.Images.Error_48);

		/// <summary>
		/// Each tutorial is a numbered series of fields; adding a step means adding a field here
		/// with the next number and a matching resource.
		/// </summary>
		public static readonly BitmapImage Tutorial_Enc_File_01 = FromPngToBitmapImage( Resources.Images.tutorial_enc_file_01);
		public static readonly BitmapImage Tutorial_Enc_File_02 = FromPngToBitmapImage(Resources.Images.tutorial_enc_file_02);
		public static readonly BitmapImage Tutorial_Enc_File_03 = FromPngToBitmapImage( Resources.Images.tutorial_enc_file_03);

		public static readonly BitmapImage Tutorial_Open_Drive_01 = FromPngToBitmapImage( Resources.Images.tutorial_open_drive_01);
		public static readonly BitmapImage Tutorial_Open_Drive_02 = FromPngToBitmapImage( Resources.Images.tutorial_open_drive_02);
		public static readonly BitmapImage Tutorial_Open_Drive_03 = FromPngToBitmapImage( Resources.Images.tutorial_open_drive_03);

		public static readonly BitmapImage Tutorial_Dec_File_01 = FromPngToBitmapImage( Resources.Images.tutorial_dec_file_01);
		public static readonly BitmapImage Tutorial_Dec_File_02 = FromPngToBitmapImage( Resources.Images.tutorial_dec_file_02);
		public static readonly BitmapImage Tutorial_Dec_File_03 = FromPngToBitmapImage( Resources.Images.tutorial_dec_file_03);
		public static readonly BitmapImage Tutorial_Dec_File_04 = FromPngToBitmapImage( Resources.Images.tutorial_dec_file_04);

		public static readonly BitmapImage Tutorial_Add_File_01 = FromPngToBitmapImage( Resources.Images.tutorial_add_file_01);
		public static readonly BitmapImage Tutorial_Add_File_02 = FromPngToBitmapImage( Resources.Images.tutorial_add_file_02);
		public static readonly BitmapImage Tutorial_Add_File_03 = FromPngToBitmapImage( Resources.Images.tutorial_add_file_03);
		public static readonly BitmapImage Tutorial_Add_File_04 = FromPngToBitmapImage( Resources.Images.tutorial_add_file_04);

		public static readonly BitmapImage Tutorial_Share_File_01 = FromPngToBitmapImage( Resources.Images.tutorial_share_file_01);
		public static readonly BitmapImage Tutorial_Share_File_02 = FromPngToBitmapImage(Resources.Images.tutorial_share_file_02);

		#endregion Tutorial and Tour

		public static readonly BitmapImage Unchecked = FromPngToBitmapImage(Resources.Images.Unchecked);
		public static readonly BitmapImage Checked = FromPngToBitmapImage(Resources.Images.Checked);
		public static readonly BitmapImage Info_48 = FromPngToBitmapImage(Resources.Images.Info_48);

		// Sync related warnings
		public static readonly BitmapImage SyncWarningDropboxFolder = FromPngToBitmapImage(Resources.Images.Dropbox_folder);
		public static readonly BitmapImage SyncWarningDropboxSync = FromPngToBitmapImage(Resources.Images.Dropbox_sync);
		public static readonly BitmapImage SyncWarningDropboxReady = FromPngToBitmapImage(Resources.Images.Dropbox_ready);

		/// <summary>
		/// Each sync service has a folder, sync and ready image, in the same order as the Dropbox
		/// group above.
		/// </summary>
		public static readonly BitmapImage SyncWarningBoxFolder = FromPngToBitmapImage(Resources.Images.Box_folder);
		public static readonly BitmapImage SyncWarningBoxSync = FromPngToBitmapImage(Resources.Images.Box_sync);
		public static readonly BitmapImage SyncWarningBoxReady = FromPngToBitmapImage(Resources.Images.Box_ready);

		public static readonly BitmapImage SyncWarningGoogleDriveFolder = FromPngToBitmapImage(Resources.Images.gdrive_folder);
		public static readonly BitmapImage SyncWarningGoogleDriveSync = FromPngToBitmapImage(Resources.Images.gdrive_sync);
		public static readonly BitmapImage SyncWarningGoogleDriveReady = FromPngToBitmapImage(Resources.Images.gdrive_ready);

		public static readonly BitmapImage SyncWarningSugarSyncFolder = FromPngToBitmapImage(Resources.Images.SugarSync_folder);
		public static readonly BitmapImage SyncWarningSugarSyncSync = FromPngToBitmapImage(Resources.Images.SugarSync_sync);
		public static readonly BitmapImage SyncWarningSugarSyncReady = FromPngToBitmapImage(Resources.Images.SugarSync_ready);

		public static readonly BitmapImage SyncWarningSkydriveFolder = FromPngToBitmapImage(Resources.Images.Skydrive_folder);
		/// <summary>
		/// Skydrive has its own folder image but takes its sync and ready images from the Dropbox
		/// resources; each call still creates a separate BitmapImage decoded from the same data.
		/// </summary>
		public static readonly BitmapImage SyncWarningSkydriveSync = FromPngToBitmapImage(Resources.Images.Dropbox_sync);
		public static readonly BitmapImage SyncWarningSkydriveReady = FromPngToBitmapImage(Resources.Images.Dropbox_ready);

		public static readonly BitmapImage SyncWarningGeneralFolder = FromPngToBitmapImage(Resources.Images.folder);
		/// <summary>
		/// The general group also pairs its own folder image with the Dropbox sync and ready
		/// resources.
		/// </summary>
		public static readonly BitmapImage SyncWarningGeneralSync = FromPngToBitmapImage(Resources.Images.Dropbox_sync);
		public static readonly BitmapImage SyncWarningGeneralReady = FromPngToBitmapImage(Resources.Images.Dropbox_ready);

		/// <summary>
		/// Converts a specific image to a <see cref="BitmapImage"/>.
		/// </summary>
		/// <param name="bitmap">Bitmap to be converted</param>
		/// <returns>Converted image</returns>
        public static BitmapImage FromPngToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            // The using block disposes the stream on return, which works only because the image
            // has been fully decoded by then through the cache option set below.
            using (MemoryStream stream = new MemoryStream())
            {
                // PNG is lossless and keeps the alpha channel, so the WPF image matches the source
                // pixels. If bitmap is null this line throws, and inside a field initializer that
                // becomes the class-wide TypeInitializationException.
                bitmap.Save(stream, ImageFormat.Png);
                // Save leaves the position at the end of the written data; without rewinding, the
                // decoder would start reading there and find no image.
                stream.Position = 0;

                BitmapImage result = new BitmapImage();
                result.BeginInit();
                result.StreamSource = stream;
                // OnLoad makes EndInit read and decode the whole stream immediately and keep the
                // pixels in memory. With the default cache option decoding can be deferred until
                // the image is first used, and would then read a stream that is already disposed.
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.EndInit();
                // The image is not frozen, so as a WPF DispatcherObject it belongs to the thread
                // that created it; for the static fields that is whichever thread first touched
                // this class.
                return result;
            }
        }

        /// <summary>
        /// Same steps as FromPngToBitmapImage, but the intermediate format is GIF, which holds at
        /// most 256 colors per frame and a single transparent color, so gradients and soft edges of
        /// the source can come out changed.
        /// </summary>
        public static BitmapImage FromGifToBitmapImage(System.Drawing.Bitmap bitmap)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Save(stream, ImageFormat.Gif);
                // Rewinding is needed here for the same reason as in the PNG path: Save leaves the
                // stream positioned at its end.
                stream.Position = 0;

                BitmapImage result = new BitmapImage();
                result.BeginInit();
                result.StreamSource = stream;
                result.CacheOption = BitmapCacheOption.OnLoad;
                result.EndInit();
                return result;
            }
        }
    }
}
