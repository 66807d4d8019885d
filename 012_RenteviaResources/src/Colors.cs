/*
 * Holds shared WPF brushes and colors for password strength feedback, validation text, titles and
 * toast notifications, created once when the class is first accessed. The brushes are
 * SolidColorBrush objects, so every user shares the same instance, while the toast values are
 * Color structs copied on each read. Each toast kind defines two background colors, a border color
 * and a foreground color.
 */
using System.Windows.Media;

namespace Rentevia.Resources
{
    /// <summary>
    /// Convienience class containing pre-computet colors.
    /// </summary>
    public static class Colors
    {
        #region Password Strength Rules

        /// <summary>
        /// The five strength levels go from a dark red (205, 92, 92) and a lighter red to
        /// progressively deeper greens, ending at (34, 139, 34). These brushes are not frozen, so
        /// changing the Color of one shows everywhere it is used, and each belongs to the thread
        /// that created it.
        /// </summary>
        public static readonly SolidColorBrush PasswordStrengthIndicator_VeryWeakColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(205, 92, 92));
        public static readonly SolidColorBrush PasswordStrengthIndicator_WeakColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(240, 128, 128));
        public static readonly SolidColorBrush PasswordStrengthIndicator_GoodColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(143, 188, 139));
        public static readonly SolidColorBrush PasswordStrengthIndicator_StrongColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(60, 179, 113));
        public static readonly SolidColorBrush PasswordStrengthIndicator_VeryStrongColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(34, 139, 34));
        /// <summary>
        /// The neutral gray has 192 on every channel and stands outside the red to green scale.
        /// </summary>
        public static readonly SolidColorBrush PasswordStrengthIndicator_NeutralColor = new SolidColorBrush(System.Windows.Media.Color.FromRgb(192, 192, 192));
        #endregion Password Strength Rules

        #region Validation Errors
        /// <summary>
        /// Validation color
        /// </summary>
        public static readonly SolidColorBrush ValidationError_Forground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(220, 78, 77));
        #endregion Validation Errors

        /// <summary>
        /// Same RGB as the success toast backgrounds, so titles and success toasts share one green.
        /// </summary>
        public static readonly SolidColorBrush Title_Forground = new SolidColorBrush(System.Windows.Media.Color.FromRgb(0, 138, 46));

        #region Toast Top
        /// <summary>
        /// Both success backgrounds are identical, so anything blending between them gives a flat
        /// color.
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Sucess_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 0, 138, 46);
        public static readonly System.Windows.Media.Color Toast_Success_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 0, 138, 46);
        /// <summary>
        /// Alpha is 0, so this border is fully transparent whatever its RGB; every other toast
        /// border uses alpha 255.
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Success_Border_Color = System.Windows.Media.Color.FromArgb(0, 172, 204, 93);
        public static readonly System.Windows.Media.Color Toast_Success_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// FromRgb sets alpha to 255, so these equal FromArgb(255, 220, 78, 77) used for the border
        /// below, and they share their RGB with the validation error brush.
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Error_Background_Color_1 = System.Windows.Media.Color.FromRgb(220, 78, 77);
        public static readonly System.Windows.Media.Color Toast_Error_Background_Color_2 = System.Windows.Media.Color.FromRgb(220, 78, 77);
        public static readonly System.Windows.Media.Color Toast_Error_Border_Color = System.Windows.Media.Color.FromArgb(255, 220, 78, 77);
        public static readonly System.Windows.Media.Color Toast_Error_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 255, 255, 255);

        /// <summary>
        /// For information, warning and tip the first background is the lighter one, for example
        /// warning goes from (255, 213, 127) to (255, 165, 86).
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Information_Background_Color_1= System.Windows.Media.Color.FromArgb(255, 153, 226, 235);
        public static readonly System.Windows.Media.Color Toast_Information_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 121, 198, 205);
        public static readonly System.Windows.Media.Color Toast_Information_Border_Color = System.Windows.Media.Color.FromArgb(255, 105, 192, 202);
        /// <summary>
        /// The information, warning and tip foregrounds are darker tones of their own backgrounds,
        /// while success and error use opaque white.
        /// </summary>
        public static readonly System.Windows.Media.Color Toast_Information_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 20, 141, 152);

        public static readonly System.Windows.Media.Color Toast_Warning_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 255, 213, 127);
        public static readonly System.Windows.Media.Color Toast_Warning_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 255, 165, 86);
        public static readonly System.Windows.Media.Color Toast_Warning_Border_Color = System.Windows.Media.Color.FromArgb(255, 249, 181, 22);
        public static readonly System.Windows.Media.Color Toast_Warning_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 194, 114, 27);

        public static readonly System.Windows.Media.Color Toast_Tip_Background_Color_1 = System.Windows.Media.Color.FromArgb(255, 255, 237, 207);
        public static readonly System.Windows.Media.Color Toast_Tip_Background_Color_2 = System.Windows.Media.Color.FromArgb(255, 248, 214, 158);
        public static readonly System.Windows.Media.Color Toast_Tip_Border_Color = System.Windows.Media.Color.FromArgb(255, 230, 185, 111);
        public static readonly System.Windows.Media.Color Toast_Tip_Foregroud_Color = System.Windows.Media.Color.FromArgb(255, 177, 128, 47);
        #endregion Toast Top
    }
}
