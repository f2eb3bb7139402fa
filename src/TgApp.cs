/*
 * Application entry point that hooks document events for the add-in's lifetime. OnStartup creates
 * an AppDocEvents for the controlled application and enables it, and OnShutdown disables the same
 * object. AddMenu builds a ribbon tab, panels and a pull-down whose button runs the import
 * command.
 */
namespace TangentImport
{
    using System;
    using System.IO;
    using System.Windows.Media.Imaging;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using Autodesk.Revit;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.Exceptions;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.ApplicationServices;

    [Autodesk.Revit.Attributes.Transaction(Autodesk.Revit.Attributes.TransactionMode.Manual)]
    [Autodesk.Revit.Attributes.Regeneration(Autodesk.Revit.Attributes.RegenerationOption.Manual)]
    public class TgApp : IExternalApplication
    {
        private static AddInId m_appId = new AddInId(new Guid("ABE2FD53-996E-4263-BCA3-3EA1F58DFA21"));
        private static string ExecutingAssemblyPath = Assembly.GetExecutingAssembly().Location;
        private const string thisAddinFileName = "TangentImport.addin";
        private static string sfullname = Assembly.GetExecutingAssembly().GetName().Name;

        private AppDocEvents m_appDocEvents = null;

        public Result OnStartup(UIControlledApplication application)
        {
            AddAppDocEvents(application.ControlledApplication);
            return Result.Succeeded;
        }
        public Result OnShutdown(UIControlledApplication application)
        {
            // This relies on OnStartup having set m_appDocEvents first.
            RemoveAppDocEvents();
            return Result.Succeeded;
        }

        private void AddMenu(UIControlledApplication app)
        {
            // Tab
            app.CreateRibbonTab("ProductName");

            // Create a new ribbon panel.
            app.CreateRibbonPanel("ProductName", "A");

            // Create a new ribbon panel.
            app.CreateRibbonPanel("ProductName", "B");

            // Create Fundation Panels
            RibbonPanel panel = app.CreateRibbonPanel("天正实体");
            // The panel is created without a tab name, so Revit places it on its Add-Ins tab
            // rather than on the tab made above.
            PulldownButtonData pbds = new PulldownButtonData("Options", "天正导入");
            RibbonItem ribitem = panel.AddItem(pbds);
            PulldownButton pd1 = ribitem as PulldownButton;

            // The image folder is taken as the assembly location with its last 17 characters
            // removed.
            int folderLength = ExecutingAssemblyPath.Length - 17;
            string path = ExecutingAssemblyPath.Substring(0, folderLength);
            // The class name string must match the command's namespace and class exactly, or Revit
            // cannot start the command from this button.
            pd1.AddPushButton(new PushButtonData("指定导入", "选择Xml文件导入天正实体",
                ExecutingAssemblyPath, "TangentImport.TangentImportCommad"));
            // The pull-down's large image is loaded by absolute URI from tangent.png in that
            // folder.
            pd1.LargeImage = new BitmapImage(new Uri(Path.Combine(path, "tangent.png"), UriKind.Absolute));
        }

        private void AddAppDocEvents(Autodesk.Revit.ApplicationServices.ControlledApplication app)
        {
            m_appDocEvents = new AppDocEvents(app);
            m_appDocEvents.EnableEvents();
        }
        private void RemoveAppDocEvents()
        {
            m_appDocEvents.DisableEvents();
        }

    }
}
