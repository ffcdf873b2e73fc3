/*
 * Keeps one small square image per ARGB colour, filled with that colour and framed in the
 * control-text colour, so list or tree items can show colour swatches by image index.
 * GetImageIndex looks a colour up in a list kept in step with the ImageList and draws and appends
 * a new bitmap only on a miss.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace App.ImageCaching
{
    /// <summary>
    /// Holds one filled, framed square image per colour in an ImageList.
    /// </summary>
    internal class ImageListCache : IDisposable
    {
        /// <summary>
        /// Kept in step with imageList.Images: both are appended together in GetImageIndex, so a
        /// colour's position here is also its image index.
        /// </summary>
        private readonly List<Int32> colors = new List<Int32>();
        private readonly ImageList imageList;

        public ImageListCache()
        {
            imageList = new ImageList();
        }

        public Int32 ImageCount()
        {
            return imageList.Images.Count;
        }

        public ImageList GetImageList()
        {
            return imageList;
        }

        public void Dispose()
        {
            // The cast relies on every stored image being a Bitmap, which is what GetImageIndex
            // adds.
            foreach (var image in imageList.Images)
            {
                var bitmap = (Bitmap) image;
                bitmap.Dispose();
            }

            imageList.Dispose();
        }

        public Int32 GetImageIndex(Int32 color)
        {
            // The lookup is a linear search, and a repeated colour returns its existing index
            // without drawing again.
            var num = colors.IndexOf(color);
            if (num > -1)
            {
                return num;
            }

            // The bitmap takes the list's current ImageSize, so a 16x16 list gives a 16x16 swatch.
            var size = imageList.ImageSize;
            var image = new Bitmap(size.Width, size.Height);
            var graphics = Graphics.FromImage(image);
            // DrawRectangle covers width plus one pixels, so shrinking by one keeps the frame
            // inside the bitmap: at 16x16 the rectangle spans 0 to 15 and the frame lands on the
            // last row and column.
            var rect = new Rectangle(0, 0, image.Width - 1, image.Height - 1);
            var solidBrush = new SolidBrush(Color.FromArgb(color));
            graphics.FillRectangle(solidBrush, rect);
            graphics.DrawRectangle(SystemPens.ControlText, rect);
            solidBrush.Dispose();
            graphics.Dispose();
            imageList.Images.Add(image);
            colors.Add(color);
            // The colour was appended last, so Count - 1 is the position of the image just added.
            return this.colors.Count - 1;
        }
    }
}
