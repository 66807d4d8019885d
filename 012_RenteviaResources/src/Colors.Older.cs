/*
 * Defines the application's fixed colours as static members for binding from XAML. Simple
 * foregrounds and indicator colours are ready-made SolidColorBrush objects. Each toast type has
 * four plain Color values: two backgrounds, a border and a foreground. Values with matching RGB
 * link related elements, such as title text and the success toast.
 */
using System.Windows.Media;

namespace Rentevia.Resources
{
    /// <summary>
    /// Provides access to the Color constants packaged with the current 
    /// version of the WPF user control library. 
    /// </summary>
    /// <example><code>Add A Color In Xaml: 
    /// <![CDATA[<Label Foreground="{x:Static UtilityLibrary:Colors.Title_Forground}">]]>
    /// </code></example>
    public static class Colors
    {
        /// <summary>
        /// The five strength brushes run from reds (205,92,92 and 240,128,128) through a muted
        /// green (143,188,139) to stronger greens (60,179,113 and 34,139,34). Each brush is shared
        /// by every element that binds to it.
        /// </summary>
        public static readonly SolidColorBrush PasswordStrengthIndicator_VeryWeakColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(205, 92, 92));
        public static readonly SolidColorBrush PasswordStrengthIndicator_WeakColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 128, 128));
        public static readonly SolidColorBrush PasswordStrengthIndicator_GoodColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(143, 188, 139));
        public static readonly SolidColorBrush PasswordStrengthIndicator_StrongColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(60, 179, 113));
        public static readonly SolidColorBrush PasswordStrengthIndicator_VeryStrongColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(34, 139, 34));

        /// <summary>
        /// Mid grey with equal channels (192,192,192).
        /// </summary>
        public static readonly SolidColorBrush PasswordStrengthIndicator_NeutralColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(192, 192, 192));

        /// <summary>
        /// Same RGB as the error toast background (220,78,77).
        /// </summary>
        public static readonly SolidColorBrush ValidationError_Forground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(220, 78, 77));

        /// <summary>
        /// Same RGB as the success toast background (0,138,46).
        /// </summary>
        public static readonly SolidColorBrush Title_Forground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 138, 46));
        
        /// <summary>
        /// FromArgb takes alpha first, so 255 is fully opaque. Both success backgrounds hold
        /// identical values.
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Sucess_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 0, 138, 46);
        public static readonly System.Windows.Media.Color Toast_Success_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 0, 138, 46);
        /// <summary>
        /// Alpha is 0, so this border is fully transparent whatever its RGB (172,204,93).
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Success_Border_Color = System.Windows.Media.Color.FromArgb(0, 172, 204, 93);
        public static readonly System.Windows.Media.Color Toast_Success_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// FromRgb sets alpha to 255. So both error backgrounds equal the border below, which is
        /// built with FromArgb(255, 220, 78, 77).
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Error_Background_Color_1 = System.Windows.Media.Color.FromRgb(220, 78, 77);
        public static readonly System.Windows.Media.Color Toast_Error_Background_Color_2 = System.Windows.Media.Color.FromRgb(220, 78, 77);
        public static readonly System.Windows.Media.Color Toast_Error_Border_Color = System.Windows.Media.Color.FromArgb(255, 220, 78, 77);
        public static readonly System.Windows.Media.Color Toast_Error_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);
        
        /// <summary>
        /// Unlike the success and error toasts, the information toast's two backgrounds differ
        /// (153,226,235 and 121,198,205).
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Information_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 153, 226, 235);
        public static readonly System.Windows.Media.Color Toast_Information_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 121, 198, 205);
        public static readonly System.Windows.Media.Color Toast_Information_Border_Color = System.Windows.Media.Color.FromArgb(255, 105, 192, 202);
        public static readonly System.Windows.Media.Color Toast_Information_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 20, 141, 152);

        public static readonly System.Windows.Media.Color Toast_Warning_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 255, 213, 127);
        public static readonly System.Windows.Media.Color Toast_Warning_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 255, 165, 86);
        public static readonly System.Windows.Media.Color Toast_Warning_Border_Color = System.Windows.Media.Color.FromArgb(255, 249, 181, 22);
        public static readonly System.Windows.Media.Color Toast_Warning_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 194, 114, 27);

        /// <summary>
        /// The tip toast uses warm tones, with background 1 (255,237,207) lighter than background 2
        /// (248,214,158).
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Tip_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 255, 237, 207);
        public static readonly System.Windows.Media.Color Toast_Tip_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 248, 214, 158);
        public static readonly System.Windows.Media.Color Toast_Tip_Border_Color = System.Windows.Media.Color.FromArgb(255, 230, 185, 111);
        public static readonly System.Windows.Media.Color Toast_Tip_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 177, 128, 47);
        
    }
}
