/*
 * Declares the contracts the designer's items share: parent and child links, per-side property
 * propagation, view state such as zoom and markers, custom property lists, and binding an item to
 * a document.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace CalendarVisualDesigner
{
    #region Interfaces

    public interface IChild
    {
        IParent Parent { get; }
    }
    public interface IInteriorAlignmentKeeper
    {
        bool AlienAlignChangingIsProcessed { get; set; }
    }
    public interface IParent
    {
        /// <summary>
        /// Lets a parent report the rectangle it assigns to one of its children.
        /// </summary>
        Rectangle GetChildItemRect(object childItem);
        IChild[] Children {get;}
    }
    public interface ISidePropertiesKeeper : IParent
    {
        /// <summary>
        /// Takes the changed side, the parameter kind, the new value and the cell the change came
        /// from, and returns an object.
        /// </summary>
        object OnSideParamChanged(Common.SideType side, Common.SideParamTypes sideParam, object value, Cell cellSource);
    }

    public delegate void ResetMeasuresEventHandler();
    public interface IView
    {
        float Zoom { get; set; }

        ChangedRegionStorage ChangedRegion { get; }

        bool ShowMarkers { get; set; }
        System.Windows.Forms.Cursor StatusCursor { get; }
        System.Windows.Forms.Cursor Cursor { get; set; }

        Point PointToClient(Point p);
        Rectangle RectangleToClient(Rectangle r);

        Common.ViewStatusType Status { set; get; }

    }

    public interface ICutomProperties
    {
        PropertyDescriptorCollection GetProperties();
    }
    public interface IDocumentDependedItem
    {
        /// <summary>
        /// Attaches an implementing item to the given Document.
        /// </summary>
        void InitInstance(Document doc);
    }
    #endregion Interfaces
}
