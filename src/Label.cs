/*
 * Provides the shared behaviour of designer labels that sit inside a parent item: margins,
 * background fill, optional background image, borders and a cached minimum size. Geometry comes
 * from the parent through GetChildItemRect, so a label has no bounds of its own, and InitInstance
 * with a parent must run before drawing or margin clamping. Derived classes store margins, colours
 * and gradient settings through the abstract Inner members and compute their interior minimum
 * size. This class caches that size until DoResetMinSize is called. The background image is
 * rendered into a bitmap that is discarded whenever an image setting or the label size changes.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using CalendarVisualDesigner;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Drawing.Imaging;
using System.Drawing.Design;

namespace CalendarVisualDesigner
{
	#region Label

	/// <summary>
	/// Implements IChild so SelectItem.OnChildChanged can route change notices from this label to
	/// its parent.
	/// </summary>
	public abstract class Label : SelectItem,IChild
	{
		public delegate void ResetMinSizeEventHandler();
		/// <summary>
		/// Raised by SetMargins with the side and its clamped value, and by AdjustMargins once per
		/// side with the current values.
		/// </summary>
		public delegate void MarginIsChangedEventHandler(Common.SideType side,int value);

		private ResetMinSizeEventHandler evResetMinSize;
		private MarginIsChangedEventHandler evMarginIsChanged;
		private IParent m_Parent;
		/// <summary>
		/// Subscribed to in the constructor so a change inside the image object drops the rendered
		/// bitmap; the BackgroundImage setter moves the subscription when the object is replaced.
		/// </summary>
		private ImageFromFile m_imgBackgroundImage=new ImageFromFile();
		/// <summary>
		/// Rendered background image sized to the label rectangle; null means DrawBackground must
		/// rebuild it before drawing.
		/// </summary>
		private System.Drawing.Bitmap m_imgBackgroundImageCash=null;
		private float m_fBackgroundImageTransparency=0;
		private bool m_bBackgroundImage_ResizeToBounds=true;
		private bool m_bBackgroundImage_PreserveAspectRatio=true;
		private Common.Alignment m_BackgroundImage_HorzAlign;
		private Common.Alignment m_BackgroundImage_VertAlign;
		/// <summary>
		/// Holds the colour matrix built by the BackgroundImageTransparency setter and is passed to
		/// Common.DrawImageCash when the image is rendered.
		/// </summary>
		private System.Drawing.Imaging.ImageAttributes m_bckgImageAtt=new System.Drawing.Imaging.ImageAttributes();
		private bool m_bVisible=true;


		/// <summary>
		/// Starts true so the first GetMinInteriorSize call computes m_MinSize; DoResetMinSize sets
		/// it again.
		/// </summary>
		private bool m_bNeedRecalculateMinSize=true;
		private System.Drawing.Size m_MinSize;
		private System.Drawing.Pen m_ErrorLoadImagePen;

		public Label()
		{
			m_ErrorLoadImagePen=new System.Drawing.Pen(System.Drawing.Color.FromArgb(255,0,0),5);
			m_ErrorLoadImagePen.Alignment=PenAlignment.Inset;
			m_ErrorLoadImagePen.StartCap=LineCap.Triangle;
			m_ErrorLoadImagePen.EndCap=LineCap.Triangle;
			// Wires the default image object, so changes made to it before any replacement still
			// reset the rendered bitmap.
			m_imgBackgroundImage.Changed+=new ImageFromFile.ChangedEventHandler(this.OnBackgroundImageChanged);
		}

		//********
		public virtual void InitInstance(IView _view,IParent parent)
		{
			InitInstance(_view);
			// Runs the setter on the current value so m_bckgImageAtt receives a colour matrix; the
			// field initializer alone never builds one.
			this.BackgroundImageTransparency=m_fBackgroundImageTransparency;
			// Parent is assigned only here, so Rect, GetInteriorRect and the drag forwarding
			// depend on this overload having run.
			m_Parent=parent;
		}
		//********
		~Label()
		{
			// The pen holds a GDI+ handle, so the finalizer releases it.
			if(m_ErrorLoadImagePen!=null)m_ErrorLoadImagePen.Dispose();
		}

		//*************************************************************
		//*************************************************************
		[XmlIgnore]
		[TypeConverter(typeof(CalendarVisualDesigner.FieldsConverter))]
		public Common.Fields Margins
		{
			get
			{
				// Reads each side from the derived class into a fresh value, so changing its
				// fields afterwards does not touch the label.
				return new Common.Fields(
					GetInnerMargins(Common.SideType.Left),
					GetInnerMargins(Common.SideType.Top),
					GetInnerMargins(Common.SideType.Right),
					GetInnerMargins(Common.SideType.Bottom)
					);
			}
			set
			{
				// Passing false lets each side raise MarginIsChanged; sides are applied left, top,
				// right, bottom, so each clamp sees the opposite sides already set.
				SetMargins(Common.SideType.Left  ,value.Left  ,false);
				SetMargins(Common.SideType.Top   ,value.Top   ,false);
				SetMargins(Common.SideType.Right ,value.Right ,false);
				SetMargins(Common.SideType.Bottom,value.Bottom,false);
			}
		}
		//*************************************************************
		public int GetMargins(Common.SideType side)
		{
			return GetInnerMargins(side);
		}
		//*************************************************************
		public void SetMargins(Common.SideType side,int value, bool bReflectedBy_SideParamChanged)
		{
			// Clamping and notification happen only after InitInstance; before that the value is
			// stored as given.
			int nOld=GetInnerMargins(side);
			if(IsInitialized && nOld!=value)
			{
				// Null Graphics: the cached interior size is returned, or CalculateInteriorMinSize
				// receives null if the cache is stale.
				Size sizeMinInt=GetMinInteriorSize(null);
				Size sizeNow=new Size();
				// With no parent the available size is int.MaxValue, so the clamps below set no
				// practical upper limit.
				if(Parent==null)
				{
					sizeNow.Width=int.MaxValue;
					sizeNow.Height=int.MaxValue;
				}
				else
				{
					sizeNow=Parent.GetChildItemRect(this).Size;
				}
				// A side may use at most the space left after the minimum interior and the
				// opposite margin. Example: parent width 100, minimum interior width 30, right
				// margin 20, requested left 80: Math.Min(100-30-20, 80) gives 50.
				if(side==Common.SideType.Left)
					value=Math.Min(sizeNow.Width-sizeMinInt.Width-GetInnerMargins(Common.SideType.Right),value);
				else
					if(side==Common.SideType.Top)
					value=Math.Min(sizeNow.Height-sizeMinInt.Height-GetInnerMargins(Common.SideType.Bottom),value);
				else
					if(side==Common.SideType.Right)
					value=Math.Min(sizeNow.Width-sizeMinInt.Width-GetInnerMargins(Common.SideType.Left),value);
				else
					if(side==Common.SideType.Bottom)
					value=Math.Min(sizeNow.Height-sizeMinInt.Height-GetInnerMargins(Common.SideType.Top),value);
				// Negative requests, and parents smaller than minimum interior plus opposite
				// margin, end at 0.
				value=Math.Max(0,value);
				// The event carries the clamped value and is skipped when the clamp restores the
				// old value or when bReflectedBy_SideParamChanged is true.
				if(nOld!=value && !bReflectedBy_SideParamChanged && evMarginIsChanged!=null)
				{
					evMarginIsChanged(side,value);
				}
			}
			// Storage is written only when the final value differs, so setting a margin to its
			// current value does nothing.
			if(nOld!=value)SetInnerMargins(side,value);
		}
		//*************************************************************
		public void AdjustMargins()
		{
			Common.Fields margins=Margins;
			Common.Fields marginsNew=margins;
			// Raises MarginIsChanged once per side with the values read at the start, even when
			// they have not changed.
			if(evMarginIsChanged!=null) evMarginIsChanged(Common.SideType.Left,margins.Left);
			if(evMarginIsChanged!=null) evMarginIsChanged(Common.SideType.Top,margins.Top);
			if(evMarginIsChanged!=null) evMarginIsChanged(Common.SideType.Right,margins.Right);
			if(evMarginIsChanged!=null) evMarginIsChanged(Common.SideType.Bottom,margins.Bottom);
			if(marginsNew.Left  !=margins.Left  )SetInnerMargins(Common.SideType.Left  ,margins.Left);
			if(marginsNew.Top   !=margins.Top   )SetInnerMargins(Common.SideType.Top   ,margins.Top);
			if(marginsNew.Right !=margins.Right )SetInnerMargins(Common.SideType.Right ,margins.Right);
			if(marginsNew.Bottom!=margins.Bottom)SetInnerMargins(Common.SideType.Bottom,margins.Bottom);
		}
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		[XmlIgnore]
		[Category("Background")]
		[TypeConverter(typeof(ColorExConverter))]
		[Editor(typeof(ColorExUIEditor), typeof(UITypeEditor))]
		[DisplayName("Bkg Color")]
		public ColorEx BackgroundColor
		{
			get{return InnerBackgroundColor;}
			set{InnerBackgroundColor=value;}
		}
		//*************************************************************
		[Category("Borders")]
		[XmlIgnore]
		[Editor(typeof(ColorExUIEditor), typeof(UITypeEditor))]
		[DisplayName("Border Color")]
		[TypeConverter(typeof(ColorExConverter))]
		public ColorEx BorderColor
		{
			get{return InnerBorderColor;}
			set{InnerBorderColor=value;}
		}
		//*************************************************************
		[Category("Borders")]
		[XmlIgnore]
		[DisplayName("Borders Widths")]
		[TypeConverter(typeof(FieldsConverter))]
		public Common.Fields BordersWidths
		{
			get{return InnerBordersWidths;}
			set{InnerBordersWidths=value;}
		}
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		[Category("Background")]
		[TypeConverter(typeof(ImageFromFileConverter))]
		[Editor(typeof(ImageFromFileUIEditor), typeof(UITypeEditor))]
		[DisplayName("Bkg Image")]
		[RefreshProperties(RefreshProperties.Repaint)]
		public ImageFromFile BackgroundImage
		{
			set
			{
				if(m_imgBackgroundImage!=null)
					m_imgBackgroundImage.Changed-=new ImageFromFile.ChangedEventHandler(this.OnBackgroundImageChanged);
				m_imgBackgroundImage=value;
				if(m_imgBackgroundImage!=null)
					m_imgBackgroundImage.Changed+=new ImageFromFile.ChangedEventHandler(this.OnBackgroundImageChanged);
				// Replacing the image discards the rendered bitmap; the old object is unsubscribed
				// first so its later changes no longer reach this label.
				ResetBackgroundImageCash();
			}
			get
			{
				return m_imgBackgroundImage;
			}
		}
		private void OnBackgroundImageChanged()
		{
			ResetBackgroundImageCash();
		}
		//*************************************************************
		[Category("Background")]
		[DisplayName("Bkg Image Transparency")]
		[Editor(typeof(CalendarVisualDesigner.SliderUIEditor), typeof(UITypeEditor))]
		public float BackgroundImageTransparency
		{
			get
			{
				return m_fBackgroundImageTransparency;
			}
			set
			{
				// Clamped to 0..1, where 0 draws the image as loaded and 1 makes it fully
				// transparent.
				if(value<0)value=0;
				if(value>1)value=1;
				m_fBackgroundImageTransparency=value;
				// Identity matrix except the alpha scale 1 - transparency; for example 0.25
				// multiplies each pixel's alpha by 0.75.
				float[][] colorMatrix =
				{
					new float[5]{1,0,0,0,0},
					new float[5]{0,1,0,0,0},
					new float[5]{0,0,1,0,0},
					new float[5]{0,0,0,(1-m_fBackgroundImageTransparency),0},
					new float[5]{0,0,0,0,1}
				};
				System.Drawing.Imaging.ColorMatrix attrMatrix=new System.Drawing.Imaging.ColorMatrix(colorMatrix);
				// ColorAdjustType.Bitmap applies the matrix when bitmaps are drawn; the rendered
				// image is dropped so the next draw uses the new alpha.
				m_bckgImageAtt.SetColorMatrix(attrMatrix,System.Drawing.Imaging.ColorMatrixFlag.Default,System.Drawing.Imaging.ColorAdjustType.Bitmap);
				ResetBackgroundImageCash();
			}
		}
		/// <summary>
		/// Each image layout setting below feeds Common.DrawImageCash, so every setter drops the
		/// rendered bitmap.
		/// </summary>
		[Category("Background")]
		[DisplayName("Bkg Image Is Resized To Bounds")]
		public bool BackgroundImage_ResizeToBounds
		{
			set
			{
				m_bBackgroundImage_ResizeToBounds=value;
				ResetBackgroundImageCash();
			}
			get
			{
				return m_bBackgroundImage_ResizeToBounds;
			}
		}
		[Category("Background")]
		[DisplayName("Bkg Image Preserve Aspect Ratio")]
		public bool BackgroundImage_PreserveAspectRatio
		{
			set
			{
				m_bBackgroundImage_PreserveAspectRatio=value;
				ResetBackgroundImageCash();
			}
			get
			{
				return m_bBackgroundImage_PreserveAspectRatio;
			}
		}
		[Category("Background")]
		[DisplayName("Bkg Image Horizontal Alignment")]
		public Common.Alignment BackgroundImage_HorzAlign
		{
			set
			{
				m_BackgroundImage_HorzAlign=value;
				ResetBackgroundImageCash();
			}
			get
			{
				return m_BackgroundImage_HorzAlign;
			}
		}
		[Category("Background")]
		[DisplayName("Bkg Image Vertical Alignment")]
		public Common.Alignment BackgroundImage_VertAlign
		{
			set
			{
				m_BackgroundImage_VertAlign=value;
				ResetBackgroundImageCash();
			}
			get
			{
				return m_BackgroundImage_VertAlign;
			}
		}
		//*************************************************************
		//*************************************************************
		[XmlIgnore]
		[Category("Background")]
		[DisplayName("Bkg Color 2")]
		[TypeConverter(typeof(ColorExConverter))]
		[Editor(typeof(ColorExUIEditor), typeof(UITypeEditor))]
		public ColorEx BackgroundColor2
		{
			get{return InnerBackgroundColor2;}
			set{InnerBackgroundColor2=value;}
		}
		//*************************************************************
		[Category("Background")]
		[DisplayName("Bkg Is Gradient")]
		[XmlIgnore]
		public bool IsGradientBackground
		{
			get{return InnerIsGradientBackground;}
			set{InnerIsGradientBackground=value;}
		}
		[Category("Background")]
		[DisplayName("Bkg Gradient Angle")]
		[XmlIgnore]
		public int GradientBackgroundAngle
		{
			get{return InnerGradientBackgroundAngle;}
			set
			{
				// Values outside 0..359 fall back to 0 rather than wrapping; for example both 360
				// and -90 become 0.
				if(value<0 || value>=360)value=0;
				InnerGradientBackgroundAngle=value;
			}
		}
	
		[DisplayName("Is Visible")]
		public bool IsVisible
		{
			// Hides only the fill, image and borders; Draw still paints the selection frame.
			set{m_bVisible=value;}
			get{return m_bVisible;}
		}

		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		[XmlIgnore]
		[Browsable(false)]
		public override System.Drawing.Rectangle Rect
		{
			// Bounds are owned by the parent, so assigned values are ignored and reading requires
			// a parent.
			set{;}
			get{return Parent.GetChildItemRect(this);}
		}

		protected virtual void DrawBackground(System.Drawing.Graphics g)
		{
			// Rect asks the parent on each read, so it is read once and reused for the fill, image
			// and borders.
			Rectangle rect=Rect;

			Brush brush;
			if(IsGradientBackground)
			{
				// The gradient rectangle starts one pixel up and left of the fill while its right
				// and bottom edges stay put; for rect (10,10,50,20) it is (9,9,51,21). The angle
				// is in degrees, as LinearGradientBrush takes it.
				Rectangle rectExp=rect;
				rectExp.X--;rectExp.Y--;rectExp.Width++;rectExp.Height++;
				brush=new LinearGradientBrush(
					rectExp,
					BackgroundColor.ColorValue,
					BackgroundColor2.ColorValue,
					GradientBackgroundAngle);
			}
			else
			{
				ColorEx c=BackgroundColor;
				brush=new SolidBrush(c.ColorValue);
			}
			g.FillRectangle(brush,rect);


			// A bitmap that failed to load is shown with the error marker instead of the image;
			// with no image object nothing is drawn.
			if(m_imgBackgroundImage!=null && !m_imgBackgroundImage.IsErrorLoadBitmap)
			{

				if(m_imgBackgroundImageCash!=null)
				{
					// The rendered bitmap fits a single label size; after a resize it is discarded
					// and rebuilt for the new rectangle.
					if(!m_imgBackgroundImageCash.Size.Equals(rect.Size))ResetBackgroundImageCash();
				}
				if(m_imgBackgroundImageCash==null)
				{

					// If Common.DrawImageCash returns null, the check below skips the image for
					// this draw.
					m_imgBackgroundImageCash=Common.DrawImageCash(
						m_imgBackgroundImage.Bitmap,
						rect,
						m_bckgImageAtt,
						m_BackgroundImage_HorzAlign,
						m_BackgroundImage_VertAlign,
						m_bBackgroundImage_ResizeToBounds,
						m_bBackgroundImage_PreserveAspectRatio
						);
				}
				if(m_imgBackgroundImageCash!=null)
				{
					// Only the part inside the view's changed region is copied. Example: rect
					// (100,50,200,100) and changed bounds (150,60,300,20) intersect to
					// (150,60,150,20), so the source rectangle is (50,10,150,20) in bitmap
					// coordinates.
					RectangleF rectfChangedF=View.ChangedRegion.Rgn.GetBounds(g);
					// The casts truncate fractional bounds toward zero.
					Rectangle rectUseChanged=new Rectangle((int)rectfChangedF.X,(int)rectfChangedF.Y,(int)rectfChangedF.Width,(int)rectfChangedF.Height);
					rectUseChanged.Intersect(rect);
					if(rectUseChanged.Width>0 && rectUseChanged.Height>0)
					{
						Rectangle rectSrc=new Rectangle(
							rectUseChanged.X-rect.X,
							rectUseChanged.Y-rect.Y,
							rectUseChanged.Width,
							rectUseChanged.Height);
						g.DrawImage(
							m_imgBackgroundImageCash,
							rectUseChanged,
							rectSrc,
							GraphicsUnit.Pixel);
					}
				}
			}
			else if(m_imgBackgroundImage!=null)
			{
				Common.DrawErrorLoadImage(g,rect);
			}



//*****************
			Common.Fields fields=BordersWidths;
			// Borders are drawn only when at least one width is positive.
			if(fields.Left>0 || fields.Top>0 || fields.Right>0 || fields.Bottom>0)
			{
				RectangleF rectfClip=new RectangleF(rect.X,rect.Y,rect.Width,rect.Height);

				// Strips are painted into a transparent bitmap the size of rect in local
				// coordinates, then copied onto g at rect.
				Bitmap bitmap=new Bitmap((int)rectfClip.Width,(int)rectfClip.Height,g);
				bitmap.MakeTransparent();
				Graphics grTmp=Graphics.FromImage(bitmap);
				grTmp.PageUnit=GraphicsUnit.Pixel;
				grTmp.InterpolationMode=System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;

				System.Collections.ArrayList arrayRectList=new System.Collections.ArrayList();
				// Each strip hugs its edge; for a 200x100 label with left 3 and right 2 the strips
				// are (0,0,3,100) and (198,0,2,100), and corners overlap where adjacent sides are
				// both set.
				if(fields.Left>0)   arrayRectList.Add(new Rectangle(0                         ,0                          ,fields.Left     ,rect.Height));
				if(fields.Top>0)    arrayRectList.Add(new Rectangle(0                         ,0                          ,rect.Width      ,fields.Top));
				if(fields.Right>0)  arrayRectList.Add(new Rectangle(rect.Width-fields.Right,0                          ,fields.Right    ,rect.Height));
				if(fields.Bottom>0) arrayRectList.Add(new Rectangle(0                         ,rect.Height-fields.Bottom  ,rect.Width      ,fields.Bottom));

				SolidBrush br=new SolidBrush(BorderColor.ColorValue);
				grTmp.FillRectangles(br,(Rectangle[])arrayRectList.ToArray(typeof(Rectangle)));

				g.DrawImage(bitmap,rect,0,0,rectfClip.Width,rectfClip.Height,GraphicsUnit.Pixel);

				// The temporary brush, graphics and bitmap are disposed here; the fill brush is
				// disposed after the border step.
				br.Dispose();
				grTmp.Dispose();
				bitmap.Dispose();
			}

			brush.Dispose();
		}
		//*************************************************************
		//*************************************************************
		//*************************************************************

		public override void Draw(Graphics g,Graphics zoom_g)
		{
			// IsVisible gates only the content; the selection frame is drawn on zoom_g whenever
			// one is given, so a hidden label still shows its frame.
			if(IsVisible)InnerDraw(g,zoom_g);
			if(zoom_g!=null)
				GetSelectFrame().Draw(zoom_g,View.Zoom);
		}
		
		protected override void InnerDraw(Graphics g,Graphics zoom_g)
		{
			DrawBackground(g);
		}

		public System.Drawing.Size GetMinSize(Graphics g)
		{
			Size size=GetMinInteriorSize(g);
			// The interior minimum is raised to at least 5 in each direction before the margins
			// are added. Example: interior 3x40 with margins left 2, right 4, top 1, bottom 1
			// gives 11x42.
			size.Width=Math.Max(5,size.Width);
			size.Height=Math.Max(5,size.Height);
			size.Width+=GetMargins(Common.SideType.Left)+GetMargins(Common.SideType.Right);
			size.Height+=GetMargins(Common.SideType.Top)+GetMargins(Common.SideType.Bottom);
			return new Size(size.Width,size.Height);
		}
		//*************************************************************
		[XmlIgnore]
		[Browsable(false)]
		public IParent Parent
		{
			get{return m_Parent;}
		}
		//*************************************************************
		public virtual System.Drawing.Rectangle GetInteriorRect()
		{
			// Parent rectangle shrunk by the four margins; no lower bound is applied here.
			Rectangle r=Parent.GetChildItemRect(this);
			r.X+=GetMargins(Common.SideType.Left);
			r.Y+=GetMargins(Common.SideType.Top);
			r.Width-=GetMargins(Common.SideType.Left)+GetMargins(Common.SideType.Right);
			r.Height-=GetMargins(Common.SideType.Top)+GetMargins(Common.SideType.Bottom);
			return r;
		}
		//*************************************************************
		public System.Drawing.Size GetMinInteriorSize(Graphics g)
		{
			// Computed once and reused until DoResetMinSize marks it stale; the Graphics passed on
			// that computing call, possibly null, is the one used.
			if(m_bNeedRecalculateMinSize)
			{
				m_MinSize=CalculateInteriorMinSize(g);
				m_bNeedRecalculateMinSize=false;
			}
			return new Size(m_MinSize.Width,m_MinSize.Height);
		}

		protected abstract Size CalculateInteriorMinSize(Graphics g);
		public void DoResetMinSize()
		{
			// Marks the cache stale before raising ResetMinSize, so handlers that call GetMinSize
			// get a freshly computed value.
			m_bNeedRecalculateMinSize=true;
			if(evResetMinSize!=null)evResetMinSize();
		}

		[Browsable(false)]
		public bool NeedRecalculateMeasures
		{
			// True until GetMinInteriorSize recomputes the cached size.
			get{return m_bNeedRecalculateMinSize;}
		}
		//*************************************************************
		//*************************************************************
		protected abstract int GetInnerMargins(Common.SideType side);
		protected abstract void SetInnerMargins(Common.SideType side,int value);
		//*************************************************************
		//*************************************************************
		protected abstract Common.Fields InnerBordersWidths{get; set;}
		protected abstract ColorEx InnerBorderColor{get; set;}
		protected abstract ColorEx InnerBackgroundColor{get; set;}

		protected abstract ColorEx InnerBackgroundColor2{get; set;}
		protected abstract bool InnerIsGradientBackground{get; set;}
		protected abstract int InnerGradientBackgroundAngle{get; set;}

		//*************************************************************
		//*************************************************************
		#region SelectFrame
		protected override object CreateSelectFrame()
		{
			// ReCreateSelectFrame calls this only while no frame exists, so each label keeps one
			// LabelSelectFrame bound to it.
			return new LabelSelectFrame(this);
		}
		//*************************************************************
		public override void OnDragPositionMove(Size sizeMove,bool bMouse)
		{
			// A drag on a label moves its parent instead. Non-mouse moves reach the parent only
			// when it is not selected itself, and empty moves are dropped.
			if(Parent is SelectItem)
			{
				SelectItem si=(SelectItem)Parent;
				if(bMouse || !si.IsSelected)
				{
					if(!sizeMove.IsEmpty)si.OnDragPositionMove(sizeMove,bMouse);
				}
			}
		}
		//*************************************************************
		public override void OnDragPositionCancel()
		{
			// Cancel and capture are passed to the parent without the conditions that moves have.
			if(Parent is SelectItem)
			{
				SelectItem si=(SelectItem)Parent;
				si.OnDragPositionCancel();
			}
		}
		//*************************************************************
		public override void OnDragPositionCapture()
		{
			if(Parent is SelectItem)
			{
				((SelectItem)Parent).OnDragPositionCapture();
			}
		}
		#endregion
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		//*************************************************************
		private void ResetBackgroundImageCash()
		{
			// Disposes the rendered bitmap before dropping it so its GDI+ memory is released at
			// once.
			if(m_imgBackgroundImageCash!=null)m_imgBackgroundImageCash.Dispose();
			m_imgBackgroundImageCash=null;
		}
		//*************************************************************
		//*************************************************************
		//*************************************************************
	
		public event ResetMinSizeEventHandler ResetMinSize
		{
			// Synchronized add and remove lock the instance while the handler list changes, so
			// concurrent subscriptions do not lose handlers.
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{evResetMinSize+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove    {evResetMinSize-=value;}
		}
		//*************************************************************
	
		public event MarginIsChangedEventHandler MarginIsChanged
		{
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			add{evMarginIsChanged+=value;}
			[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
			remove    {evMarginIsChanged-=value;}
		}
	}
	#endregion
}
