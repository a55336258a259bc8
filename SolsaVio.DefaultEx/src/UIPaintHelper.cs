/*
 * Static GDI+ helpers that paint image-based strips, as a tiled fill, a left/middle/right bar and
 * a right-aligned centred icon, within a clip rectangle.
 */
using System.Drawing;

namespace SolsaVio.DefaultEx
{
    public static class UIPaintHelper
    {
        /// <summary>
        /// rect and clip are struct copies, so trimming the height and intersecting leave the
        /// caller's values unchanged; only the image-high strip inside clip is tiled.
        /// </summary>
        public static void FillRect(Graphics g, Rectangle rect, Rectangle clip, Image image)
        {
            rect.Height = image.Height;
            clip.Intersect(rect);
            using (TextureBrush brush = new TextureBrush(image))
                g.FillRectangle(brush, clip);
        }

        public static void DrawRect(Graphics g, Rectangle rect, Rectangle clip, Image left, Image middle, Image right)
        {
            rect.Height = left.Height;
            clip.Intersect(rect);

            // Middle spans the gap between the caps: X=10, Width=100, left 8, right 6 give start
            // 18, width 86.
            Rectangle msrc = new Rectangle(rect.X + left.Width, rect.Y, rect.Right - right.Width - rect.X - left.Width, middle.Height);
            using (TextureBrush brush = new TextureBrush(middle))
                g.FillRectangle(brush, msrc);

            Rectangle lsrc = new Rectangle(rect.X, rect.Y, left.Width, left.Height);
            if (lsrc.IntersectsWith(clip))
                g.DrawImage(left, lsrc.Location.X, lsrc.Location.Y, left.Width, left.Height);

            Rectangle rsrc = new Rectangle(rect.Right - right.Width, rect.Y, right.Width, right.Height);
            if (rsrc.IntersectsWith(clip))
                g.DrawImage(right, rsrc.Location.X, rsrc.Location.Y, right.Width, right.Height);
        }

        public static void DrawRightAlignImage(Graphics g, Rectangle rect, Rectangle clip, Image image, int rightMargin)
        {
            // Rect 200x30 at origin, margin 4, 16x16 image: drawn at (180, 7).
            Rectangle rsrc = new Rectangle(rect.Right - rightMargin - image.Width, rect.Y + (rect.Height - image.Height) /2, image.Width, image.Height);
            if (rsrc.IntersectsWith(clip))
                g.DrawImageUnscaled(image, rsrc.Location);
        }
    }
}
