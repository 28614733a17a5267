/*
 * Main window of a calendar layout designer. It builds the WinForms layout, places a DocumentView
 * inside a DocumentView_SelectItemProxy in the scrolling document panel, and connects the property
 * grids, the item tree and the status bar to that view and to the active document. Menu clicks act
 * on Document.ActiveDocument, SelectionManager or the view, and toolbar buttons are routed to the
 * same menu handlers. mainMenu_Update works out checks and enabled states from the view's zoom and
 * status and from IsCommandEnabled, then toolBar_Main_Update copies them onto the toolbar, so the
 * menu items hold the state the buttons show. Changing documents always goes through InitDocument,
 * which unhooks the old active document before hooking up the new one, and closing the window is
 * guarded by Document.CanBeClosed.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Reflection;
using System.Drawing.Imaging;


namespace CalendarVisualDesigner
{
	/// <summary>
	/// Main window of the designer.
	/// </summary>
	public class MainForm : System.Windows.Forms.Form
	{
		// true if initialization in progress
		private bool		m_bInitialization;

		/// <summary>
		/// Built in the constructor rather than in InitializeComponent; this is the canvas the
		/// zoom, marker and mode commands act on, and most handlers call its Invalidate after
		/// changing the document.
		/// </summary>
		internal DocumentView panel_DocumentView;
		/// <summary>
		/// Holds panel_DocumentView and is itself placed in panel_Document; its Document_Proxy
		/// raises SelectItemPropertyChanged, which InitDocument routes to the document property
		/// grid.
		/// </summary>
		internal DocumentView_SelectItemProxy panel_DocumentView_SelectItemProxy;
 
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;
		/// <summary>
		/// Buttons get their images by position, skipping separators, so the order of buttons here
		/// must match the images array in the constructor.
		/// </summary>
		internal System.Windows.Forms.ToolBar toolBar_Main;
		internal System.Windows.Forms.Splitter splitter_Main;
		internal System.Windows.Forms.Panel panelProperties;
		/// <summary>
		/// Filled at run time from embedded GIF resources, not by the designer.
		/// </summary>
		internal System.Windows.Forms.ImageList imageList_Toolbar;
		internal System.Windows.Forms.Panel panel_Main;
		internal System.Windows.Forms.Panel panel_Document;
		internal System.Windows.Forms.MainMenu MainMenu_main;
		internal System.Windows.Forms.MenuItem MenuItem_File;
		internal System.Windows.Forms.MenuItem MenuItem_Edit;
		internal System.Windows.Forms.MenuItem MenuItem_View;
		/// <summary>
		/// Owner-drawn, so what it shows comes from drawing code rather than from its Text.
		/// </summary>
		internal System.Windows.Forms.StatusBarPanel statusBarPanel_LastPickedColor;
		internal System.Windows.Forms.StatusBarPanel statusBarPanel_left;
		internal System.Windows.Forms.StatusBarPanel statusBarPanel_LastPickedColor_label;

		/// <summary>
		/// Receives zoom, cursor position and picked color from the view's events, hooked at the
		/// end of the constructor.
		/// </summary>
		internal StatusBarEx statusBar_main;
		internal System.Windows.Forms.StatusBarPanel statusBarPanel_CursorPos;
		internal System.Windows.Forms.MenuItem menuItem_File_New;
		internal System.Windows.Forms.MenuItem menuItem_File_Open;
		internal System.Windows.Forms.MenuItem menuItem_File_Save;
		internal System.Windows.Forms.MenuItem menuItem_File_SaveAs;
		internal System.Windows.Forms.ToolBarButton ToolBarButton1;
		/// <summary>
		/// Has no items of its own in InitializeComponent; the constructor merges contextMenu_Zoom
		/// into it.
		/// </summary>
		internal System.Windows.Forms.MenuItem MenuItem_View_Zoom;
		internal System.Windows.Forms.MenuItem menuItem_Service;
		internal System.Windows.Forms.MenuItem menuItem_Service_Options;
		internal System.Windows.Forms.MenuItem menuItem_File_separator1;

		internal System.Windows.Forms.MenuItem menuItem_File_SaveImage;
		internal System.Windows.Forms.StatusBarPanel statusBarPanel_Zoom;
		/// <summary>
		/// Drop-down for the zoom toolbar button; its entries are also copied into View-&gt;Zoom,
		/// and mainMenu_Update keeps the checks of both sets in step.
		/// </summary>
		internal System.Windows.Forms.ContextMenu contextMenu_Zoom;
		internal System.Windows.Forms.MenuItem menuItem_View_Zoom_100;
		internal System.Windows.Forms.MenuItem menuItem_View_Zoom_50;
		internal System.Windows.Forms.MenuItem menuItem_View_Zoom_25;
		internal System.Windows.Forms.MenuItem menuItem_View_Zoom_10;
		internal System.Windows.Forms.MenuItem menuItem_File_separator2;
		internal System.Windows.Forms.MenuItem menuItem_File_Exit;
		internal System.Windows.Forms.MenuItem menuItem_Edit_CopyImage;
		internal System.Windows.Forms.MenuItem menuItem_View_separator1;
		/// <summary>
		/// Its Checked state mirrors panel_DocumentView.ShowMarkers and is copied to the toggle
		/// button's Pushed state.
		/// </summary>
		internal System.Windows.Forms.MenuItem menuItem_View_DesignerMarks;
		internal System.Windows.Forms.MenuItem menuItem_Designer;
		internal System.Windows.Forms.MenuItem menuItem_Designer_NewCustomItem;
		internal System.Windows.Forms.MenuItem menuItem_Designer_DeleteCustomItem;
		internal System.Windows.Forms.MenuItem menuItem_Designer_separator1;
		internal System.Windows.Forms.MenuItem menuItem_Designer_NormalEdit;
		internal System.Windows.Forms.MenuItem menuItem_Designer_SelectArea;
		internal System.Windows.Forms.MenuItem menuItem_Designer_PickColor;
		internal System.Windows.Forms.MenuItem menuItem_Select;
		internal System.Windows.Forms.MenuItem menuItem_Select_NextRoot;
		internal System.Windows.Forms.MenuItem menuItem_Select_PrevRoot;
		internal System.Windows.Forms.MenuItem menuItem_Select_Parent;
		internal System.Windows.Forms.MenuItem menuItem_Select_Child;
		internal System.Windows.Forms.MenuItem menuItem_Select_separator1;
		internal System.Windows.Forms.MenuItem menuItem_Format;
		internal System.Windows.Forms.MenuItem menuItem_Format_BringForward;
		internal System.Windows.Forms.MenuItem menuItem_Format_SendBackward;
		internal System.Windows.Forms.MenuItem menuItem_Format_BringToFront;
		internal System.Windows.Forms.MenuItem menuItem_Format_SendToBack;
		internal System.Windows.Forms.MenuItem menuItem_Format_AlignLeft;
		internal System.Windows.Forms.MenuItem menuItem_Format_AlignRight;
		internal System.Windows.Forms.MenuItem menuItem_Format_AlignTop;
		internal System.Windows.Forms.MenuItem menuItem_Format_AlignBottom;
		internal System.Windows.Forms.MenuItem menuItem_Format_separator2;
		internal System.Windows.Forms.MenuItem menuItem_Format_CenterHorz;
		internal System.Windows.Forms.MenuItem menuItem_Format_CenterVert;
		internal System.Windows.Forms.MenuItem menuItem_Format_separator3;
		internal System.Windows.Forms.MenuItem menuItem_Format_AlignMonthsAsChain;
		internal System.Windows.Forms.MenuItem menuItem_Help;
		internal System.Windows.Forms.MenuItem menuItem_Format_separator4;
		internal System.Windows.Forms.MenuItem menuItem_Format_separator1;
		internal System.Windows.Forms.ToolBarButton toolBarButton_File_New;
		internal System.Windows.Forms.ToolBarButton toolBarButton_File_Open;
		internal System.Windows.Forms.ToolBarButton toolBarButton_File_Save;
		internal System.Windows.Forms.ToolBarButton toolBarButton_File_SaveImage;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Edit_CopyImage;
		internal System.Windows.Forms.ToolBarButton toolBarButton_View_Zoom;
		internal System.Windows.Forms.ToolBarButton toolBarButton_View_DesignerMarks;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer_NewCustomItem;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer_DeleteCustomItem;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer_NormalEdit;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer_PickColor;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer_SelectArea;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Select_NextRoot;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Select_PrevRoot;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Select_Parent;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Select_Child;
		internal System.Windows.Forms.ToolBarButton toolBarButton__separator5;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_BringForward;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_SendBackward;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_BringToFront;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_SendToBack;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format__separator1;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_AlignLeft;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_AlignRight;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_AlignTop;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_AlignBottom;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_CenterVert;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_AlignMonthsAsChain;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_CenterHorz;
		internal System.Windows.Forms.ToolBarButton toolBarButton__separator2;
		internal System.Windows.Forms.ToolBarButton toolBarButton__separator1;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer__separator1;
		internal System.Windows.Forms.ToolBarButton toolBarButton__separator4;
		internal System.Windows.Forms.ToolBarButton toolBarButton__separator3;
		internal System.Windows.Forms.MenuItem menuItem_Help_About;

		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_HorzSpacingEqual;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_VertSpacingEqual;
		internal System.Windows.Forms.MenuItem menuItem_Format_HorzSpacingEqual;
		internal System.Windows.Forms.MenuItem menuItem_Format_VertSpacingEqual;
		internal System.Windows.Forms.MenuItem menuItem_Designer_Move;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Designer_Move;
		internal System.Windows.Forms.MenuItem menuItem_Format_separator5;
		internal System.Windows.Forms.MenuItem menuItem_Format_SwapCells;
		internal System.Windows.Forms.ToolBarButton toolBarButton_Format_SwapCells;

		internal System.Windows.Forms.Panel panel_ItemProperties;
		internal System.Windows.Forms.Label label_ItemProp;
		/// <summary>
		/// Shows the current selection; the constructor hands this grid to SelectionManager.
		/// </summary>
		internal PropertyGridEx propertyGrid_SelectedItems;
		/// <summary>
		/// Listens to the active document's custom item and layer events, which InitDocument
		/// rewires on each document switch; its NodeStatusChanged goes to the view.
		/// </summary>
		internal DocumentItemsTreeView treeView_DocumentItems;
		internal System.Windows.Forms.Splitter splitter_Properties;
		internal System.Windows.Forms.Panel panel_DocumentProperties;
		internal System.Windows.Forms.TabControl tabControl_DocumentProperties;
		internal System.Windows.Forms.TabPage tabPage_DocumentPropertyGrid;
		/// <summary>
		/// Shows the active document through a PropObjectWrapper set in InitDocument.
		/// </summary>
		internal PropertyGridEx propertyGrid_Document;
		internal System.Windows.Forms.TabPage tabPage_DocumentItemsTree;

		/// <summary>
		/// Takes the command-line arguments; the view must be created and a document attached
		/// before the menu refresh and event hookups at the end can run.
		/// </summary>
		public MainForm(string[] args)
		{
			//
			// Required for Windows Form Designer support
			//
			m_bInitialization = true;
			InitializeComponent();

			// Gives SelectionManager the grid that displays the selected items.
			SelectionManager.AttachPropertyGrid(propertyGrid_SelectedItems);

			// The view has to exist before OpenDocument or CreateNewDocument below, because
			// InitDocument attaches the document to it and to the proxy.
			panel_DocumentView = new DocumentView();
			panel_DocumentView.TabStop = true;
			panel_DocumentView_SelectItemProxy = new DocumentView_SelectItemProxy();
			panel_DocumentView_SelectItemProxy.TabStop = true;

			// Both sit at the origin so the AutoScroll panel_Document scrolls from the view's
			// top-left corner.
			panel_DocumentView.Location = new Point(0, 0);
			panel_DocumentView_SelectItemProxy.Location = new Point(0, 0);
			panel_DocumentView_SelectItemProxy.Controls.Add(panel_DocumentView);
			panel_Document.Controls.Add(panel_DocumentView_SelectItemProxy);

			// Only the first command-line argument is used as a file to open; any further
			// arguments are ignored, and with no arguments, or a file that can't be opened, a
			// blank document is created.
			if (args != null && args.Length > 0)
			{
				OpenDocument(args[0]);
			}
			// Guarantees a document before the handlers and mainMenu_Update below, which use
			// Document.ActiveDocument without checking it for null.
			if (Document.ActiveDocument == null)
			{
				CreateNewDocument();
			}

			// InitializeComponent already attached propertyGrid_Document_PropertyValueChanged to
			// both grids, so an edit first marks the document changed and then reaches the view.
			propertyGrid_SelectedItems.PropertyValueChanged += new PropertyValueChangedEventHandler(panel_DocumentView.OnGridPropertyValueChanged);
			propertyGrid_Document.PropertyValueChanged += new PropertyValueChangedEventHandler(panel_DocumentView.OnGridPropertyValueChanged);

			// Status changes of nodes in the item tree are passed to the view.
			treeView_DocumentItems.NodeStatusChanged += new DocumentItemsTreeView.NodeStatusChangedEventHandler(panel_DocumentView.OnNodeStatusChanged);

			// set icon
			Assembly		executingAssembly = Assembly.GetExecutingAssembly();
			// GetManifestResourceStream returns null for a missing resource; the Icon constructor
			// then throws, the empty catch absorbs it, and the icon set by InitializeComponent
			// stays.
			Stream			stream = executingAssembly.GetManifestResourceStream("CalendarVisualDesigner.resources.MainIcon.ico");

			try
			{
				Icon	icon = new Icon(stream);
				this.Icon = icon;
			}
			catch (Exception)
			{
			}

			// The 31 names match the 31 non-separator toolbar buttons in order, because images are
			// handed out by position below; for example the eighth entry, NewCustomItem, goes to
			// the eighth non-separator button.
			string[] images = 
			{
				"toolBarButton_File_New.GIF",
				"toolBarButton_File_Open.GIF",
				"toolBarButton_File_Save.GIF",
				"toolBarButton_File_SaveImage.GIF",
				"toolBarButton_Edit_CopyImage.GIF",
				"toolBarButton_View_Zoom.GIF",
				"toolBarButton_View_DesignerMarks.GIF",
				"toolBarButton_Designer_NewCustomItem.GIF",
				"toolBarButton_Designer_DeleteCustomItem.GIF",
				"toolBarButton_Designer_NormalEdit.GIF",
				"toolBarButton_Designer_Move.GIF",
				"toolBarButton_Designer_SelectArea.GIF",
				"toolBarButton_Designer_PickColor.GIF",
				"toolBarButton_Select_NextRoot.GIF",
				"toolBarButton_Select_PrevRoot.GIF",
				"toolBarButton_Select_Parent.GIF",
				"toolBarButton_Select_Child.GIF",
				"toolBarButton_Format_AlignMonthsAsChain.GIF",
				"toolBarButton_Format_AlignLeft.GIF",
				"toolBarButton_Format_AlignRight.GIF",
				"toolBarButton_Format_AlignTop.GIF",
				"toolBarButton_Format_AlignBottom.GIF",
				"toolBarButton_Format_CenterHorz.GIF",
				"toolBarButton_Format_CenterVert.GIF",
				"toolBarButton_Format_HorzSpacingEqual.GIF",
				"toolBarButton_Format_VertSpacingEqual.GIF",
				"toolBarButton_Format_BringForward.GIF",
				"toolBarButton_Format_SendBackward.GIF",
				"toolBarButton_Format_BringToFront.GIF",
				"toolBarButton_Format_SendToBack.GIF",
				"toolBarButton_Format_SwapCells.GIF",
			};

			// Unlike the icon, nothing catches a missing GIF here: a null stream makes the Bitmap
			// constructor throw inside the form's constructor.
			foreach (string path in images)
			{
				imageList_Toolbar.Images.Add(new Bitmap(executingAssembly.GetManifestResourceStream("CalendarVisualDesigner.resources." + path)));
			}

			// Next image to hand out; it advances only for buttons that are not separators.
			int iNextImageIndex = 0;

			// Walks the buttons in order. For example New, Open, Save and SaveImage take images 0
			// to 3, the separator after them is skipped, and CopyImage takes 4.
			for (int i = 0; i < toolBar_Main.Buttons.Count; ++i)
			{
				// Stops once the images run out, so any extra buttons keep no image instead of
				// getting an index past the end of the list.
				if (iNextImageIndex >= imageList_Toolbar.Images.Count)
				{
					break;
				}

				if (toolBar_Main.Buttons[i].Style != ToolBarButtonStyle.Separator)
				{
					toolBar_Main.Buttons[i].ImageIndex = iNextImageIndex++;
				}
			}

			// Shows the starting zoom directly, because NewZoom is only hooked further down and
			// would not report this value.
			statusBar_main.OnNewZoom(panel_DocumentView.Zoom);

			// Copies the zoom entries into View->Zoom. The copies carry the same Click handlers,
			// and mainMenu_Update sets their checks by index from the originals.
			MenuItem_View_Zoom.MergeMenu(contextMenu_Zoom);

			// attach selection events
			SelectionManager.SelectionChanged += new SelectionManager.SelectionChangedEventHandler(mainMenu_Update);

			// First refresh of menu and toolbar state; it depends on the active document set
			// above.
			mainMenu_Update();
			m_bInitialization = false;

			// attach DocumentView events
			panel_DocumentView.NewPickedColor += new DocumentView.NewPickedColorEventHandler(statusBar_main.OnNewPickedColor);
			// From here on the status bar follows the view's events.
			panel_DocumentView.NewCursorPos += new DocumentView.NewCursorPosEventHandler(statusBar_main.OnNewCursorPos);
			panel_DocumentView.NewZoom += new DocumentView.NewZoomEventHandler(statusBar_main.OnNewZoom);
			// The Designer mode handlers only set the view's Status; this hookup is what brings
			// the menu checks and toolbar buttons into line afterwards.
			panel_DocumentView.StatusChanged += new DocumentView.StatusChangedEventHandler(mainMenu_Update);
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		public static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.DoEvents();
			// Runs the message loop until MainForm closes.
			Application.Run(new MainForm(args));
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				// components owns the designer-created ImageList and MainMenu, so disposing it
				// also releases them.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainForm));
			this.toolBar_Main = new System.Windows.Forms.ToolBar();
			this.toolBarButton_File_New = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_File_Open = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_File_Save = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_File_SaveImage = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton__separator1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Edit_CopyImage = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton__separator2 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_View_Zoom = new System.Windows.Forms.ToolBarButton();
			this.contextMenu_Zoom = new System.Windows.Forms.ContextMenu();
			this.menuItem_View_Zoom_100 = new System.Windows.Forms.MenuItem();
			this.menuItem_View_Zoom_50 = new System.Windows.Forms.MenuItem();
			this.menuItem_View_Zoom_25 = new System.Windows.Forms.MenuItem();
			this.menuItem_View_Zoom_10 = new System.Windows.Forms.MenuItem();
			this.toolBarButton_View_DesignerMarks = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton__separator3 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer_NewCustomItem = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer_DeleteCustomItem = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer__separator1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer_NormalEdit = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer_Move = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer_SelectArea = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Designer_PickColor = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton__separator4 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Select_NextRoot = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Select_PrevRoot = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Select_Parent = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Select_Child = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton__separator5 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_AlignMonthsAsChain = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format__separator1 = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_AlignLeft = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_AlignRight = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_AlignTop = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_AlignBottom = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_CenterHorz = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_CenterVert = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_HorzSpacingEqual = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_VertSpacingEqual = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_BringForward = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_SendBackward = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_BringToFront = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_SendToBack = new System.Windows.Forms.ToolBarButton();
			this.toolBarButton_Format_SwapCells = new System.Windows.Forms.ToolBarButton();
			this.imageList_Toolbar = new System.Windows.Forms.ImageList(this.components);
			this.panel_Main = new System.Windows.Forms.Panel();
			this.panel_Document = new System.Windows.Forms.Panel();
			this.splitter_Main = new System.Windows.Forms.Splitter();
			this.panelProperties = new System.Windows.Forms.Panel();
			this.panel_DocumentProperties = new System.Windows.Forms.Panel();
			this.tabControl_DocumentProperties = new System.Windows.Forms.TabControl();
			this.tabPage_DocumentPropertyGrid = new System.Windows.Forms.TabPage();
			this.propertyGrid_Document = new CalendarVisualDesigner.PropertyGridEx();
			this.tabPage_DocumentItemsTree = new System.Windows.Forms.TabPage();
			this.treeView_DocumentItems = new CalendarVisualDesigner.DocumentItemsTreeView();
			this.splitter_Properties = new System.Windows.Forms.Splitter();
			this.panel_ItemProperties = new System.Windows.Forms.Panel();
			this.label_ItemProp = new System.Windows.Forms.Label();
			this.propertyGrid_SelectedItems = new CalendarVisualDesigner.PropertyGridEx();
			this.MainMenu_main = new System.Windows.Forms.MainMenu(this.components);
			this.MenuItem_File = new System.Windows.Forms.MenuItem();
			this.menuItem_File_New = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Open = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Save = new System.Windows.Forms.MenuItem();
			this.menuItem_File_SaveAs = new System.Windows.Forms.MenuItem();
			this.menuItem_File_separator1 = new System.Windows.Forms.MenuItem();
			this.menuItem_File_SaveImage = new System.Windows.Forms.MenuItem();
			this.menuItem_File_separator2 = new System.Windows.Forms.MenuItem();
			this.menuItem_File_Exit = new System.Windows.Forms.MenuItem();
			this.MenuItem_Edit = new System.Windows.Forms.MenuItem();
			this.menuItem_Edit_CopyImage = new System.Windows.Forms.MenuItem();
			this.MenuItem_View = new System.Windows.Forms.MenuItem();
			this.MenuItem_View_Zoom = new System.Windows.Forms.MenuItem();
			this.menuItem_View_separator1 = new System.Windows.Forms.MenuItem();
			this.menuItem_View_DesignerMarks = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_NewCustomItem = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_DeleteCustomItem = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_separator1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_NormalEdit = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_Move = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_SelectArea = new System.Windows.Forms.MenuItem();
			this.menuItem_Designer_PickColor = new System.Windows.Forms.MenuItem();
			this.menuItem_Select = new System.Windows.Forms.MenuItem();
			this.menuItem_Select_NextRoot = new System.Windows.Forms.MenuItem();
			this.menuItem_Select_PrevRoot = new System.Windows.Forms.MenuItem();
			this.menuItem_Select_separator1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Select_Parent = new System.Windows.Forms.MenuItem();
			this.menuItem_Select_Child = new System.Windows.Forms.MenuItem();
			this.menuItem_Format = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_AlignMonthsAsChain = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_separator1 = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_AlignLeft = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_AlignRight = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_AlignTop = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_AlignBottom = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_separator2 = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_CenterHorz = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_CenterVert = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_separator3 = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_HorzSpacingEqual = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_VertSpacingEqual = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_separator4 = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_BringForward = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_SendBackward = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_BringToFront = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_SendToBack = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_separator5 = new System.Windows.Forms.MenuItem();
			this.menuItem_Format_SwapCells = new System.Windows.Forms.MenuItem();
			this.menuItem_Service = new System.Windows.Forms.MenuItem();
			this.menuItem_Service_Options = new System.Windows.Forms.MenuItem();
			this.menuItem_Help = new System.Windows.Forms.MenuItem();
			this.menuItem_Help_About = new System.Windows.Forms.MenuItem();
			this.ToolBarButton1 = new System.Windows.Forms.ToolBarButton();
			this.statusBar_main = new CalendarVisualDesigner.StatusBarEx();
			this.statusBarPanel_left = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_LastPickedColor_label = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_LastPickedColor = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_Zoom = new System.Windows.Forms.StatusBarPanel();
			this.statusBarPanel_CursorPos = new System.Windows.Forms.StatusBarPanel();
			this.panel_Main.SuspendLayout();
			this.panelProperties.SuspendLayout();
			this.panel_DocumentProperties.SuspendLayout();
			this.tabControl_DocumentProperties.SuspendLayout();
			this.tabPage_DocumentPropertyGrid.SuspendLayout();
			this.tabPage_DocumentItemsTree.SuspendLayout();
			this.panel_ItemProperties.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_left)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_LastPickedColor_label)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_LastPickedColor)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Zoom)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_CursorPos)).BeginInit();
			this.SuspendLayout();
			// 
			// toolBar_Main
			// 
			this.toolBar_Main.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.toolBar_Main.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.toolBar_Main.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
																							 this.toolBarButton_File_New,
																							 this.toolBarButton_File_Open,
																							 this.toolBarButton_File_Save,
																							 this.toolBarButton_File_SaveImage,
																							 this.toolBarButton__separator1,
																							 this.toolBarButton_Edit_CopyImage,
																							 this.toolBarButton__separator2,
																							 this.toolBarButton_View_Zoom,
																							 this.toolBarButton_View_DesignerMarks,
																							 this.toolBarButton__separator3,
																							 this.toolBarButton_Designer_NewCustomItem,
																							 this.toolBarButton_Designer_DeleteCustomItem,
																							 this.toolBarButton_Designer__separator1,
																							 this.toolBarButton_Designer_NormalEdit,
																							 this.toolBarButton_Designer_Move,
																							 this.toolBarButton_Designer_SelectArea,
																							 this.toolBarButton_Designer_PickColor,
																							 this.toolBarButton__separator4,
																							 this.toolBarButton_Select_NextRoot,
																							 this.toolBarButton_Select_PrevRoot,
																							 this.toolBarButton_Select_Parent,
																							 this.toolBarButton_Select_Child,
																							 this.toolBarButton__separator5,
																							 this.toolBarButton_Format_AlignMonthsAsChain,
																							 this.toolBarButton_Format__separator1,
																							 this.toolBarButton_Format_AlignLeft,
																							 this.toolBarButton_Format_AlignRight,
																							 this.toolBarButton_Format_AlignTop,
																							 this.toolBarButton_Format_AlignBottom,
																							 this.toolBarButton_Format_CenterHorz,
																							 this.toolBarButton_Format_CenterVert,
																							 this.toolBarButton_Format_HorzSpacingEqual,
																							 this.toolBarButton_Format_VertSpacingEqual,
																							 this.toolBarButton_Format_BringForward,
																							 this.toolBarButton_Format_SendBackward,
																							 this.toolBarButton_Format_BringToFront,
																							 this.toolBarButton_Format_SendToBack,
																							 this.toolBarButton_Format_SwapCells});
			this.toolBar_Main.ButtonSize = new System.Drawing.Size(1, 1);
			this.toolBar_Main.DropDownArrows = true;
			this.toolBar_Main.ImageList = this.imageList_Toolbar;
			this.toolBar_Main.Location = new System.Drawing.Point(0, 0);
			this.toolBar_Main.Name = "toolBar_Main";
			this.toolBar_Main.ShowToolTips = true;
			this.toolBar_Main.Size = new System.Drawing.Size(750, 73);
			this.toolBar_Main.TabIndex = 0;
			this.toolBar_Main.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar_Main_ButtonClick);
			// 
			// toolBarButton_File_New
			// 
			this.toolBarButton_File_New.Name = "toolBarButton_File_New";
			this.toolBarButton_File_New.ToolTipText = "New";
			// 
			// toolBarButton_File_Open
			// 
			this.toolBarButton_File_Open.Name = "toolBarButton_File_Open";
			this.toolBarButton_File_Open.ToolTipText = "Open";
			// 
			// toolBarButton_File_Save
			// 
			this.toolBarButton_File_Save.Name = "toolBarButton_File_Save";
			this.toolBarButton_File_Save.ToolTipText = "Save";
			// 
			// toolBarButton_File_SaveImage
			// 
			this.toolBarButton_File_SaveImage.Name = "toolBarButton_File_SaveImage";
			this.toolBarButton_File_SaveImage.ToolTipText = "Save Image";
			// 
			// toolBarButton__separator1
			// 
			this.toolBarButton__separator1.Name = "toolBarButton__separator1";
			this.toolBarButton__separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_Edit_CopyImage
			// 
			this.toolBarButton_Edit_CopyImage.Name = "toolBarButton_Edit_CopyImage";
			this.toolBarButton_Edit_CopyImage.ToolTipText = "Copy Image";
			// 
			// toolBarButton__separator2
			// 
			this.toolBarButton__separator2.Name = "toolBarButton__separator2";
			this.toolBarButton__separator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_View_Zoom
			// 
			this.toolBarButton_View_Zoom.DropDownMenu = this.contextMenu_Zoom;
			this.toolBarButton_View_Zoom.Name = "toolBarButton_View_Zoom";
			this.toolBarButton_View_Zoom.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
			this.toolBarButton_View_Zoom.ToolTipText = "Zoom";
			// 
			// contextMenu_Zoom
			// 
			this.contextMenu_Zoom.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem_View_Zoom_100,
																							  this.menuItem_View_Zoom_50,
																							  this.menuItem_View_Zoom_25,
																							  this.menuItem_View_Zoom_10});
			// 
			// menuItem_View_Zoom_100
			// 
			this.menuItem_View_Zoom_100.Index = 0;
			this.menuItem_View_Zoom_100.Text = "100%";
			this.menuItem_View_Zoom_100.Click += new System.EventHandler(this.menuItem_View_Zoom_100_Click);
			// 
			// menuItem_View_Zoom_50
			// 
			this.menuItem_View_Zoom_50.Index = 1;
			this.menuItem_View_Zoom_50.Text = "50%";
			this.menuItem_View_Zoom_50.Click += new System.EventHandler(this.menuItem_View_Zoom_50_Click);
			// 
			// menuItem_View_Zoom_25
			// 
			this.menuItem_View_Zoom_25.Index = 2;
			this.menuItem_View_Zoom_25.Text = "25%";
			this.menuItem_View_Zoom_25.Click += new System.EventHandler(this.menuItem_View_Zoom_25_Click);
			// 
			// menuItem_View_Zoom_10
			// 
			this.menuItem_View_Zoom_10.Index = 3;
			this.menuItem_View_Zoom_10.Text = "10%";
			this.menuItem_View_Zoom_10.Click += new System.EventHandler(this.menuItem_View_Zoom_10_Click);
			// 
			// toolBarButton_View_DesignerMarks
			// 
			this.toolBarButton_View_DesignerMarks.Name = "toolBarButton_View_DesignerMarks";
			this.toolBarButton_View_DesignerMarks.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton_View_DesignerMarks.ToolTipText = "Designer Marks";
			// 
			// toolBarButton__separator3
			// 
			this.toolBarButton__separator3.Name = "toolBarButton__separator3";
			this.toolBarButton__separator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_Designer_NewCustomItem
			// 
			this.toolBarButton_Designer_NewCustomItem.Name = "toolBarButton_Designer_NewCustomItem";
			this.toolBarButton_Designer_NewCustomItem.ToolTipText = "New Custom Item";
			// 
			// toolBarButton_Designer_DeleteCustomItem
			// 
			this.toolBarButton_Designer_DeleteCustomItem.Name = "toolBarButton_Designer_DeleteCustomItem";
			this.toolBarButton_Designer_DeleteCustomItem.ToolTipText = "Delete Custom Item";
			// 
			// toolBarButton_Designer__separator1
			// 
			this.toolBarButton_Designer__separator1.Name = "toolBarButton_Designer__separator1";
			this.toolBarButton_Designer__separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_Designer_NormalEdit
			// 
			this.toolBarButton_Designer_NormalEdit.Name = "toolBarButton_Designer_NormalEdit";
			this.toolBarButton_Designer_NormalEdit.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton_Designer_NormalEdit.ToolTipText = "Normal Edit";
			// 
			// toolBarButton_Designer_Move
			// 
			this.toolBarButton_Designer_Move.Name = "toolBarButton_Designer_Move";
			this.toolBarButton_Designer_Move.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton_Designer_Move.ToolTipText = "Move";
			// 
			// toolBarButton_Designer_SelectArea
			// 
			this.toolBarButton_Designer_SelectArea.Name = "toolBarButton_Designer_SelectArea";
			this.toolBarButton_Designer_SelectArea.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton_Designer_SelectArea.ToolTipText = "Select Area";
			// 
			// toolBarButton_Designer_PickColor
			// 
			this.toolBarButton_Designer_PickColor.Name = "toolBarButton_Designer_PickColor";
			this.toolBarButton_Designer_PickColor.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.toolBarButton_Designer_PickColor.ToolTipText = "Pick Color";
			// 
			// toolBarButton__separator4
			// 
			this.toolBarButton__separator4.Name = "toolBarButton__separator4";
			this.toolBarButton__separator4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_Select_NextRoot
			// 
			this.toolBarButton_Select_NextRoot.Name = "toolBarButton_Select_NextRoot";
			this.toolBarButton_Select_NextRoot.ToolTipText = "Select Next Root";
			// 
			// toolBarButton_Select_PrevRoot
			// 
			this.toolBarButton_Select_PrevRoot.Name = "toolBarButton_Select_PrevRoot";
			this.toolBarButton_Select_PrevRoot.ToolTipText = "Select Prev Root";
			// 
			// toolBarButton_Select_Parent
			// 
			this.toolBarButton_Select_Parent.Enabled = false;
			this.toolBarButton_Select_Parent.Name = "toolBarButton_Select_Parent";
			this.toolBarButton_Select_Parent.ToolTipText = "Select Parent";
			// 
			// toolBarButton_Select_Child
			// 
			this.toolBarButton_Select_Child.Enabled = false;
			this.toolBarButton_Select_Child.Name = "toolBarButton_Select_Child";
			this.toolBarButton_Select_Child.ToolTipText = "Select Children";
			// 
			// toolBarButton__separator5
			// 
			this.toolBarButton__separator5.Name = "toolBarButton__separator5";
			this.toolBarButton__separator5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_Format_AlignMonthsAsChain
			// 
			this.toolBarButton_Format_AlignMonthsAsChain.Name = "toolBarButton_Format_AlignMonthsAsChain";
			this.toolBarButton_Format_AlignMonthsAsChain.ToolTipText = "Align Months as Chain";
			// 
			// toolBarButton_Format__separator1
			// 
			this.toolBarButton_Format__separator1.Name = "toolBarButton_Format__separator1";
			this.toolBarButton_Format__separator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			// 
			// toolBarButton_Format_AlignLeft
			// 
			this.toolBarButton_Format_AlignLeft.Name = "toolBarButton_Format_AlignLeft";
			this.toolBarButton_Format_AlignLeft.ToolTipText = "Align Left";
			// 
			// toolBarButton_Format_AlignRight
			// 
			this.toolBarButton_Format_AlignRight.Name = "toolBarButton_Format_AlignRight";
			this.toolBarButton_Format_AlignRight.ToolTipText = "Align Right";
			// 
			// toolBarButton_Format_AlignTop
			// 
			this.toolBarButton_Format_AlignTop.Name = "toolBarButton_Format_AlignTop";
			this.toolBarButton_Format_AlignTop.ToolTipText = "Align Top";
			// 
			// toolBarButton_Format_AlignBottom
			// 
			this.toolBarButton_Format_AlignBottom.Name = "toolBarButton_Format_AlignBottom";
			this.toolBarButton_Format_AlignBottom.ToolTipText = "Align Bottom";
			// 
			// toolBarButton_Format_CenterHorz
			// 
			this.toolBarButton_Format_CenterHorz.Name = "toolBarButton_Format_CenterHorz";
			this.toolBarButton_Format_CenterHorz.ToolTipText = "Center Horizontally";
			// 
			// toolBarButton_Format_CenterVert
			// 
			this.toolBarButton_Format_CenterVert.Name = "toolBarButton_Format_CenterVert";
			this.toolBarButton_Format_CenterVert.ToolTipText = "Cente Vertically";
			// 
			// toolBarButton_Format_HorzSpacingEqual
			// 
			this.toolBarButton_Format_HorzSpacingEqual.Name = "toolBarButton_Format_HorzSpacingEqual";
			this.toolBarButton_Format_HorzSpacingEqual.ToolTipText = "Make Horizontal Spacing Equal";
			// 
			// toolBarButton_Format_VertSpacingEqual
			// 
			this.toolBarButton_Format_VertSpacingEqual.Name = "toolBarButton_Format_VertSpacingEqual";
			this.toolBarButton_Format_VertSpacingEqual.ToolTipText = "Make Vertical Spacing Equal";
			// 
			// toolBarButton_Format_BringForward
			// 
			this.toolBarButton_Format_BringForward.Name = "toolBarButton_Format_BringForward";
			this.toolBarButton_Format_BringForward.ToolTipText = "Bring Forward";
			// 
			// toolBarButton_Format_SendBackward
			// 
			this.toolBarButton_Format_SendBackward.Name = "toolBarButton_Format_SendBackward";
			this.toolBarButton_Format_SendBackward.ToolTipText = "Send Backward";
			// 
			// toolBarButton_Format_BringToFront
			// 
			this.toolBarButton_Format_BringToFront.Name = "toolBarButton_Format_BringToFront";
			this.toolBarButton_Format_BringToFront.ToolTipText = "Bring to Front";
			// 
			// toolBarButton_Format_SendToBack
			// 
			this.toolBarButton_Format_SendToBack.Name = "toolBarButton_Format_SendToBack";
			this.toolBarButton_Format_SendToBack.ToolTipText = "Send to Back";
			// 
			// toolBarButton_Format_SwapCells
			// 
			this.toolBarButton_Format_SwapCells.Name = "toolBarButton_Format_SwapCells";
			this.toolBarButton_Format_SwapCells.ToolTipText = "Swap Cells";
			// 
			// imageList_Toolbar
			// 
			this.imageList_Toolbar.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
			this.imageList_Toolbar.ImageSize = new System.Drawing.Size(16, 16);
			this.imageList_Toolbar.TransparentColor = System.Drawing.Color.Transparent;
			// 
			// panel_Main
			// 
			this.panel_Main.Controls.Add(this.panel_Document);
			this.panel_Main.Controls.Add(this.splitter_Main);
			this.panel_Main.Controls.Add(this.panelProperties);
			this.panel_Main.Controls.Add(this.statusBar_main);
			this.panel_Main.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Main.Location = new System.Drawing.Point(0, 73);
			this.panel_Main.Name = "panel_Main";
			this.panel_Main.Size = new System.Drawing.Size(750, 494);
			this.panel_Main.TabIndex = 1;
			// 
			// panel_Document
			// 
			this.panel_Document.AutoScroll = true;
			this.panel_Document.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel_Document.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_Document.Location = new System.Drawing.Point(414, 0);
			this.panel_Document.Name = "panel_Document";
			this.panel_Document.Size = new System.Drawing.Size(336, 472);
			this.panel_Document.TabIndex = 5;
			// 
			// splitter_Main
			// 
			this.splitter_Main.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.splitter_Main.Location = new System.Drawing.Point(408, 0);
			this.splitter_Main.Name = "splitter_Main";
			this.splitter_Main.Size = new System.Drawing.Size(6, 472);
			this.splitter_Main.TabIndex = 4;
			this.splitter_Main.TabStop = false;
			// 
			// panelProperties
			// 
			this.panelProperties.Controls.Add(this.panel_DocumentProperties);
			this.panelProperties.Controls.Add(this.splitter_Properties);
			this.panelProperties.Controls.Add(this.panel_ItemProperties);
			this.panelProperties.Dock = System.Windows.Forms.DockStyle.Left;
			this.panelProperties.Location = new System.Drawing.Point(0, 0);
			this.panelProperties.Name = "panelProperties";
			this.panelProperties.Size = new System.Drawing.Size(408, 472);
			this.panelProperties.TabIndex = 3;
			// 
			// panel_DocumentProperties
			// 
			this.panel_DocumentProperties.Controls.Add(this.tabControl_DocumentProperties);
			this.panel_DocumentProperties.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panel_DocumentProperties.Location = new System.Drawing.Point(0, 0);
			this.panel_DocumentProperties.Name = "panel_DocumentProperties";
			this.panel_DocumentProperties.Size = new System.Drawing.Size(408, 200);
			this.panel_DocumentProperties.TabIndex = 13;
			// 
			// tabControl_DocumentProperties
			// 
			this.tabControl_DocumentProperties.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.tabControl_DocumentProperties.Controls.Add(this.tabPage_DocumentPropertyGrid);
			this.tabControl_DocumentProperties.Controls.Add(this.tabPage_DocumentItemsTree);
			this.tabControl_DocumentProperties.Location = new System.Drawing.Point(0, 0);
			this.tabControl_DocumentProperties.Name = "tabControl_DocumentProperties";
			this.tabControl_DocumentProperties.SelectedIndex = 0;
			this.tabControl_DocumentProperties.Size = new System.Drawing.Size(408, 196);
			this.tabControl_DocumentProperties.TabIndex = 9;
			// 
			// tabPage_DocumentPropertyGrid
			// 
			this.tabPage_DocumentPropertyGrid.Controls.Add(this.propertyGrid_Document);
			this.tabPage_DocumentPropertyGrid.Location = new System.Drawing.Point(4, 22);
			this.tabPage_DocumentPropertyGrid.Name = "tabPage_DocumentPropertyGrid";
			this.tabPage_DocumentPropertyGrid.Size = new System.Drawing.Size(400, 170);
			this.tabPage_DocumentPropertyGrid.TabIndex = 0;
			this.tabPage_DocumentPropertyGrid.Text = "Document Properties";
			// 
			// propertyGrid_Document
			// 
			this.propertyGrid_Document.Dock = System.Windows.Forms.DockStyle.Fill;
			this.propertyGrid_Document.HelpVisible = false;
			this.propertyGrid_Document.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid_Document.Location = new System.Drawing.Point(0, 0);
			this.propertyGrid_Document.Name = "propertyGrid_Document";
			this.propertyGrid_Document.Size = new System.Drawing.Size(400, 172);
			this.propertyGrid_Document.TabIndex = 7;
			this.propertyGrid_Document.ToolbarVisible = false;
			this.propertyGrid_Document.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_Document_PropertyValueChanged);
			// 
			// tabPage_DocumentItemsTree
			// 
			this.tabPage_DocumentItemsTree.Controls.Add(this.treeView_DocumentItems);
			this.tabPage_DocumentItemsTree.Location = new System.Drawing.Point(4, 22);
			this.tabPage_DocumentItemsTree.Name = "tabPage_DocumentItemsTree";
			this.tabPage_DocumentItemsTree.Size = new System.Drawing.Size(400, 191);
			this.tabPage_DocumentItemsTree.TabIndex = 1;
			this.tabPage_DocumentItemsTree.Text = "Document Items";
			this.tabPage_DocumentItemsTree.Visible = false;
			// 
			// treeView_DocumentItems
			// 
			this.treeView_DocumentItems.Dock = System.Windows.Forms.DockStyle.Fill;
			this.treeView_DocumentItems.IgnoreAfterSelect = false;
			this.treeView_DocumentItems.ImageIndex = 0;
			this.treeView_DocumentItems.Location = new System.Drawing.Point(0, 0);
			this.treeView_DocumentItems.Name = "treeView_DocumentItems";
			this.treeView_DocumentItems.SelectedImageIndex = 0;
			this.treeView_DocumentItems.Size = new System.Drawing.Size(400, 193);
			this.treeView_DocumentItems.TabIndex = 0;
			// 
			// splitter_Properties
			// 
			this.splitter_Properties.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.splitter_Properties.Location = new System.Drawing.Point(0, 200);
			this.splitter_Properties.Name = "splitter_Properties";
			this.splitter_Properties.Size = new System.Drawing.Size(408, 8);
			this.splitter_Properties.TabIndex = 12;
			this.splitter_Properties.TabStop = false;
			// 
			// panel_ItemProperties
			// 
			this.panel_ItemProperties.Controls.Add(this.label_ItemProp);
			this.panel_ItemProperties.Controls.Add(this.propertyGrid_SelectedItems);
			this.panel_ItemProperties.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel_ItemProperties.Location = new System.Drawing.Point(0, 208);
			this.panel_ItemProperties.Name = "panel_ItemProperties";
			this.panel_ItemProperties.Size = new System.Drawing.Size(408, 264);
			this.panel_ItemProperties.TabIndex = 11;
			// 
			// label_ItemProp
			// 
			this.label_ItemProp.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.label_ItemProp.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.label_ItemProp.Location = new System.Drawing.Point(0, 0);
			this.label_ItemProp.Name = "label_ItemProp";
			this.label_ItemProp.Size = new System.Drawing.Size(408, 16);
			this.label_ItemProp.TabIndex = 11;
			this.label_ItemProp.Text = "Item Properties";
			// 
			// propertyGrid_SelectedItems
			// 
			this.propertyGrid_SelectedItems.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.propertyGrid_SelectedItems.HelpVisible = false;
			this.propertyGrid_SelectedItems.LineColor = System.Drawing.SystemColors.ScrollBar;
			this.propertyGrid_SelectedItems.Location = new System.Drawing.Point(0, 16);
			this.propertyGrid_SelectedItems.Name = "propertyGrid_SelectedItems";
			this.propertyGrid_SelectedItems.Size = new System.Drawing.Size(408, 248);
			this.propertyGrid_SelectedItems.TabIndex = 10;
			this.propertyGrid_SelectedItems.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGrid_Document_PropertyValueChanged);
			// 
			// MainMenu_main
			// 
			this.MainMenu_main.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.MenuItem_File,
																						  this.MenuItem_Edit,
																						  this.MenuItem_View,
																						  this.menuItem_Designer,
																						  this.menuItem_Select,
																						  this.menuItem_Format,
																						  this.menuItem_Service,
																						  this.menuItem_Help});
			// 
			// MenuItem_File
			// 
			this.MenuItem_File.Index = 0;
			this.MenuItem_File.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem_File_New,
																						  this.menuItem_File_Open,
																						  this.menuItem_File_Save,
																						  this.menuItem_File_SaveAs,
																						  this.menuItem_File_separator1,
																						  this.menuItem_File_SaveImage,
																						  this.menuItem_File_separator2,
																						  this.menuItem_File_Exit});
			this.MenuItem_File.Text = "&File";
			// 
			// menuItem_File_New
			// 
			this.menuItem_File_New.Index = 0;
			this.menuItem_File_New.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
			this.menuItem_File_New.Text = "&New";
			this.menuItem_File_New.Click += new System.EventHandler(this.menuItem_File_New_Click);
			// 
			// menuItem_File_Open
			// 
			this.menuItem_File_Open.Index = 1;
			this.menuItem_File_Open.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
			this.menuItem_File_Open.Text = "&Open...";
			this.menuItem_File_Open.Click += new System.EventHandler(this.menuItem_File_Open_Click);
			// 
			// menuItem_File_Save
			// 
			this.menuItem_File_Save.Index = 2;
			this.menuItem_File_Save.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
			this.menuItem_File_Save.Text = "&Save";
			this.menuItem_File_Save.Click += new System.EventHandler(this.menuItem_File_Save_Click);
			// 
			// menuItem_File_SaveAs
			// 
			this.menuItem_File_SaveAs.Index = 3;
			this.menuItem_File_SaveAs.Text = "Save &As...";
			this.menuItem_File_SaveAs.Click += new System.EventHandler(this.menuItem_File_SaveAs_Click);
			// 
			// menuItem_File_separator1
			// 
			this.menuItem_File_separator1.Index = 4;
			this.menuItem_File_separator1.Text = "-";
			// 
			// menuItem_File_SaveImage
			// 
			this.menuItem_File_SaveImage.Index = 5;
			this.menuItem_File_SaveImage.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
			this.menuItem_File_SaveImage.Text = "Save &Image...";
			this.menuItem_File_SaveImage.Click += new System.EventHandler(this.menuItem_File_SaveImage_Click);
			// 
			// menuItem_File_separator2
			// 
			this.menuItem_File_separator2.Index = 6;
			this.menuItem_File_separator2.Text = "-";
			// 
			// menuItem_File_Exit
			// 
			this.menuItem_File_Exit.Index = 7;
			this.menuItem_File_Exit.Shortcut = System.Windows.Forms.Shortcut.AltF4;
			this.menuItem_File_Exit.Text = "&Exit";
			this.menuItem_File_Exit.Click += new System.EventHandler(this.menuItem_File_Exit_Click);
			// 
			// MenuItem_Edit
			// 
			this.MenuItem_Edit.Index = 1;
			this.MenuItem_Edit.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.menuItem_Edit_CopyImage});
			this.MenuItem_Edit.Text = "&Edit";
			// 
			// menuItem_Edit_CopyImage
			// 
			this.menuItem_Edit_CopyImage.Index = 0;
			this.menuItem_Edit_CopyImage.Shortcut = System.Windows.Forms.Shortcut.CtrlIns;
			this.menuItem_Edit_CopyImage.Text = "Copy &Image";
			this.menuItem_Edit_CopyImage.Click += new System.EventHandler(this.menuItem_Edit_CopyImage_Click);
			// 
			// MenuItem_View
			// 
			this.MenuItem_View.Index = 2;
			this.MenuItem_View.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																						  this.MenuItem_View_Zoom,
																						  this.menuItem_View_separator1,
																						  this.menuItem_View_DesignerMarks});
			this.MenuItem_View.Text = "&View";
			// 
			// MenuItem_View_Zoom
			// 
			this.MenuItem_View_Zoom.Index = 0;
			this.MenuItem_View_Zoom.Shortcut = System.Windows.Forms.Shortcut.CtrlZ;
			this.MenuItem_View_Zoom.Text = "&Zoom";
			// 
			// menuItem_View_separator1
			// 
			this.menuItem_View_separator1.Index = 1;
			this.menuItem_View_separator1.Text = "-";
			// 
			// menuItem_View_DesignerMarks
			// 
			this.menuItem_View_DesignerMarks.Index = 2;
			this.menuItem_View_DesignerMarks.Shortcut = System.Windows.Forms.Shortcut.CtrlD;
			this.menuItem_View_DesignerMarks.Text = "&Designer Marks";
			this.menuItem_View_DesignerMarks.Click += new System.EventHandler(this.menuItem_View_DesignerMarks_Click);
			// 
			// menuItem_Designer
			// 
			this.menuItem_Designer.Index = 3;
			this.menuItem_Designer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							   this.menuItem_Designer_NewCustomItem,
																							   this.menuItem_Designer_DeleteCustomItem,
																							   this.menuItem_Designer_separator1,
																							   this.menuItem_Designer_NormalEdit,
																							   this.menuItem_Designer_Move,
																							   this.menuItem_Designer_SelectArea,
																							   this.menuItem_Designer_PickColor});
			this.menuItem_Designer.Text = "&Designer";
			// 
			// menuItem_Designer_NewCustomItem
			// 
			this.menuItem_Designer_NewCustomItem.Index = 0;
			this.menuItem_Designer_NewCustomItem.Text = "&New Custom Item";
			this.menuItem_Designer_NewCustomItem.Click += new System.EventHandler(this.menuItem_Designer_NewCustomItem_Click);
			// 
			// menuItem_Designer_DeleteCustomItem
			// 
			this.menuItem_Designer_DeleteCustomItem.Index = 1;
			this.menuItem_Designer_DeleteCustomItem.Text = "&Delete Custom Item";
			this.menuItem_Designer_DeleteCustomItem.Click += new System.EventHandler(this.menuItem_Designer_DeleteCustomItem_Click);
			// 
			// menuItem_Designer_separator1
			// 
			this.menuItem_Designer_separator1.Index = 2;
			this.menuItem_Designer_separator1.Text = "-";
			// 
			// menuItem_Designer_NormalEdit
			// 
			this.menuItem_Designer_NormalEdit.Index = 3;
			this.menuItem_Designer_NormalEdit.Text = "&Normal Edit";
			this.menuItem_Designer_NormalEdit.Click += new System.EventHandler(this.menuItem_Designer_NormalEdit_Click);
			// 
			// menuItem_Designer_Move
			// 
			this.menuItem_Designer_Move.Index = 4;
			this.menuItem_Designer_Move.Text = "&Move";
			this.menuItem_Designer_Move.Click += new System.EventHandler(this.menuItem_Designer_Move_Click);
			// 
			// menuItem_Designer_SelectArea
			// 
			this.menuItem_Designer_SelectArea.Index = 5;
			this.menuItem_Designer_SelectArea.Text = "&Select Area";
			this.menuItem_Designer_SelectArea.Click += new System.EventHandler(this.menuItem_Designer_SelectArea_Click);
			// 
			// menuItem_Designer_PickColor
			// 
			this.menuItem_Designer_PickColor.Index = 6;
			this.menuItem_Designer_PickColor.Text = "&Pick Color";
			this.menuItem_Designer_PickColor.Click += new System.EventHandler(this.menuItem_Designer_PickColor_Click);
			// 
			// menuItem_Select
			// 
			this.menuItem_Select.Index = 4;
			this.menuItem_Select.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem_Select_NextRoot,
																							  this.menuItem_Select_PrevRoot,
																							  this.menuItem_Select_separator1,
																							  this.menuItem_Select_Parent,
																							  this.menuItem_Select_Child});
			this.menuItem_Select.Text = "&Select";
			// 
			// menuItem_Select_NextRoot
			// 
			this.menuItem_Select_NextRoot.Index = 0;
			this.menuItem_Select_NextRoot.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftN;
			this.menuItem_Select_NextRoot.Text = "&Next Root";
			this.menuItem_Select_NextRoot.Click += new System.EventHandler(this.menuItem_Select_NextRoot_Click);
			// 
			// menuItem_Select_PrevRoot
			// 
			this.menuItem_Select_PrevRoot.Index = 1;
			this.menuItem_Select_PrevRoot.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftP;
			this.menuItem_Select_PrevRoot.Text = "&Prev Root";
			this.menuItem_Select_PrevRoot.Click += new System.EventHandler(this.menuItem_Select_PrevRoot_Click);
			// 
			// menuItem_Select_separator1
			// 
			this.menuItem_Select_separator1.Index = 2;
			this.menuItem_Select_separator1.Text = "-";
			// 
			// menuItem_Select_Parent
			// 
			this.menuItem_Select_Parent.Index = 3;
			this.menuItem_Select_Parent.Text = "Pa&rent";
			this.menuItem_Select_Parent.Click += new System.EventHandler(this.menuItem_Select_Parent_Click);
			// 
			// menuItem_Select_Child
			// 
			this.menuItem_Select_Child.Index = 4;
			this.menuItem_Select_Child.Text = "&Child";
			this.menuItem_Select_Child.Click += new System.EventHandler(this.menuItem_Select_Child_Click);
			// 
			// menuItem_Format
			// 
			this.menuItem_Format.Index = 5;
			this.menuItem_Format.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							 this.menuItem_Format_AlignMonthsAsChain,
																							 this.menuItem_Format_separator1,
																							 this.menuItem_Format_AlignLeft,
																							 this.menuItem_Format_AlignRight,
																							 this.menuItem_Format_AlignTop,
																							 this.menuItem_Format_AlignBottom,
																							 this.menuItem_Format_separator2,
																							 this.menuItem_Format_CenterHorz,
																							 this.menuItem_Format_CenterVert,
																							 this.menuItem_Format_separator3,
																							 this.menuItem_Format_HorzSpacingEqual,
																							 this.menuItem_Format_VertSpacingEqual,
																							 this.menuItem_Format_separator4,
																							 this.menuItem_Format_BringForward,
																							 this.menuItem_Format_SendBackward,
																							 this.menuItem_Format_BringToFront,
																							 this.menuItem_Format_SendToBack,
																							 this.menuItem_Format_separator5,
																							 this.menuItem_Format_SwapCells});
			this.menuItem_Format.Text = "F&ormat";
			// 
			// menuItem_Format_AlignMonthsAsChain
			// 
			this.menuItem_Format_AlignMonthsAsChain.Index = 0;
			this.menuItem_Format_AlignMonthsAsChain.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
			this.menuItem_Format_AlignMonthsAsChain.Text = "Align &Months as Chain";
			this.menuItem_Format_AlignMonthsAsChain.Click += new System.EventHandler(this.menuItem_Format_AlignMonthsAsChain_Click);
			// 
			// menuItem_Format_separator1
			// 
			this.menuItem_Format_separator1.Index = 1;
			this.menuItem_Format_separator1.Text = "-";
			// 
			// menuItem_Format_AlignLeft
			// 
			this.menuItem_Format_AlignLeft.Index = 2;
			this.menuItem_Format_AlignLeft.Shortcut = System.Windows.Forms.Shortcut.CtrlL;
			this.menuItem_Format_AlignLeft.Text = "Align &Left";
			this.menuItem_Format_AlignLeft.Click += new System.EventHandler(this.menuItem_Format_AlignLeft_Click);
			// 
			// menuItem_Format_AlignRight
			// 
			this.menuItem_Format_AlignRight.Index = 3;
			this.menuItem_Format_AlignRight.Shortcut = System.Windows.Forms.Shortcut.CtrlR;
			this.menuItem_Format_AlignRight.Text = "Align &Right";
			this.menuItem_Format_AlignRight.Click += new System.EventHandler(this.menuItem_Format_AlignRight_Click);
			// 
			// menuItem_Format_AlignTop
			// 
			this.menuItem_Format_AlignTop.Index = 4;
			this.menuItem_Format_AlignTop.Shortcut = System.Windows.Forms.Shortcut.CtrlT;
			this.menuItem_Format_AlignTop.Text = "Align &Top";
			this.menuItem_Format_AlignTop.Click += new System.EventHandler(this.menuItem_Format_AlignTop_Click);
			// 
			// menuItem_Format_AlignBottom
			// 
			this.menuItem_Format_AlignBottom.Index = 5;
			this.menuItem_Format_AlignBottom.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
			this.menuItem_Format_AlignBottom.Text = "Align &Bottom";
			this.menuItem_Format_AlignBottom.Click += new System.EventHandler(this.menuItem_Format_AlignBottom_Click);
			// 
			// menuItem_Format_separator2
			// 
			this.menuItem_Format_separator2.Index = 6;
			this.menuItem_Format_separator2.Text = "-";
			// 
			// menuItem_Format_CenterHorz
			// 
			this.menuItem_Format_CenterHorz.Index = 7;
			this.menuItem_Format_CenterHorz.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftH;
			this.menuItem_Format_CenterHorz.Text = "Center &Horizontally";
			this.menuItem_Format_CenterHorz.Click += new System.EventHandler(this.menuItem_Format_CenterHorz_Click);
			// 
			// menuItem_Format_CenterVert
			// 
			this.menuItem_Format_CenterVert.Index = 8;
			this.menuItem_Format_CenterVert.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftV;
			this.menuItem_Format_CenterVert.Text = "Center &Vertically";
			this.menuItem_Format_CenterVert.Click += new System.EventHandler(this.menuItem_Format_CenterVert_Click);
			// 
			// menuItem_Format_separator3
			// 
			this.menuItem_Format_separator3.Index = 9;
			this.menuItem_Format_separator3.Text = "-";
			// 
			// menuItem_Format_HorzSpacingEqual
			// 
			this.menuItem_Format_HorzSpacingEqual.Index = 10;
			this.menuItem_Format_HorzSpacingEqual.Text = "Horizontal Spacing Equal";
			this.menuItem_Format_HorzSpacingEqual.Click += new System.EventHandler(this.menuItem_Format_HorzSpacingEqual_Click);
			// 
			// menuItem_Format_VertSpacingEqual
			// 
			this.menuItem_Format_VertSpacingEqual.Index = 11;
			this.menuItem_Format_VertSpacingEqual.Text = "Vertical Spacing Equal";
			this.menuItem_Format_VertSpacingEqual.Click += new System.EventHandler(this.menuItem_Format_VertSpacingEqual_Click);
			// 
			// menuItem_Format_separator4
			// 
			this.menuItem_Format_separator4.Index = 12;
			this.menuItem_Format_separator4.Text = "-";
			// 
			// menuItem_Format_BringForward
			// 
			this.menuItem_Format_BringForward.Index = 13;
			this.menuItem_Format_BringForward.Text = "Bring Forward";
			this.menuItem_Format_BringForward.Click += new System.EventHandler(this.menuItem_Format_BringForward_Click);
			// 
			// menuItem_Format_SendBackward
			// 
			this.menuItem_Format_SendBackward.Index = 14;
			this.menuItem_Format_SendBackward.Text = "Send Backward";
			this.menuItem_Format_SendBackward.Click += new System.EventHandler(this.menuItem_Format_SendBackward_Click);
			// 
			// menuItem_Format_BringToFront
			// 
			this.menuItem_Format_BringToFront.Index = 15;
			this.menuItem_Format_BringToFront.Text = "Bring to Front";
			this.menuItem_Format_BringToFront.Click += new System.EventHandler(this.menuItem_Format_BringToFront_Click);
			// 
			// menuItem_Format_SendToBack
			// 
			this.menuItem_Format_SendToBack.Index = 16;
			this.menuItem_Format_SendToBack.Text = "Send to Back";
			this.menuItem_Format_SendToBack.Click += new System.EventHandler(this.menuItem_Format_SendToBack_Click);
			// 
			// menuItem_Format_separator5
			// 
			this.menuItem_Format_separator5.Index = 17;
			this.menuItem_Format_separator5.Text = "-";
			// 
			// menuItem_Format_SwapCells
			// 
			this.menuItem_Format_SwapCells.Index = 18;
			this.menuItem_Format_SwapCells.Text = "Swap Cells";
			this.menuItem_Format_SwapCells.Click += new System.EventHandler(this.menuItem_Format_SwapCells_Click);
			// 
			// menuItem_Service
			// 
			this.menuItem_Service.Index = 6;
			this.menuItem_Service.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																							  this.menuItem_Service_Options});
			this.menuItem_Service.Text = "&Service";
			// 
			// menuItem_Service_Options
			// 
			this.menuItem_Service_Options.Index = 0;
			this.menuItem_Service_Options.Text = "&Options...";
			this.menuItem_Service_Options.Click += new System.EventHandler(this.menuItem_Service_Options_Click);
			// 
			// menuItem_Help
			// 
			this.menuItem_Help.Index = 7;
			this.menuItem_Help.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
																					  this.menuItem_Help_About});
			this.menuItem_Help.Text = "&Help";
			// 
			// menuItem_Help_About
			// 
			this.menuItem_Help_About.Index = 0;
			this.menuItem_Help_About.Text = "&About Calendar Visual Designer...";
			this.menuItem_Help_About.Click += new System.EventHandler(this.menuItem_Help_About_Click);
			// 
			// ToolBarButton1
			// 
			this.ToolBarButton1.Name = "ToolBarButton1";
			// 
			// statusBar_main
			// 
			this.statusBar_main.LastPickedColor = System.Drawing.Color.Empty;
			this.statusBar_main.Location = new System.Drawing.Point(0, 472);
			this.statusBar_main.Name = "statusBar_main";
			this.statusBar_main.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
																							  this.statusBarPanel_left,
																							  this.statusBarPanel_LastPickedColor_label,
																							  this.statusBarPanel_LastPickedColor,
																							  this.statusBarPanel_Zoom,
																							  this.statusBarPanel_CursorPos});
			this.statusBar_main.ShowPanels = true;
			this.statusBar_main.Size = new System.Drawing.Size(750, 22);
			this.statusBar_main.TabIndex = 0;
			// 
			// statusBarPanel_left
			// 
			this.statusBarPanel_left.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
			this.statusBarPanel_left.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.statusBarPanel_left.Name = "statusBarPanel_left";
			this.statusBarPanel_left.Width = 267;
			// 
			// statusBarPanel_LastPickedColor_label
			// 
			this.statusBarPanel_LastPickedColor_label.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
			this.statusBarPanel_LastPickedColor_label.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanel_LastPickedColor_label.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.statusBarPanel_LastPickedColor_label.Name = "statusBarPanel_LastPickedColor_label";
			this.statusBarPanel_LastPickedColor_label.Text = "Last Picked Color:";
			this.statusBarPanel_LastPickedColor_label.Width = 106;
			// 
			// statusBarPanel_LastPickedColor
			// 
			this.statusBarPanel_LastPickedColor.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanel_LastPickedColor.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
			this.statusBarPanel_LastPickedColor.MinWidth = 160;
			this.statusBarPanel_LastPickedColor.Name = "statusBarPanel_LastPickedColor";
			this.statusBarPanel_LastPickedColor.Style = System.Windows.Forms.StatusBarPanelStyle.OwnerDraw;
			this.statusBarPanel_LastPickedColor.Width = 160;
			// 
			// statusBarPanel_Zoom
			// 
			this.statusBarPanel_Zoom.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.statusBarPanel_Zoom.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanel_Zoom.MinWidth = 80;
			this.statusBarPanel_Zoom.Name = "statusBarPanel_Zoom";
			this.statusBarPanel_Zoom.Width = 80;
			// 
			// statusBarPanel_CursorPos
			// 
			this.statusBarPanel_CursorPos.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
			this.statusBarPanel_CursorPos.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Contents;
			this.statusBarPanel_CursorPos.MinWidth = 120;
			this.statusBarPanel_CursorPos.Name = "statusBarPanel_CursorPos";
			this.statusBarPanel_CursorPos.Width = 120;
			// 
			// MainForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(750, 567);
			this.Controls.Add(this.panel_Main);
			this.Controls.Add(this.toolBar_Main);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Menu = this.MainMenu_main;
			this.Name = "MainForm";
			this.Text = "Calendar Visual Designer";
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.panel_Main.ResumeLayout(false);
			this.panelProperties.ResumeLayout(false);
			this.panel_DocumentProperties.ResumeLayout(false);
			this.tabControl_DocumentProperties.ResumeLayout(false);
			this.tabPage_DocumentPropertyGrid.ResumeLayout(false);
			this.tabPage_DocumentItemsTree.ResumeLayout(false);
			this.panel_ItemProperties.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_left)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_LastPickedColor_label)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_LastPickedColor)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_Zoom)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.statusBarPanel_CursorPos)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}
		#endregion

		/// <summary>
		/// Toolbar Click
		/// </summary>
		private void toolBar_Main_ButtonClick(Object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			// Matches the clicked button by reference and mostly calls the menu handler for the
			// same command, so a new button needs its own branch here.
			if (e.Button == toolBarButton_File_New)
			{
				menuItem_File_New_Click(sender, e);
			}
			else if (e.Button == toolBarButton_File_Open)
			{
				menuItem_File_Open_Click(sender, e);
			}
			else if (e.Button == toolBarButton_File_Save)
			{
				menuItem_File_Save_Click(sender, e);
			}
			else if (e.Button == toolBarButton_File_SaveImage)
			{
				menuItem_File_SaveImage_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Edit_CopyImage)
			{
				menuItem_Edit_CopyImage_Click(sender, e);
			}
			else if (e.Button == toolBarButton_View_Zoom)
			{
				// Cycles 10% → 25% → 50% → 100% → 10%, and any other zoom jumps to 50%; for
				// example at 0.25 a click sets 0.5. The 0.25, 0.5 and 1.0 literals are doubles,
				// but these values are exact in float, so the comparisons hold.
				if (panel_DocumentView.Zoom == 0.1f)
				{
					panel_DocumentView.Zoom = 0.25f;
				}
				else if (panel_DocumentView.Zoom == 0.25)
				{
					panel_DocumentView.Zoom = 0.5f;
				}
				else if (panel_DocumentView.Zoom == 0.5)
				{
					panel_DocumentView.Zoom = 1.0f;
				}
				else if (panel_DocumentView.Zoom == 1.0)
				{
					panel_DocumentView.Zoom = 0.1f;
				}
				else
				{
					panel_DocumentView.Zoom = 0.5f;
				}

				// The zoom branch refreshes the checks itself, because it does not go through a
				// menu handler.
				mainMenu_Update();
			}
			else if (e.Button == toolBarButton_View_DesignerMarks)
			{
				menuItem_View_DesignerMarks_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Designer_NewCustomItem)
			{
				menuItem_Designer_NewCustomItem_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Designer_DeleteCustomItem)
			{
				menuItem_Designer_DeleteCustomItem_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Designer_NormalEdit)
			{
				menuItem_Designer_NormalEdit_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Designer_Move)
			{
				menuItem_Designer_Move_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Designer_SelectArea)
			{
				menuItem_Designer_SelectArea_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Designer_PickColor)
			{
				menuItem_Designer_PickColor_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Select_NextRoot)
			{
				menuItem_Select_NextRoot_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Select_PrevRoot)
			{
				menuItem_Select_PrevRoot_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Select_Parent)
			{
				menuItem_Select_Parent_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Select_Child)
			{
				// Handled here rather than through menuItem_Select_Child_Click, so the point given
				// is the screen position of the button's bottom-left corner instead of the mouse
				// cursor.
				Rectangle buttonRect = toolBar_Main.RectangleToScreen(e.Button.Rectangle);
				SelectionManager.MoveSelectionToChild(new Point(buttonRect.X, buttonRect.Y + buttonRect.Height));
			}
			else if (e.Button == toolBarButton_Format_AlignMonthsAsChain)
			{
				menuItem_Format_AlignMonthsAsChain_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_AlignLeft)
			{
				menuItem_Format_AlignLeft_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_AlignRight)
			{
				menuItem_Format_AlignRight_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_AlignTop)
			{
				menuItem_Format_AlignTop_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_AlignBottom)
			{
				menuItem_Format_AlignBottom_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_CenterHorz)
			{
				menuItem_Format_CenterHorz_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_CenterVert)
			{
				menuItem_Format_CenterVert_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_HorzSpacingEqual)
			{
				menuItem_Format_HorzSpacingEqual_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_VertSpacingEqual)
			{
				menuItem_Format_VertSpacingEqual_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_BringForward)
			{
				menuItem_Format_BringForward_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_SendBackward)
			{
				menuItem_Format_SendBackward_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_BringToFront)
			{
				menuItem_Format_BringToFront_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_SendToBack)
			{
				menuItem_Format_SendToBack_Click(sender, e);
			}
			else if (e.Button == toolBarButton_Format_SwapCells)
			{
				menuItem_Format_SwapCells_Click(sender, e);
			}

			// One repaint after any button, including those whose handler has already invalidated;
			// Invalidate only queues a paint.
			panel_DocumentView.Invalidate();
		}


		/// <summary>
		/// Update toolbar checks
		/// </summary>
		private void toolBar_Main_Update()
		{
			// Reads the state of the menu items, so it has to run after mainMenu_Update has set
			// them; mainMenu_Update calls it as its last step.
			toolBarButton_View_DesignerMarks.Pushed = menuItem_View_DesignerMarks.Checked;
			toolBarButton_Select_Child.Enabled = menuItem_Select_Child.Enabled;
			toolBarButton_Select_Parent.Enabled = menuItem_Select_Parent.Enabled;
			toolBarButton_Designer_NewCustomItem.Enabled = menuItem_Designer_NewCustomItem.Enabled;
			toolBarButton_Designer_DeleteCustomItem.Enabled = menuItem_Designer_DeleteCustomItem.Enabled;
			// NormalEdit, SelectArea and PickColor mirror only their Pushed state; Move also takes
			// its Enabled state.
			toolBarButton_Designer_NormalEdit.Pushed = menuItem_Designer_NormalEdit.Checked;
			toolBarButton_Designer_Move.Enabled = menuItem_Designer_Move.Enabled;
			toolBarButton_Designer_Move.Pushed = menuItem_Designer_Move.Checked;
			toolBarButton_Designer_SelectArea.Pushed = menuItem_Designer_SelectArea.Checked;
			toolBarButton_Designer_PickColor.Pushed = menuItem_Designer_PickColor.Checked;
			toolBarButton_Format_AlignMonthsAsChain.Enabled = menuItem_Format_AlignMonthsAsChain.Enabled;
			toolBarButton_Format_AlignLeft.Enabled = menuItem_Format_AlignLeft.Enabled;
			toolBarButton_Format_AlignTop.Enabled = menuItem_Format_AlignTop.Enabled;
			toolBarButton_Format_AlignRight.Enabled = menuItem_Format_AlignRight.Enabled;
			toolBarButton_Format_AlignBottom.Enabled = menuItem_Format_AlignBottom.Enabled;
			toolBarButton_Format_CenterHorz.Enabled = menuItem_Format_CenterHorz.Enabled;
			toolBarButton_Format_CenterVert.Enabled = menuItem_Format_CenterVert.Enabled;
			toolBarButton_Format_HorzSpacingEqual.Enabled = menuItem_Format_HorzSpacingEqual.Enabled;
			toolBarButton_Format_VertSpacingEqual.Enabled = menuItem_Format_VertSpacingEqual.Enabled;
			toolBarButton_Format_BringForward.Enabled = menuItem_Format_BringForward.Enabled;
			toolBarButton_Format_SendBackward.Enabled = menuItem_Format_SendBackward.Enabled;
			toolBarButton_Format_BringToFront.Enabled = menuItem_Format_BringToFront.Enabled;
			toolBarButton_Format_SendToBack.Enabled = menuItem_Format_SendToBack.Enabled;
			toolBarButton_Format_SwapCells.Enabled = menuItem_Format_SwapCells.Enabled;

			return;
		}

		/// <summary>
		/// Menu Handler: File->New
		/// </summary>
		private void menuItem_File_New_Click(object sender, System.EventArgs e)
		{
			// Nothing changes if Document.CanBeClosed refuses to give up the current document.
			CreateNewDocument();
		}

		/// <summary>
		/// Menu Handler: File->Open
		/// </summary>
		private void menuItem_File_Open_Click(object sender, System.EventArgs e)
		{
			// Calls the path overload with null, leaving the choice of file to
			// Document.OpenDocument.
			OpenDocument();
		}

		/// <summary>
		/// Menu Handler: File->Save
		/// </summary>
		private void menuItem_File_Save_Click(object sender, System.EventArgs e)
		{
			// Save passes false for bNewFilePath and Save As passes true.
			SaveActiveDocument(false);
		}

		/// <summary>
		/// Menu Handler: File->SaveAs...
		/// </summary>
		private void menuItem_File_SaveAs_Click(object sender, System.EventArgs e)
		{
			SaveActiveDocument(true);
		}

		/// <summary>
		/// Menu Handler: File->Save Image
		/// </summary>
		private void menuItem_File_SaveImage_Click(object sender, System.EventArgs e)
		{
			panel_DocumentView.SaveImage();
		}

		/// <summary>
		/// Menu Handler: File->Exit
		/// </summary>
		private void menuItem_File_Exit_Click(object sender, System.EventArgs e)
		{
			// Closing the main window ends the program through OnClosing, so the check there
			// also covers the Exit menu, and through OnClosed, which saves the options.
			Close();
		}

		/// <summary>
		/// Menu Handler: Edit->Copy Image
		/// </summary>
		private void menuItem_Edit_CopyImage_Click(object sender, System.EventArgs e)
		{
			panel_DocumentView.CopyImage();
		}

		/// <summary>
		/// Menu Handler: View->Zoom->100
		/// </summary>
		private void menuItem_View_Zoom_100_Click(object sender, System.EventArgs e)
		{
			// Invalidate repaints the view at the new scale, and mainMenu_Update moves the check
			// mark in both zoom menus.
			panel_DocumentView.Zoom = 1f;
			panel_DocumentView.Invalidate();
			mainMenu_Update();
		}

		/// <summary>
		/// Menu Handler: View->Zoom->50
		/// </summary>
		private void menuItem_View_Zoom_50_Click(object sender, System.EventArgs e)
		{
			panel_DocumentView.Zoom = 0.5f;
			panel_DocumentView.Invalidate();
			mainMenu_Update();
		}

		/// <summary>
		/// Menu Handler: View->Zoom->25
		/// </summary>
		private void menuItem_View_Zoom_25_Click(object sender, System.EventArgs e)
		{
			panel_DocumentView.Zoom = 0.25f;
			panel_DocumentView.Invalidate();
			mainMenu_Update();
		}

		/// <summary>
		/// Menu Handler: View->Zoom->10
		/// </summary>
		private void menuItem_View_Zoom_10_Click(object sender, System.EventArgs e)
		{
			// 0.1f must stay the same float value that the toolbar cycle and mainMenu_Update
			// compare against, or no zoom entry will show as checked.
			panel_DocumentView.Zoom = 0.1f;
			panel_DocumentView.Invalidate();
			mainMenu_Update();
		}

		/// <summary>
		/// Menu Handler: View->Designer Marks
		/// </summary>
		private void menuItem_View_DesignerMarks_Click(object sender, System.EventArgs e)
		{
			// mainMenu_Update then copies ShowMarkers to the menu check and to the toggle button.
			panel_DocumentView.ShowMarkers = ! panel_DocumentView.ShowMarkers;
			panel_DocumentView.Invalidate();
			mainMenu_Update();
		}

		/// <summary>
		/// Menu Handler: Designer->New Custom Item
		/// </summary>
		private void menuItem_Designer_NewCustomItem_Click(object sender, System.EventArgs e)
		{
			// The tree view learns of item changes only through the CustomItemIsAdded and
			// CustomItemsAreRemoved events that InitDocument subscribes it to.
			Document.ActiveDocument.AddCustomItem();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Designer->Delete Custom Item
		/// </summary>
		private void menuItem_Designer_DeleteCustomItem_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.DeleteCustomItem();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Designer->Normal Edit
		/// </summary>
		private void menuItem_Designer_NormalEdit_Click(object sender, System.EventArgs e)
		{
			// Only sets the view's Status; the menu checks follow through the StatusChanged hookup
			// in the constructor.
			panel_DocumentView.Status = Common.ViewStatusType.Normal;
		}

		/// <summary>
		/// Menu Handler: Designer->Select Area
		/// </summary>
		private void menuItem_Designer_SelectArea_Click(object sender, System.EventArgs e)
		{
			panel_DocumentView.Status = Common.ViewStatusType.AreaSelection;
		}

		/// <summary>
		/// Menu Handler: Designer->Move
		/// </summary>
		private void menuItem_Designer_Move_Click(object sender, System.EventArgs e)
		{
			// Move is the only mode that IsCommandEnabled(DesignerMove) can disable; the Enabled
			// state of the other three modes is never changed here.
			panel_DocumentView.Status = Common.ViewStatusType.Move;
		}

		/// <summary>
		/// Menu Handler: Designer->Pick Color
		/// </summary>
		private void menuItem_Designer_PickColor_Click(object sender, System.EventArgs e)
		{
			panel_DocumentView.Status = Common.ViewStatusType.PickColor;
		}

		/// <summary>
		/// Menu Handler: Select->Next Root
		/// </summary>
		private void menuItem_Select_NextRoot_Click(object sender, System.EventArgs e)
		{
			// Prev Root calls the same method with false.
			Document.ActiveDocument.RootItemSelectionMove(true);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Select->Prev Root
		/// </summary>
		private void menuItem_Select_PrevRoot_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.RootItemSelectionMove(false);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Select->Parent
		/// </summary>
		private void menuItem_Select_Parent_Click(object sender, System.EventArgs e)
		{
			SelectionManager.MoveSelectionToParent();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Select->Child
		/// </summary>
		private void menuItem_Select_Child_Click(object sender, System.EventArgs e)
		{
			// From the menu, the child is chosen relative to the mouse position, while the toolbar
			// passes a point just below its button.
			SelectionManager.MoveSelectionToChild(Cursor.Position);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Align Months as Chain
		/// </summary>
		private void menuItem_Format_AlignMonthsAsChain_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.AlignMonthsInChain();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Align Left
		/// </summary>
		private void menuItem_Format_AlignLeft_Click(object sender, System.EventArgs e)
		{
			// The four align commands share AlignItems and differ only in the side passed; each
			// menu item's Enabled state comes from its own entry in mainMenu_Update.
			Document.ActiveDocument.AlignItems(Common.SideType.Left);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Align Right
		/// </summary>
		private void menuItem_Format_AlignRight_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.AlignItems(Common.SideType.Right);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Align Top
		/// </summary>
		private void menuItem_Format_AlignTop_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.AlignItems(Common.SideType.Top);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Align Bottom
		/// </summary>
		private void menuItem_Format_AlignBottom_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.AlignItems(Common.SideType.Bottom);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Center Horizontally
		/// </summary>
		private void menuItem_Format_CenterHorz_Click(object sender, System.EventArgs e)
		{
			// Horizontal and vertical centering share CenterItems, as the spacing commands below
			// share SpaceSelectedItems.
			Document.ActiveDocument.CenterItems(Common.DirectionType.Horizontal);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Center Vertically
		/// </summary>
		private void menuItem_Format_CenterVert_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.CenterItems(Common.DirectionType.Vertical);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Horz Spacing Equal
		/// </summary>
		private void menuItem_Format_HorzSpacingEqual_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.SpaceSelectedItems(Common.DirectionType.Horizontal);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Vert Spacing Equal
		/// </summary>
		private void menuItem_Format_VertSpacingEqual_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.SpaceSelectedItems(Common.DirectionType.Vertical);
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Bring Forward
		/// </summary>
		private void menuItem_Format_BringForward_Click(object sender, System.EventArgs e)
		{
			// The four layer-order commands each call their own document method and then repaint.
			Document.ActiveDocument.BringForwardItem();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Send Backward
		/// </summary>
		private void menuItem_Format_SendBackward_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.SendBackwardItem();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Bring to Front
		/// </summary>
		private void menuItem_Format_BringToFront_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.BringToFrontItem();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Send to Back
		/// </summary>
		private void menuItem_Format_SendToBack_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.SendToBackItem();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Format->Swap Cells
		/// </summary>
		private void menuItem_Format_SwapCells_Click(object sender, System.EventArgs e)
		{
			Document.ActiveDocument.SwapCells();
			panel_DocumentView.Invalidate();
		}

		/// <summary>
		/// Menu Handler: Service->Options...
		/// </summary>
		private void menuItem_Service_Options_Click(object sender, System.EventArgs e)
		{
			// Modal with this form as owner, then disposed at once, because a form shown with
			// ShowDialog is not disposed when it closes.
			OptionsForm	optionsForm = new OptionsForm();
			optionsForm.ShowDialog(this);
			optionsForm.Dispose();
		}

		/// <summary>
		/// Menu Handler: Help->About...
		/// </summary>
		private void menuItem_Help_About_Click(object sender, System.EventArgs e)
		{
			// Shown without an owner, unlike the options dialog.
			AboutBox	about = new AboutBox();
			about.ShowDialog();
			about.Dispose();
		}

		/// <summary>
		/// Update Menu
		/// </summary>
		public void mainMenu_Update()
		{
			// View->Zoom
			menuItem_View_Zoom_100.Checked = (panel_DocumentView.Zoom == Convert.ToSingle(1));
			// Convert.ToSingle turns the double constants into the same float values the zoom
			// handlers assign, so 0.1 becomes 0.1f and the equality holds exactly. At most one of
			// the four is checked, and none is when the zoom matches no entry.
			menuItem_View_Zoom_50.Checked = (panel_DocumentView.Zoom == Convert.ToSingle(0.5));
			menuItem_View_Zoom_25.Checked = (panel_DocumentView.Zoom == Convert.ToSingle(0.25));
			menuItem_View_Zoom_10.Checked = (panel_DocumentView.Zoom == Convert.ToSingle(0.1));
			// View->Zoom holds copies of these entries, made by MergeMenu, so they take the same checks.
			for (int i = 0; i < contextMenu_Zoom.MenuItems.Count; i++)
				MenuItem_View_Zoom.MenuItems[i].Checked = contextMenu_Zoom.MenuItems[i].Checked;

			// View->DesignerMarks
			menuItem_View_DesignerMarks.Checked = panel_DocumentView.ShowMarkers;

			// Designer->New Custom Item
			menuItem_Designer_NewCustomItem.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.AddItem);
			// Each Enabled state here is requested from the active document or from
			// SelectionManager, so this method needs a non-null Document.ActiveDocument.
			menuItem_Designer_DeleteCustomItem.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.DeleteItem);
			// At most one mode is checked, because each check compares Status with a different
			// value.
			menuItem_Designer_NormalEdit.Checked = panel_DocumentView.Status == Common.ViewStatusType.Normal;
			menuItem_Designer_Move.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.DesignerMove);
			menuItem_Designer_Move.Checked = panel_DocumentView.Status == Common.ViewStatusType.Move;
			menuItem_Designer_SelectArea.Checked = panel_DocumentView.Status == Common.ViewStatusType.AreaSelection;
			menuItem_Designer_PickColor.Checked = panel_DocumentView.Status == Common.ViewStatusType.PickColor;

			// Parent and Child depend on the selection, not on the document.
			menuItem_Select_Child.Enabled = SelectionManager.IsCommandEnabled(SelectionManager.Commands.MoveSelectionToChild);
			menuItem_Select_Parent.Enabled = SelectionManager.IsCommandEnabled(SelectionManager.Commands.MoveSelectionToParent);

			menuItem_Format_AlignMonthsAsChain.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.AlignMonthsInChain);
			menuItem_Format_AlignLeft.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.AlignLeftItems);
			menuItem_Format_AlignTop.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.AlignTopItems);
			menuItem_Format_AlignRight.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.AlignRightItems);
			menuItem_Format_AlignBottom.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.AlignBottomItems);
			menuItem_Format_CenterHorz.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.CenterHorizontallyItems);
			menuItem_Format_CenterVert.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.CenterVerticallyItems);
			menuItem_Format_HorzSpacingEqual.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.HorzSpacingEqualItems);
			menuItem_Format_VertSpacingEqual.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.VertSpacingEqualItems);
			menuItem_Format_BringForward.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.BringForwardItem);
			menuItem_Format_SendBackward.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.SendBackwardItem);
			menuItem_Format_BringToFront.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.BringToFrontItem);
			menuItem_Format_SendToBack.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.SendToBackItem);
			menuItem_Format_SwapCells.Enabled = Document.ActiveDocument.IsCommandEnabled(Document.Commands.SwapCells);
			// The toolbar copies the state just worked out, so this call must stay last.
			toolBar_Main_Update();
		}

		private void CreateNewDocument()
		{
			// At startup there is no document and the close check is skipped; otherwise a false
			// result from Document.CanBeClosed keeps the current document.
			if (Document.ActiveDocument == null || Document.CanBeClosed(Document.ActiveDocument))
			{
				Document	doc = new Document();
				// true marks the document as new for InitInstance.
				InitDocument(doc, true);
			}

			return;
		}

		private void OpenDocument()
		{
			OpenDocument(null);
		}

		private void OpenDocument(string filePath)
		{
			if (Document.ActiveDocument == null || Document.CanBeClosed(Document.ActiveDocument))
			{
				// A null result leaves the current document as it is; at startup that leaves
				// ActiveDocument null, and the constructor then makes a new document.
				Document	doc = Document.OpenDocument(filePath);

				if (doc != null)
				{
					InitDocument(doc, false);
				}
			}

			return;
		}


		/*
		 * init new document and query data from it
		 */
		private void InitDocument(Document doc, bool bNew)
		{
			// Set for the whole switch, including the tree's AttachDocument, and cleared as the
			// last step.
			treeView_DocumentItems.IgnoreAfterSelect = true;

			// deselect
			SelectionManager.ClearSelection();

			// Unhooks the tree from the outgoing document before replacing it, so the old document
			// no longer calls into it; -= with a new delegate for the same target and method
			// removes the earlier subscription.
			if (Document.ActiveDocument != null)
			{
				Document.ActiveDocument.CustomItemIsAdded -= new Document.CustomItemIsAddedEventHandler(treeView_DocumentItems.OnCustomItemIsAdded);
				Document.ActiveDocument.CustomItemsAreRemoved -= new Document.CustomItemsAreRemovedEventHandler(treeView_DocumentItems.OnCustomItemsAreRemoved);
				Document.ActiveDocument.LayerPositionIsChanged -= new Document.LayerPositionIsChangedEventHandler(treeView_DocumentItems.OnLayerPositionIsChanged);
				// Removed here and added again after AttachDocument, so
				// propertyGrid_Document.SetNeedRefresh keeps a single subscription across
				// switches; on the first call there is no active document and nothing is removed.
				panel_DocumentView_SelectItemProxy.Document_Proxy.SelectItemPropertyChanged -= new SelectItem.SelectItemPropertyChangedEventHandler(propertyGrid_Document.SetNeedRefresh);
			}

			// The order matters: ActiveDocument and SelectionManager are set before the view and
			// grid attach, and the tree's handlers are subscribed before InitInstance, so events
			// raised while the document starts up reach the tree.
			Document.ActiveDocument = doc;
			SelectionManager.AttachDocument(doc);

			// The grid edits a PropObjectWrapper around the document, not the document itself.
			propertyGrid_Document.SelectedObject = new PropObjectWrapper(doc);
			panel_DocumentView.AttachDocument(doc);
			panel_DocumentView_SelectItemProxy.Document_Proxy.SelectItemPropertyChanged += new SelectItem.SelectItemPropertyChangedEventHandler(propertyGrid_Document.SetNeedRefresh);

			doc.CustomItemIsAdded += new Document.CustomItemIsAddedEventHandler(treeView_DocumentItems.OnCustomItemIsAdded);
			doc.CustomItemsAreRemoved += new Document.CustomItemsAreRemovedEventHandler(treeView_DocumentItems.OnCustomItemsAreRemoved);
			doc.LayerPositionIsChanged += new Document.LayerPositionIsChangedEventHandler(treeView_DocumentItems.OnLayerPositionIsChanged);

			// bNew is true for File->New and false for a document opened from a file.
			doc.InitInstance(bNew);


			treeView_DocumentItems.AttachDocument(doc);

			// Clears the view's changed region, then repaints the whole view for the new document.
			panel_DocumentView.ChangedRegion.Reset();
			panel_DocumentView.Invalidate();

			this.Text = "Calendar Visual Designer - " + doc.DocumentTitle;
			// Cleared after InitInstance, so changes made during setup do not count as unsaved
			// edits.
			doc.IsChanged = false;

			treeView_DocumentItems.IgnoreAfterSelect = false;
		}

		private void SaveActiveDocument(bool bNewFilePath)
		{
			// The title is refreshed from DocumentTitle afterwards, whatever the outcome of the
			// save.
			Document.SaveDocument(Document.ActiveDocument, bNewFilePath);
			this.Text = "Calendar Visual Designer - " + Document.ActiveDocument.DocumentTitle;
		}

		private void propertyGrid_Document_PropertyValueChanged(object s, PropertyValueChangedEventArgs e)
		{
			// Attached to both property grids, so an edit in either one marks the active document
			// as changed.
			Document.ActiveDocument.IsChanged = true;
		}

		/// <summary>
		/// request from closing form
		/// </summary>
		protected override void OnClosing(System.ComponentModel.CancelEventArgs e)
		{
			// Cancels the close when Document.CanBeClosed returns false for the active document.
			e.Cancel = ! Document.CanBeClosed(Document.ActiveDocument);
		}

		/// <summary>
		/// closed
		/// </summary>
		protected override void OnClosed(EventArgs e)
		{
			// Runs only once the window has really closed, so a cancelled close saves no options.
			Options.Save();
		}
	}
}
