/*
 * Shows a Document as a zoomable panel, redraws only the areas recorded as changed, and passes
 * mouse and key input to the document. Invalidate takes the changed region, which is kept in
 * unzoomed document units, scales a copy to client pixels and invalidates that area. OnPaint adds
 * the unzoomed clip back into the changed region and calls DrawPicture, which renders off-screen
 * into a bitmap and then clears the region. The same DrawPicture path, at zoom 1 and without
 * selections, serves color picking, copying to the clipboard and saving to a file. A Status value
 * switches mouse handling between normal editing, area selection and color picking, and chooses
 * the cursor to show.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace CalendarVisualDesigner
{
    /// <summary>
    /// The parent control must be a DocumentView_SelectItemProxy, because AttachDocument casts
    /// Parent to that type.
    /// </summary>
    public class DocumentView : System.Windows.Forms.Panel, IView
    {

        #region Members

        /// <summary>
        /// Set by AttachDocument. Painting, input handling and export all read it, so a document
        /// must be attached before any of them run.
        /// </summary>
        private Document m_doc;
        private bool m_bShowMarkers;
        /// <summary>
        /// Refreshed on every DrawPicture from the DPI of the target graphics. At 96 DPI it is
        /// 96/72, about 1.333 pixels per point.
        /// </summary>
        private double m_dPixelsPerPoint;
        /// <summary>
        /// Ratio of screen pixels to document units. The panel size is the document's ViewSize
        /// multiplied by this value.
        /// </summary>
        private float m_dZoom = 0.5f;
        /// <summary>
        /// Area still to be redrawn, in unzoomed document units. It grows through AddRect and is
        /// reset at the end of every DrawPicture.
        /// </summary>
        private ChangedRegionStorage m_ChangedRegion = new ChangedRegionStorage();

        /// <summary>
        /// Change this through the Status property so that the cursor and the StatusChanged event
        /// stay in step.
        /// </summary>
        private Common.ViewStatusType m_Status = Common.ViewStatusType.Normal;
        #endregion

        #region Interface

        /// <summary>
        /// Unhooks the ResetViewSize handler from any earlier document before hooking the new one,
        /// so a replaced document no longer resizes this view. The size is then applied at once
        /// from the new document's ViewSize.
        /// </summary>
        public void AttachDocument(Document doc)
        {
            if (m_doc != null)
            {
                m_doc.ResetViewSize -= new Document.ResetViewSizeEventHandler(OnResetViewSize);
            }

            m_doc = doc;
            m_doc.View = this;

            m_doc.ResetViewSize += new Document.ResetViewSizeEventHandler(OnResetViewSize);
            OnResetViewSize();

            ((DocumentView_SelectItemProxy)this.Parent).AttachDocument(doc);
        }
       
        /// <summary>
        /// Left empty because OnPaint covers the whole clip area with a single bitmap, so a
        /// separate erase step is not needed.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        /// <summary>
        /// Draw Picture into memory bitmap
        /// </summary>
        /// <param name="g"></param>
        /// <param name="rcClip"></param>
        /// <param name="dZoom"></param>
        /// <returns></returns>
        private Bitmap DrawPicture(Graphics g, Rectangle rcClip, float dZoom, bool bWithSelections)
        {
            // If changed region is empty, i.e. we don't know a 
            // current state, We have to change whole Picture
            if (ChangedRegion.IsInitiallyEmpty())
            {
                SetInvalidateRegionAll();
            }

            // First draw in a temporary bitmap
            Bitmap TemporaryBitmap = new Bitmap(rcClip.Width, rcClip.Height, g);
            // Draws in zoomed pixels relative to the clip; its scale and offset are set a few
            // lines below.
            Graphics ComprehensiveGraphics = Graphics.FromImage(TemporaryBitmap);

            // At next step we draw selections for all selected items into "semitransparent bitmap" 
            Bitmap SemiTransparentBitmap = null;
            Graphics SemiTransparentGraphics = null;
            if (bWithSelections)
            {
                SemiTransparentBitmap = new Bitmap(rcClip.Width, rcClip.Height, g);
                SemiTransparentGraphics = Graphics.FromImage(SemiTransparentBitmap);

                SemiTransparentGraphics.PageUnit = GraphicsUnit.Pixel;
                SemiTransparentGraphics.TranslateTransform(-rcClip.X, -rcClip.Y);  // set the graphics' zero point at the bitmap's one
            }

            // calculate index of elements which need to be redraw
            Rectangle rcClipCopy = rcClip;

            // There are two coordinate systems now: zoomed which should used on ComprehensiveBitmap and UnZoomed which uses on other places
            Common.UnZoomTransform(ref rcClipCopy, dZoom);
            // Receives the unzoomed copy of the clip, so the changed region is compared in
            // document units rather than in zoomed pixels.
            ChangedRegion.Intersect(rcClipCopy, ComprehensiveGraphics);
            
            // Set necessary property for a good drawing
            ComprehensiveGraphics.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic; // this gives the highest quality, but is slowest to calculate
            ComprehensiveGraphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.ClearTypeGridFit; // The best quality in free space of ClearType anti-aliasing.
            // The scale shrinks document units to screen pixels. At zoom 0.5, a 200-unit-wide
            // label is drawn 100 pixels wide. A world scale is used, since Mono's GDI+ ignores
            // PageScale in pixel units.
            ComprehensiveGraphics.ScaleTransform(dZoom, dZoom);
            ComprehensiveGraphics.PageUnit = GraphicsUnit.Pixel;
           
            // The translation is prepended to the scale, so it acts in document units before
            // scaling. That is why the offset is divided by the zoom. Example: at zoom 0.5 with
            // clip X of 40, the shift is -80 units, which becomes -40 pixels and puts the clip
            // corner at the bitmap's (0,0).
            ComprehensiveGraphics.TranslateTransform(-rcClip.X/dZoom, -rcClip.Y/dZoom);
            PixelsPerPoint = ComprehensiveGraphics.DpiX / 72.0f;     // 1pun = 1/72 inch

            // When nothing changed inside the clip, the bitmap is discarded and null is returned,
            // so every caller must check for null.
            if (!ChangedRegion.IsEmpty(ComprehensiveGraphics))
            {// At last OK! The main line drawing
                // The document draws its content into the zoomed graphics and its selection marks
                // into the semitransparent graphics, which is null when selections are turned off.
                m_doc.Draw(ComprehensiveGraphics, SemiTransparentGraphics);

                if (SemiTransparentBitmap != null)
                {
                    // Draw semitransparent bitmap; its size is given in page units, so the scale
                    // brings it back to its own pixels.
                    ComprehensiveGraphics.DrawImage(SemiTransparentBitmap, rcClip.X / dZoom, rcClip.Y / dZoom,
                        rcClip.Width / dZoom, rcClip.Height / dZoom);
                }
            }
            else
            {
                TemporaryBitmap.Dispose();
                TemporaryBitmap = null;
            }

            ComprehensiveGraphics.Dispose();
            // Dispose Semitransparent layer
            if (SemiTransparentBitmap != null)
            {
                SemiTransparentGraphics.Dispose();
                SemiTransparentBitmap.Dispose();
            }

            // The region is cleared after every call, whether or not anything was drawn, so the
            // next draw depends only on areas added after this point.
            ChangedRegion.Reset();
            // The caller owns the returned bitmap and must dispose it.
            return TemporaryBitmap;
        }

        protected override void OnPaint(System.Windows.Forms.PaintEventArgs e)
        {
            // An empty clip is skipped, since a bitmap with zero width or height cannot be
            // created.
            if (e.ClipRectangle.Width > 0 && e.ClipRectangle.Height > 0)
            {
                // Mono repaints the whole bounding rectangle of an invalidated region, so all that
                // lies in it is drawn again.
                Rectangle rcClip = e.ClipRectangle;
                Common.UnZoomTransform(ref rcClip, Zoom);
                // Adding the unzoomed clip guarantees that the whole area Windows asks to paint is
                // drawn, even parts that Invalidate never marked.
                ChangedRegion.AddRect(rcClip);
                Bitmap TemporaryBitmap = DrawPicture(e.Graphics, e.ClipRectangle, Zoom, true);
                if (TemporaryBitmap != null)
                {
                    // The bitmap already starts at the clip corner, so it is placed at the clip's
                    // top-left in client pixels.
                    e.Graphics.DrawImage(TemporaryBitmap, e.ClipRectangle.X, e.ClipRectangle.Y);
                    TemporaryBitmap.Dispose();
                }
            }
        }

        //OM DocProperties event Handler
        public void OnGridPropertyValueChanged(object s, PropertyValueChangedEventArgs e)
        {
            // Goes through this class's Invalidate, which repaints the changed region, or the
            // whole view when nothing has been recorded yet.
            Invalidate();
        }

        public void OnNodeStatusChanged()
        {
            Invalidate();
        }
        
        private void OnResetViewSize()
        {
            // Example: a ViewSize of 800 by 600 at zoom 0.5 gives a 400 by 300 panel. The cast
            // drops any fraction.
            this.Size = new System.Drawing.Size((int)(m_doc.ViewSize.Width * m_dZoom), (int)(m_doc.ViewSize.Height * m_dZoom));
        }


        public float Zoom
        {
            get
            {
                return m_dZoom;
            }
            set
            {
                // The panel is resized before NewZoom is raised, so listeners already see the new
                // size. The setter itself marks nothing as changed.
                m_dZoom = value;
                OnResetViewSize();
                if (NewZoom != null)
                {
                    NewZoom(m_dZoom); ;
                }
            }
        }
        
        public bool ShowMarkers
        {
            get
            {
                return m_bShowMarkers;
            }
            set
            {
                m_bShowMarkers = value;
            }
        }

        public double PixelsPerPoint
        {
            get
            {
                return m_dPixelsPerPoint;
            }
            set
            {
                m_dPixelsPerPoint = value;
            }
        }

        /// <summary>
        /// Has no setter, so the same storage object stays in use for the whole life of the view.
        /// </summary>
        public ChangedRegionStorage ChangedRegion
        {
            get
            {
                return m_ChangedRegion;
            }
        }
        /// <summary>
        /// Hides Control.Invalidate. When nothing has ever been recorded, the whole view is marked
        /// first. Only a zoomed copy of the region is invalidated, so the stored region stays in
        /// document units.
        /// </summary>
        public new void Invalidate()
        {
            if (ChangedRegion.IsInitiallyEmpty())
            {
                SetInvalidateRegionAll();
            }

            // Cloned so that the zoom transform does not change the stored region; the clone is
            // disposed right after use.
            Region ZoomedInvalidateRegion = ChangedRegion.Rgn.Clone();
            ZoomTransform(ZoomedInvalidateRegion);

            base.Invalidate(ZoomedInvalidateRegion);
            ZoomedInvalidateRegion.Dispose();
        }


        /// <summary>
        /// Map rectangle to zoom factor rectangle
        /// </summary>
        /// <param name="rgn"></param>
        public void ZoomTransform(Region rgn)
        {
            // Builds a matrix that maps the view rectangle's top-left, top-right and bottom-left
            // corners to their zoomed points, which scales both axes by Zoom. Example: ViewSize
            // 800 by 600 at zoom 0.5 maps (800,0) to (400,0) and (0,600) to (0,300).
            System.Drawing.Size szView = m_doc.ViewSize;
            Rectangle rStart = new Rectangle(0, 0, szView.Width, szView.Height);
            Point[] pts = new Point[]{
                new Point(0, 0),
                new Point((int)(szView.Width * Zoom), 0),
                new Point(0, (int)(szView.Height * Zoom))};
            
            rgn.Transform(new System.Drawing.Drawing2D.Matrix(rStart, pts));

        }

        /// <summary>
        /// Call it when WM_Paint makes effect
        /// </summary>
        public void SetInvalidateRegionAll()
        {
            // Marks the entire document area, in unzoomed units, as changed.
            ChangedRegion.AddRect(new Rectangle(0, 0, m_doc.ViewSize.Width, m_doc.ViewSize.Height));
        }


        public new Point PointToClient(Point p)
        {
            return base.PointToClient(p);
        }
        public new Rectangle RectangleToClient(Rectangle r)
        {
            return base.RectangleToClient(r);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Takes the focus first so that arrow keys then reach OnKeyDown.
            Focus();
            if (Status == Common.ViewStatusType.AreaSelection)
            {
                int xRgn = Common.UnZoomTransform(e.X, Zoom);
                int yRgn = Common.UnZoomTransform(e.Y, Zoom);
                m_doc.StartAreaSelection(xRgn, yRgn);
            }
            else if (Status == Common.ViewStatusType.PickColor)
            {
                // Setting LastPickedColor raises NewPickedColor. Status then goes back to Normal,
                // so each pick samples exactly one click.
                LastPickedColor = PickColor(e.X, e.Y);
                Status = Common.ViewStatusType.Normal;
            }
            else
            {
                // The view is redrawn only when the document reports a change.
                if (m_doc.OnMouseDown(e))//"OnMouseDown" method returns "true" if selection has changed
                    Invalidate();
            }
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            // Ends an area selection in progress; otherwise the document decides whether a redraw
            // is needed.
            if (Status == Common.ViewStatusType.AreaSelection)
            {
                m_doc.StopAreaSelection();
            }
            else
            {
                if (m_doc.OnMouseUp(e))
                    Invalidate();
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            //Pass the mouse coords to status-bar via event
            //(firstly Map point from view client coordinates to logical):
            int x = Common.UnZoomTransform(e.X, Zoom);
            int y = Common.UnZoomTransform(e.Y, Zoom);
            // A bLeave of false tells listeners that the point is a real position inside the view,
            // in document units.
            if (NewCursorPos != null)
                NewCursorPos(new Point(x, y), false);

            // Mouse moves are ignored in pick-color mode, because the color is sampled on the
            // press.
            if (Status == Common.ViewStatusType.AreaSelection)
            {
                m_doc.DoAreaSelection(x, y);
            }
            else if (Status == Common.ViewStatusType.PickColor)
            {   // Nothing
            }
            else if (m_doc.OnMouseMove(e))
                    Invalidate();
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            //Pass the invalid mouse coords to status-bar via event
            if (NewCursorPos != null)
                NewCursorPos(new Point(0, 0), true);
        }

     
        /// <summary>
        /// Arrow keys nudge the selection, so they reach OnKeyDown instead of moving the focus;
        /// under Mono the form would pass the focus on with them.
        /// </summary>
        protected override bool IsInputKey(Keys keyData)
        {
            // The modifier bits are masked off, so an arrow with Shift or Ctrl still counts as an
            // input key.
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Right:
                case Keys.Up:
                case Keys.Down:
                    return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            // The document returns true when the key changed something, and only then is the view
            // redrawn.
            if (m_doc.OnKeyDown(e))
                Invalidate();
        }

        protected override void WndProc(ref System.Windows.Forms.Message m)
        {
            if (m.Msg == 0x07)
            {//The WM_SETFOCUS message is sent to a window after it has gained the keyboard focus
                return; //Overriden because it's comming when mouse down on MessageBox via ShowDialog()
            }
            
            base.WndProc(ref m);
        }

        /// <summary>
        /// Converts the client point to document units and renders a 1-by-1 clip there without
        /// selection marks. Returns Color.Transparent when DrawPicture returns null.
        /// </summary>
        public Color PickColor(int x, int y)
        {
            Graphics gr = Graphics.FromHwnd(this.Handle);
            Rectangle rcClip = new Rectangle(Common.UnZoomTransform(x, Zoom), Common.UnZoomTransform(y, Zoom), 1, 1);
            // Zoom 1 is passed because the clip is already in document units, so the pixel read is
            // the document's own color at that point.
            Bitmap pickedBitmap = DrawPicture(gr, rcClip, 1, false);
            Color clrRes = Color.Transparent;
            if(pickedBitmap != null)
            {
                clrRes = pickedBitmap.GetPixel(0, 0);
                pickedBitmap.Dispose();
            }
            gr.Dispose();

            return clrRes;
        }

        /// <summary>
        /// Renders the whole document at zoom 1 without selection marks and puts the bitmap on the
        /// clipboard. Nothing is copied when DrawPicture returns null.
        /// </summary>
        public void CopyImage()
        {
            Graphics gr = Graphics.FromHwnd(this.Handle);
            Rectangle rcClip = new Rectangle(Point.Empty, m_doc.ViewSize);
            // The wait cursor stays on only while the render runs.
            Cursor.Current = Cursors.WaitCursor;
            Bitmap pickedBitmap = DrawPicture(gr, rcClip, 1, false);
            if(pickedBitmap != null)
                Clipboard.SetDataObject(pickedBitmap);
            Cursor.Current = Cursors.Default;
            gr.Dispose();
        }

        /// <summary>
        /// Asks for a file name, then renders the whole document at zoom 1 without selections and
        /// saves it in the format that matches the file extension.
        /// </summary>
        public void SaveImage()
        {
            string szFileName = null;
            SaveFileDialog SaveImageDlg = new SaveFileDialog();
            SaveImageDlg.Title = "Save Calendar as Image";
            SaveImageDlg.Filter = "Bitmap Format (*.bmp)|*.bmp" +
                                "|Joint Photographic Experts Group Format(*.jpg;*jpeg;*.jpe;*.jfif)|*.jpg;*jpeg;*.jpe;*.jfif" +
                                "|Graphics Interchange Format (*.gif)|*.gif" +
                                "|Tag Image File Format (*.tiff)|*.tiff" +
                                   "|Portable Network Graphics Format(*.png)|*.png";
            // The folder and the filter chosen last time come from Options and are written back
            // after a confirmed choice.
            SaveImageDlg.InitialDirectory = Options.FolderPathForImages;
            SaveImageDlg.FilterIndex = Options.ImageFilterIndex;
            if (SaveImageDlg.ShowDialog() == DialogResult.OK)
            {
                szFileName = SaveImageDlg.FileName;
                Options.FolderPathForImages = new FileInfo(szFileName).DirectoryName;
                Options.ImageFilterIndex = SaveImageDlg.FilterIndex;
            }

            // A cancelled dialog leaves the name null, so nothing is rendered.
            if (szFileName != null)
            {
                System.Drawing.Imaging.ImageFormat imgFormat;

                FileInfo fi = new FileInfo(szFileName);
                // Extensions are compared in lower case, so .PNG also selects PNG. Any extension
                // not listed here, such as .tif, falls back to BMP.
                string szImgExtension = fi.Extension.ToLower();
                if (szImgExtension == ".bmp")
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                }
                else if (szImgExtension == ".jpg" || szImgExtension == ".jpeg" || szImgExtension == ".jpe" || szImgExtension == ".jfif")
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Jpeg;
                }
                else if (szImgExtension == ".gif")
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Gif;
                }
                else if (szImgExtension == ".tiff")
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Tiff;
                }
                else if (szImgExtension == ".png")
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Png;
                }
                else
                {
                    imgFormat = System.Drawing.Imaging.ImageFormat.Bmp;
                }

                Cursor.Current = Cursors.WaitCursor;

                Graphics gr = Graphics.FromHwnd(this.Handle);
                Rectangle rcClip = new Rectangle(Point.Empty, m_doc.ViewSize);
                Bitmap ptrImg = DrawPicture(gr, rcClip, 1, false);

                 try
                 {
                    // JPEG goes through a helper that applies the quality setting from Options;
                    // the other formats use Image.Save directly.
                    if (imgFormat.Equals(System.Drawing.Imaging.ImageFormat.Jpeg))
                    {
                        Common.SaveJPGWithCompressionSetting(ptrImg, szFileName, Options.JpegQuality);
                    }
                    else
                    {
                        ptrImg.Save(szFileName, imgFormat);
                    }
                 }
                 catch (Exception)
                 {
                     // Any save failure is shown in a message box instead of being thrown. The
                     // cursor is reset first so the wait cursor is not shown over the box.
                     Cursor.Current = Cursors.Default;
                     MessageBox.Show("Image can't be saved", "Save Error", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                 }
                 finally
                 {
                     // The bitmap and the graphics are released whether the save worked or not.
                     ptrImg.Dispose();
                     gr.Dispose();
                     Cursor.Current = Cursors.Default;

                 }
            }
        }


        /// <summary>
        /// Raised by the Zoom setter with the new zoom factor.
        /// </summary>
        public delegate void NewZoomEventHandler(float dZoom);
        public event DocumentView.NewZoomEventHandler NewZoom;

        /// <summary>
        /// Setting the status also applies the matching cursor and raises StatusChanged.
        /// </summary>
        public Common.ViewStatusType Status
        {
            get
            {
                return m_Status;
            }
            set
            {
                m_Status = value;
                Cursor = StatusCursor;
                if (StatusChanged != null)
                {
                    StatusChanged();
                }
            }
        }

        /// <summary>
        /// Maps each status to a cursor; any status not listed keeps the cursor that is current.
        /// </summary>
        public Cursor StatusCursor
        {
            get
            {
                Cursor statusCursor = Cursor.Current;

                if (m_Status == Common.ViewStatusType.Normal)
                {
                    statusCursor = System.Windows.Forms.Cursors.Default;
                }
                else if (m_Status == Common.ViewStatusType.Move)
                {
                    statusCursor = m_MovingStatusCursor;
                }
                else if (m_Status == Common.ViewStatusType.AreaSelection)
                {
                    statusCursor = Cursors.Cross;
                }
                else if (m_Status == Common.ViewStatusType.PickColor)
                {
                    statusCursor = m_PickColorStatusCursor;
                }

                return statusCursor;
            }
        }

        public new Cursor Cursor
        {
            get
            {
                return base.Cursor;
            }
            set
            {
                base.Cursor = value;
            }
        }

        /// <summary>
        /// Loads the move and pick-color cursors once, from resources embedded in this assembly.
        /// Every view shares them. The names must match the embedded files' namespace-qualified
        /// resource names.
        /// </summary>
        static DocumentView()
        {
            System.Reflection.Assembly assembly = System.Reflection.Assembly.GetExecutingAssembly();
            m_MovingStatusCursor = new Cursor(assembly.GetManifestResourceStream("CalendarVisualDesigner.resources.cursor_MoveArrows.cur"));
            m_PickColorStatusCursor = new Cursor(assembly.GetManifestResourceStream("CalendarVisualDesigner.resources.cursor_PickColor.cur"));
        
        }

        /// <summary>
        /// Listeners receive document coordinates, or bLeave set to true when the pointer has left
        /// the view.
        /// </summary>
        public delegate void NewCursorPosEventHandler(Point pt, bool bLeave);
        public event DocumentView.NewCursorPosEventHandler NewCursorPos;
        
        public delegate void NewPickedColorEventHandler(Color clr);
        public event DocumentView.NewPickedColorEventHandler NewPickedColor;

        public delegate void StatusChangedEventHandler();
        public event StatusChangedEventHandler StatusChanged;


        private static Cursor m_MovingStatusCursor;
        private static Cursor m_PickColorStatusCursor;

        private Color m_clrLastPicked;
        /// <summary>
        /// Stays false until the first color is picked.
        /// </summary>
        private bool m_bPickedColorExist = false;

        /// <summary>
        /// The setter marks a color as picked and raises NewPickedColor, even when the value has
        /// not changed.
        /// </summary>
        public Color LastPickedColor
        {
            get
            {
                return m_clrLastPicked;
            }
            set
            {
                m_clrLastPicked = value;
                m_bPickedColorExist = true;
                if (NewPickedColor != null)
                {
                    NewPickedColor(m_clrLastPicked);
                }
            }
        }

        public bool PickedColorExist
        {
            get
            {
                return m_bPickedColorExist;
            }
        }
        #endregion



    }
}
