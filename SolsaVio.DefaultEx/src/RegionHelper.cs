/*
 * Builds clipping shapes with GDI+ and Win32 GDI. GetImageRegion turns a bitmap's opaque pixels
 * into a path of one-pixel-high rectangles. CreateRoundRegion makes a rounded-rectangle region and
 * can merge such a path into it.
 */
using System;
using System.Runtime.InteropServices;
using System.Drawing.Drawing2D;
using System.Drawing;
using System.Drawing.Imaging;
using System.Resources;

namespace SolsaVio.DefaultEx
{
	internal class RegionHelper
	{
		[DllImport("gdi32.dll")]
		static extern IntPtr CreateRoundRectRgn(int x1,int y1,int x2,int y2,int cx,int cy);
		
		[DllImport("gdi32.dll")]
		static extern bool DeleteObject(IntPtr hObject);
		
		///根据图片取得指定高度的位图区域Path
		public static GraphicsPath GetImageRegion(Image img,int x0,int y0)
		{
            // Only Bitmap images are scanned; other Image types, null, or zero sizes return null.
            Bitmap bmp = img as Bitmap;
			if(bmp == null || bmp.Width < 1 || bmp.Height < 1)
				return null;
			GraphicsPath region = new GraphicsPath();
			bool inPadding = true;
			// Each row is split into runs of opaque pixels. For example, row alphas
			// 0,255,255,0,255 with x0=2, y0=10 and y=0 give rectangles (3,10,2,1) and (6,10,1,1).
			for(int y = 0;y < bmp.Height;y ++)
			{
				inPadding = true;
				Rectangle rect = new Rectangle(0,y0+y,0,1);
				for(int x = 0;x < bmp.Width;x ++)
				{
					if(inPadding)
					{
						if(!IsPaddingColor(bmp.GetPixel(x,y)))
						{
							inPadding = false;
							rect.X = x;
						}
					}else
					{
						if(IsPaddingColor(bmp.GetPixel(x,y)))
						{
							inPadding = true;
							rect.Width = x - rect.X;
							rect.X += x0;
							region.AddRectangle(rect);
						}
					}
				}
				// A run still open at the end of the row is closed at the bitmap's right edge.
				if(!inPadding)
				{
					rect.Width = bmp.Width - rect.X;
					rect.X += x0;
					region.AddRectangle(rect);
				}
			}
			return region;
		}
		///创建Round状的区域
		public static Region CreateRoundRegion(Rectangle rect,int diam,GraphicsPath decoration)
		{
			IntPtr hRgn = IntPtr.Zero;
			try
			{
				hRgn = CreateRoundRectRgn(rect.X,rect.Y,rect.Right,rect.Bottom,diam,diam);
				if(hRgn == IntPtr.Zero)
					return null;
				using(System.Drawing.Region rgn = System.Drawing.Region.FromHrgn(hRgn))
				{
					// Scan rectangles with an identity matrix let the round shape and the
					// decoration be joined in one winding-filled path.
					RectangleF[] rects = rgn.GetRegionScans(new Matrix());
					GraphicsPath path = new GraphicsPath(FillMode.Winding);
					path.AddRectangles(rects);
					if(decoration != null)
						path.AddPath(decoration,true);					
					return new System.Drawing.Region(path);
				}
			}
			finally
			{
				// Frees the GDI handle on every exit after it is created, including on exceptions.
				if(hRgn != IntPtr.Zero)
					DeleteObject(hRgn);
			}
		}
		static bool IsPaddingColor(Color c)
		{
			// Pixels with alpha below 128 count as background.
			return c.A < 128;
		}
	}
}
