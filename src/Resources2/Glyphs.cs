/*
 * Exposes each ribbon and menu image as a static property whose getter creates a new bitmap 16, 32
 * or 48 pixels square, as its name gives.
 */
using System.Drawing;

namespace Resources2
{
    /// <summary>
    /// The ribbon and menu images, as blank placeholders of the sizes their names give.
    /// </summary>
    internal static class Glyphs
    {
        /// <summary>
        /// Each read returns a new Bitmap, so two reads never give the same object, and each caller
        /// owns, and should dispose, the image it receives.
        /// </summary>
        public static Image DesktopReminderIcon_48_48_32 { get { return new Bitmap(48, 48); } }

        /// <summary>
        /// A bitmap created with only a width and height uses 32-bit ARGB pixels that start fully
        /// transparent.
        /// </summary>
        public static Image application_update_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image application_update_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image bookmark_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image bookmark_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// Only a 32-pixel property exists for this image; there is no 16-pixel one to pair with
        /// it.
        /// </summary>
        public static Image cancel_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image clock_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image clock_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// Like cancel, clock_ok comes only at 32 pixels, while clock has both sizes.
        /// </summary>
        public static Image clock_ok_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image database_import_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image database_import_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image database_new_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image database_new_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// Only a 16-pixel property exists for delete.
        /// </summary>
        public static Image delete_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image document_add2_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image document_add2_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// document_edit has only the 16-pixel size, unlike document_add2 and document_import.
        /// </summary>
        public static Image document_edit_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image document_import_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image document_import_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image download_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image download_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image download_ov_help_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image download_ov_help_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image email_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image email_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image favorite_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image favorite_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image filter_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image filter_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// filter_delete comes only at 16 pixels, though filter has both sizes.
        /// </summary>
        public static Image filter_delete_16_16_32 { get { return new Bitmap(16, 16); } }

        /// <summary>
        /// Only a 16-pixel property exists for fire.
        /// </summary>
        public static Image fire_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image folder_open_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image folder_open_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image home_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image home_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image info_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image info_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image internet_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image internet_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image nav_blue_down_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image nav_blue_down_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// The left and right arrows exist only at 16 pixels, while the up and down arrows also
        /// have 32-pixel versions.
        /// </summary>
        public static Image nav_blue_left_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image nav_blue_right_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image nav_blue_up_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image nav_blue_up_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image organization_edit_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image organization_edit_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image print_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image print_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image refresh_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image refresh_32_32_32 { get { return new Bitmap(32, 32); } }

        /// <summary>
        /// save exists only at 32 pixels; save_export has both sizes.
        /// </summary>
        public static Image save_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image save_export_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image save_export_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image sound_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image sound_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image sound_mute_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image sound_mute_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image sound_repeat_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image sound_repeat_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image tree_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image tree_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image tree_collapse_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image tree_collapse_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image tree_delete_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image tree_delete_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image tree_expand_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image tree_expand_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image view_details_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image view_details_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image warning_16_16_32 { get { return new Bitmap(16, 16); } }

        public static Image warning_32_32_32 { get { return new Bitmap(32, 32); } }

        public static Image window_find_16_16_32 { get { return new Bitmap(16, 16); } }

        /// <summary>
        /// Like every property here, each read allocates a fresh image, so a caller that keeps the
        /// result avoids repeated allocation.
        /// </summary>
        public static Image window_find_32_32_32 { get { return new Bitmap(32, 32); } }
    }
}
