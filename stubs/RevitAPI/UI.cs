// Stand-in for Revit's API (Autodesk.Revit.UI and Autodesk.Revit.Attributes): Revit does not run on this
// machine. The host stand-in builds these around the document it opened; the ribbon and the selection
// only exist so that the add-in compiles, and do the plain thing.
namespace Autodesk.Revit.UI
{
    using System;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI.Selection;

    /// <summary>
    /// Only Succeeded; Revit's Result also has Cancelled and Failed.
    /// </summary>
    public enum Result
    {
        Succeeded,
    }

    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);
        Result OnShutdown(UIControlledApplication application);
    }

    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            Application = application;
        }

        public UIApplication Application { get; private set; }
    }

    public class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application)
        {
            Application = application;
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; private set; }

        public UIDocument ActiveUIDocument
        {
            get { return Application.ActiveDocument == null ? null : new UIDocument(Application.ActiveDocument); }
        }
    }

    public class UIDocument
    {
        internal UIDocument(Document document)
        {
            Document = document;
            Selection = new Selection.Selection();
        }

        public Document Document { get; private set; }
        public Selection.Selection Selection { get; private set; }
    }

    public static class TaskDialog
    {
        /// <summary>
        /// Writes a line to the console instead of showing Revit's modal dialog.
        /// </summary>
        public static void Show(string title, string mainInstruction)
        {
            Console.WriteLine("TaskDialog " + title + ": " + mainInstruction);
        }
    }

    public class UIControlledApplication
    {
        public UIControlledApplication(Autodesk.Revit.ApplicationServices.ControlledApplication application)
        {
            ControlledApplication = application;
        }

        public Autodesk.Revit.ApplicationServices.ControlledApplication ControlledApplication { get; private set; }

        /// <summary>
        /// Does nothing, where Revit adds the tab and refuses a name already in use.
        /// </summary>
        public void CreateRibbonTab(string tabName)
        {
        }

        /// <summary>
        /// Returns a new panel that belongs to no tab; Revit adds it to the named tab.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            return new RibbonPanel();
        }

        public RibbonPanel CreateRibbonPanel(string panelName)
        {
            return new RibbonPanel();
        }
    }

    public class RibbonPanel
    {
        internal RibbonPanel()
        {
        }

        /// <summary>
        /// Returns a fresh item that keeps nothing of itemData beyond its kind.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            return itemData is PulldownButtonData ? new PulldownButton() : new RibbonItem();
        }
    }

    public abstract class RibbonItemData
    {
        internal RibbonItemData(string name, string text)
        {
        }
    }

    public class PulldownButtonData : RibbonItemData
    {
        public PulldownButtonData(string name, string text)
            : base(name, text)
        {
        }
    }

    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
            : base(name, text)
        {
        }
    }

    public class RibbonItem
    {
        internal RibbonItem()
        {
        }
    }

    public class PushButton : RibbonItem
    {
    }

    public class PulldownButton : RibbonItem
    {
        public System.Windows.Media.ImageSource LargeImage { get; set; }

        public PushButton AddPushButton(PushButtonData buttonData)
        {
            return new PushButton();
        }
    }
}

namespace Autodesk.Revit.UI.Selection
{
    using Autodesk.Revit.DB;

    /// <summary>
    /// Nothing can be picked without Revit's screen: PickOne picks nothing and the set stays empty.
    /// </summary>
    public class Selection
    {
        internal Selection()
        {
            Elements = new ElementSet();
        }

        public string StatusbarTip { get; set; }
        public ElementSet Elements { get; private set; }

        public bool PickOne()
        {
            return false;
        }
    }
}

namespace Autodesk.Revit.Attributes
{
    using System;

    public enum TransactionMode
    {
        Manual,
    }

    public enum RegenerationOption
    {
        Manual,
    }

    public enum JournalingMode
    {
        NoCommandData,
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode)
        {
        }
    }
}
