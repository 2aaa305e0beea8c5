/*
 * Draws each ImbeddedImage in a mixed list onto a Graphics surface, at the position upperleft
 * computes from page size and margins; items of any other type are skipped.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;

namespace DGVPrinterHelper
{
    static public class Extensions
    {
        public static void DrawImbeddedImage<T>(
            IEnumerable<T> list, Graphics g, int pagewidth, int pageheight, Margins margins)
        {
            foreach (var item in list)
            {
                if (item is DGVPrinter.ImbeddedImage)
                {
                    DGVPrinter.ImbeddedImage img = (DGVPrinter.ImbeddedImage)Convert.ChangeType(item, typeof(DGVPrinter.ImbeddedImage));
                    // The rectangle uses the image's own width and height, so the image is drawn
                    // unscaled.
                    g.DrawImage(img.theImage, new Rectangle(
                        img.upperleft(pagewidth, pageheight, margins), new Size(img.theImage.Width, img.theImage.Height)));
                }
            }
        }
    }

}
