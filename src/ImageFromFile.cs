/*
 * Loads a bitmap from a path that may be relative to a folder shared by all instances, records
 * whether loading failed, and notifies listeners after each path change. Assigning FilePath does
 * all the work: it resolves the path, replaces the bitmap and raises Changed, while Bitmap and
 * IsErrorLoadBitmap only report the outcome. Of these members only FilePath is serialized, so the
 * bitmap is rebuilt when the path is assigned on load.
 */
using System;

using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.ComponentModel.Design;

using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
    /*
     * ImageFromFile class is used for loading images from file.
     * Path to image can be relative to project path.
     */
    public class ImageFromFile
    {
        #region Public declarations
        public delegate void ChangedEventHandler();
        #endregion

        #region Private declarations
        private ChangedEventHandler m_evChanged;
        #endregion

        #region Private fields
        private Bitmap m_img;
        /// <summary>
        /// Static, so one base folder applies to the relative paths of every instance; it has to be
        /// set before relative paths are assigned to take effect.
        /// </summary>
        private static string m_szDefaultActiveFolder;
        private string m_szFilePath;
        private bool m_bErrorLoadBitmap;
        #endregion

        #region Constructors
        public ImageFromFile()
        {
        }
        #endregion

        #region Public fields
        [Browsable(false)]
        public string FilePath
        {
            get
            {
                return m_szFilePath;
            }
            set
            {
                // A null or empty value clears both the path and the bitmap; any other value
                // triggers a load.
                if (value != null && value.Length > 0)
                {
                    try
                    {
                        m_szFilePath = value;
                        // Relative paths are combined with DefaultActiveFolder only when that
                        // folder is set. Otherwise the path is used as given and resolves against
                        // the process working directory.
                        if (!Path.IsPathRooted(m_szFilePath) && m_szDefaultActiveFolder != null)
                        {

                            FileInfo fi = new FileInfo(value);
                            m_szFilePath = Path.Combine(m_szDefaultActiveFolder, m_szFilePath);
                        }

                        Cursor.Current = Cursors.WaitCursor;
                        // The stored path is the resolved one, so FilePath reads back rooted even
                        // when a relative path was assigned. The bitmap loaded before is released
                        // with its file.
                        if (m_img != null)
                            m_img.Dispose();
                        m_img = new Bitmap(m_szFilePath);
                        Cursor.Current = Cursors.Default;
                        m_bErrorLoadBitmap = false;
                    }
                    catch (Exception)
                    {
                        // On failure the bitmap is dropped but the attempted path is kept, so
                        // FilePath still shows what was asked for and IsErrorLoadBitmap reports
                        // the error.
                        m_bErrorLoadBitmap = true;
                        m_img = null;
                    }
                }
                else
                {
                    m_img = null;
                    m_szFilePath = null;
                }


                // Raised after every assignment, including failed loads and clears.
                if (m_evChanged != null)
                    m_evChanged();
            }
        }
        [
        XmlIgnore,
        TypeConverter(typeof(ReadOnlyBitmapConverter)),
        RefreshProperties(RefreshProperties.Repaint)
        ]
        public Bitmap Bitmap
        {
            get     
            {
                return m_img;
            }
        }

        [XmlIgnore, Browsable(false)]
        public bool IsErrorLoadBitmap
        {
            get
            {
                return m_bErrorLoadBitmap;
            }
        }


        [XmlIgnore,Browsable(false)]
        public static string DefaultActiveFolder
        {
            get
            {
                return ImageFromFile.m_szDefaultActiveFolder;
            }
            set
            {
                ImageFromFile.m_szDefaultActiveFolder = value;
            }
        }
        #endregion

        #region Public events
        public event ChangedEventHandler Changed
        {
            // The accessors are synchronized, so subscribing and unsubscribing lock on the
            // instance.
            [MethodImpl(MethodImplOptions.Synchronized)]
            add
            {
                this.m_evChanged += value;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            remove
            {
                this.m_evChanged -= value;
            }
        }

        #endregion


    }
}
