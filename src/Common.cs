using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;

namespace CalendarVisualDesigner
{
	/// <summary>
	/// Types and helpers shared by the whole designer: sides, directions and alignments of the
	/// layout, the zoom transforms and the image drawing used by the backgrounds.
	/// </summary>
	public class Common
	{
		#region Enumerations
		/// <summary>
		/// Each side is a separate bit, so Left | Right names both horizontal sides at once.
		/// </summary>
		[Flags]
		public enum SideType
		{
			Left = 0x01,
			Top = 0x02,
			Right = 0x04,
			Bottom = 0x08
		}

		public enum SideParamTypes
		{
			FieldParam,
			MarginParam,
			TextAlignParam
		}

		public enum Alignment
		{
			Center,
			Near,
			Far
		}

		[Flags]
		public enum DirectionType
		{
			Horizontal = 0x01,
			Vertical = 0x02
		}

		public enum DayOfWeekType
		{
			ShortName,
			LongName,
			FirstLetter
		}

		/// <summary>
		/// The numeric value is the count of weeks in one line; All (0) puts every week of the
		/// month in one line.
		/// </summary>
		public enum WeeksInLineType
		{
			All = 0,
			One = 1,
			Two = 2,
			Three = 3,
			Four = 4,
			Five = 5,
			Six = 6
		}

		public enum ViewStatusType
		{
			Unknown,
			Normal,
			Move,
			AreaSelection,
			PickColor
		}
		#endregion

		#region Fields
		/// <summary>
		/// Widths of the four sides of a rectangle: cell fields, label margins or borders.
		/// </summary>
		public struct Fields
		{
			public int Left;
			public int Top;
			public int Right;
			public int Bottom;

			public Fields(int left, int top, int right, int bottom)
			{
				Left = left;
				Top = top;
				Right = right;
				Bottom = bottom;
			}
		}
		#endregion

		#region DayInYear
		/// <summary>
		/// A day of a month that repeats every year, such as a public holiday.
		/// </summary>
		public class DayInYear
		{
			public int Month;
			public int Day;

			public DayInYear()
			{
			}

			public DayInYear(DateTime dt)
			{
				Month = dt.Month;
				Day = dt.Day;
			}

			public int CompareTo(DayInYear other)
			{
				if (Month != other.Month)
					return Month - other.Month;
				return Day - other.Day;
			}

			public int CompareTo(DateTime dt)
			{
				return CompareTo(new DayInYear(dt));
			}

			/// <summary>
			/// A leap year is taken, so that February 29 can be shown too.
			/// </summary>
			public override string ToString()
			{
				return new DateTime(2000, Month, Day).ToString("MMMM d");
			}
		}
		#endregion

		#region Zoom transforms
		/// <summary>
		/// From page units to zoomed pixels.
		/// </summary>
		public static int ZoomTransform(int nValue, float dZoom)
		{
			return (int)(nValue * dZoom);
		}

		public static void ZoomTransform(ref Rectangle rc, float dZoom)
		{
			int nLeft = ZoomTransform(rc.Left, dZoom);
			int nTop = ZoomTransform(rc.Top, dZoom);
			rc = Rectangle.FromLTRB(nLeft, nTop, ZoomTransform(rc.Right, dZoom), ZoomTransform(rc.Bottom, dZoom));
		}

		/// <summary>
		/// From zoomed pixels back to page units.
		/// </summary>
		public static int UnZoomTransform(int nValue, float dZoom)
		{
			return (int)(nValue / dZoom);
		}

		/// <summary>
		/// The edges are widened outwards, so the result covers every page pixel that the zoomed
		/// rectangle touches.
		/// </summary>
		public static void UnZoomTransform(ref Rectangle rc, float dZoom)
		{
			rc = Rectangle.FromLTRB(
				(int)Math.Floor(rc.Left / dZoom),
				(int)Math.Floor(rc.Top / dZoom),
				(int)Math.Ceiling(rc.Right / dZoom),
				(int)Math.Ceiling(rc.Bottom / dZoom));
		}
		#endregion

		#region Drawing
		public static StringAlignment GetStringAlignment(Alignment align)
		{
			StringAlignment result = StringAlignment.Center;
			if (align == Alignment.Near)
				result = StringAlignment.Near;
			else if (align == Alignment.Far)
				result = StringAlignment.Far;
			return result;
		}

		private static int GetAlignedPos(Alignment align, int nBounds, int nSize)
		{
			int nPos = (nBounds - nSize) / 2;
			if (align == Alignment.Near)
				nPos = 0;
			else if (align == Alignment.Far)
				nPos = nBounds - nSize;
			return nPos;
		}

		/// <summary>
		/// Draws the image once into a bitmap of the bounds' size, so that later paints only copy
		/// it. Returns null when there is no image or the bounds are empty.
		/// </summary>
		public static Bitmap DrawImageCash(Bitmap bmp, Rectangle bounds, ImageAttributes imgAtt,
			Alignment horzAlign, Alignment vertAlign, bool bResizeToBounds, bool bPreserveAspectRatio)
		{
			if (bmp == null || bounds.Width <= 0 || bounds.Height <= 0)
				return null;

			Size sizeImage = bmp.Size;
			if (bResizeToBounds)
			{
				if (bPreserveAspectRatio)
				{
					double dScale = Math.Min((double)bounds.Width / bmp.Width, (double)bounds.Height / bmp.Height);
					sizeImage = new Size((int)(bmp.Width * dScale), (int)(bmp.Height * dScale));
				}
				else
					sizeImage = bounds.Size;
			}

			Rectangle rcDest = new Rectangle(
				GetAlignedPos(horzAlign, bounds.Width, sizeImage.Width),
				GetAlignedPos(vertAlign, bounds.Height, sizeImage.Height),
				sizeImage.Width, sizeImage.Height);

			Bitmap bmpCash = new Bitmap(bounds.Width, bounds.Height);
			Graphics g = Graphics.FromImage(bmpCash);
			g.InterpolationMode = InterpolationMode.HighQualityBicubic;
			g.DrawImage(bmp, rcDest, 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, imgAtt);
			g.Dispose();
			return bmpCash;
		}

		/// <summary>
		/// Marks the place of an image that could not be loaded with a checker pattern.
		/// </summary>
		public static void DrawErrorLoadImage(Graphics g, Rectangle rc)
		{
			HatchBrush brush = new HatchBrush(HatchStyle.LargeCheckerBoard, Color.LightGray, Color.White);
			g.FillRectangle(brush, rc);
			brush.Dispose();
		}

		/// <summary>
		/// quality is the JPEG quality from 1 (smallest file) to 100 (best picture).
		/// </summary>
		public static void SaveJPGWithCompressionSetting(Image image, string szFileName, long lQuality)
		{
			ImageCodecInfo jpegCodec = null;
			foreach (ImageCodecInfo codec in ImageCodecInfo.GetImageEncoders())
			{
				if (codec.FormatID == ImageFormat.Jpeg.Guid)
					jpegCodec = codec;
			}

			EncoderParameters encParams = new EncoderParameters(1);
			encParams.Param[0] = new EncoderParameter(Encoder.Quality, lQuality);
			image.Save(szFileName, jpegCodec, encParams);
		}
		#endregion
	}
}
