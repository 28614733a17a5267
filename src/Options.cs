/*
 * Keeps the user's export and folder preferences in one process-wide Options instance that
 * persists as an XML file. The static constructor loads that file and falls back to defaults when
 * it cannot be read; Save writes the current instance back. XmlSerializer handles the public
 * instance properties ending in an underscore, and the matching static properties let the rest of
 * the program reach the single instance without holding a reference.
 */
using System;
using System.Drawing.Design;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace CalendarVisualDesigner
{
	public class Options
	{
        // -----------------------------------------------------------------
        // ImageFilterIndex group
        private int m_nImageFilterIndex;



        /// <summary>
        /// Runs before the first use of any static member, so m_Instance is never null when the
        /// static properties read it.
        /// </summary>
        static Options()
        {
            m_Instance = LoadOptions();
            if (m_Instance == null)
                m_Instance = new Options();
        }

        #region Options File Path

        static private string GetFilePath()
        {
            // The file sits in the per-user application data folder and is named after the
            // executable with an .opt extension.
            return Path.Combine(System.Windows.Forms.Application.UserAppDataPath,
                Path.GetFileNameWithoutExtension(System.Windows.Forms.Application.ExecutablePath) + ".opt");
        }

        #endregion

        public static void Save()
        {
            if (m_Instance != null)
                Options.SaveOptions(m_Instance);
        }

        static Options m_Instance;

		/// <summary>
		/// Defaults are set in field initialisers; since the deserializer builds the object with
		/// the parameterless constructor first, any value missing from the file keeps its default.
		/// </summary>
		private long m_nJpegQuality = 80;
		private string m_szFolderPathForDocuments = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
		private string m_szFolderPathForImages = Environment.GetFolderPath(Environment.SpecialFolder.MyPictures);

		public Options()
		{
		}

		#region [public] static SaveOptions()
		public static void SaveOptions(Options opt)
		{
			FileStream str = null;
			
			try
			{
				// FileMode.Create replaces any earlier file; any failure is swallowed, so saving
				// never throws and may leave the previous settings, or none, on disk.
				str = new FileStream(GetFilePath(), FileMode.Create);
				XmlSerializer ser = new XmlSerializer(typeof(Options));
				ser.Serialize(str, opt);
			}
			catch (Exception) {}
			finally
			{
				if (str != null)
					str.Close();
			}
		}

		#endregion

		#region [public] static LoadOptions()
		/// <summary>
		/// Returns null when the file is missing, unreadable or malformed; DTD processing is
		/// prohibited and no resolver is set, so the file cannot pull in external content.
		/// </summary>
		public static Options LoadOptions()
		{
			Options opt = null;
			FileStream str = null;
			
			try
			{
				str = new FileStream(GetFilePath(), FileMode.Open);
				XmlSerializer ser = new XmlSerializer(typeof(Options));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.DtdProcessing = DtdProcessing.Prohibit;
				settings.XmlResolver = null;
				opt = (Options)ser.Deserialize(XmlReader.Create(str, settings));
			}
			catch (Exception) {}
			finally
			{
				if (str != null)
					str.Close();
			}

			return opt;
		}

		#endregion

		public long JpegQuality_
		{
			get
			{
				return m_nJpegQuality;
			}
			set
			{
				// Clamped to the range 1 to 100: for example, 150 is stored as 100 and 0 as 1.
				m_nJpegQuality = Math.Max(Math.Min(100, value), 1);
			}
		}


		public string FolderPathForDocuments_
		{
			get
			{
				return m_szFolderPathForDocuments;
			}
			set
			{
				m_szFolderPathForDocuments = value;
			}
		}

		public string FolderPathForImages_
		{
			get
			{
				return m_szFolderPathForImages;
			}
			set
			{
				m_szFolderPathForImages = value;
			}
		}

		public int ImageFilterIndex_
		{
			get
			{
				return m_nImageFilterIndex;
			}
			set
			{
				m_nImageFilterIndex = value;
			}
		}

		#region [public] Options for global access

		/// <summary>
		/// Global accessors that forward to the single instance; XmlSerializer skips static
		/// members, so only the instance properties go into the file.
		/// </summary>
		public static long JpegQuality
		{
			get
			{
				return m_Instance.JpegQuality_;
			}
			set
			{
				m_Instance.JpegQuality_ = value;
			}
		}

        public static string FolderPathForDocuments
		{
			get
			{
				return m_Instance.FolderPathForDocuments_;
			}
			set
			{
				m_Instance.FolderPathForDocuments_ = value;
			}
		}

        public static string FolderPathForImages
		{
			get
			{
				return m_Instance.FolderPathForImages_;
			}
			set
			{
				m_Instance.FolderPathForImages_ = value;
			}
		}

        public static int ImageFilterIndex
		{
			get
			{
				return m_Instance.ImageFilterIndex_;
			}
			set
			{
				m_Instance.ImageFilterIndex_ = value;
			}
		}
		#endregion

	}
}
