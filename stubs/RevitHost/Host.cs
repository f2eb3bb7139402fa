// Stand-in for the Revit program: Revit does not run on this machine. It does the host's part for an
// add-in and no more: it reads the manifest, starts the applications, opens the Tg template project,
// runs the commands as a click in External Tools would, prints the document and shuts down.
namespace RevitHost
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;
    using Autodesk.Revit.ApplicationServices;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    public class Host
    {
        private readonly Application m_application = new Application();
        private readonly UIControlledApplication m_uiControlled;
        private readonly List<IExternalApplication> m_applications = new List<IExternalApplication>();
        private readonly List<Type> m_commands = new List<Type>();
        private readonly TextWriter m_output;

        /// <summary>
        /// Reads the manifest's AddIn entries, loads their assemblies and starts each Application entry.
        /// </summary>
        public Host(string manifestPath, TextWriter output)
        {
            m_output = output;
            m_uiControlled = new UIControlledApplication(new ControlledApplication(m_application));
            XmlDocument manifest = new XmlDocument();
            manifest.Load(manifestPath);
            foreach (XmlElement entry in manifest.SelectNodes("RevitAddIns/AddIn"))
            {
                string assemblyPath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(manifestPath)),
                    entry["Assembly"].InnerText.Trim());
                Type type = Assembly.LoadFrom(assemblyPath).GetType(entry["FullClassName"].InnerText.Trim(), true);
                if (entry.GetAttribute("Type") == "Command")
                {
                    m_commands.Add(type);
                    continue;
                }
                IExternalApplication application = (IExternalApplication)Activator.CreateInstance(type);
                m_applications.Add(application);
                Guard(type.FullName + ".OnStartup", () => m_output.WriteLine(type.FullName + ".OnStartup: "
                    + application.OnStartup(m_uiControlled)));
            }
        }

        /// <summary>
        /// Opens a project built from the Tg template, its level named levelName, makes it the active
        /// document unless a program opens it in the background, and raises DocumentOpened.
        /// </summary>
        public Document Open(string levelName, bool activate = true)
        {
            Document document = TgTemplate.Create(levelName);
            Guard("DocumentOpened", () => m_uiControlled.ControlledApplication.RaiseDocumentOpened(document, activate));
            return document;
        }

        public void RunCommands()
        {
            foreach (Type type in m_commands)
            {
                IExternalCommand command = (IExternalCommand)Activator.CreateInstance(type);
                string message = string.Empty;
                ExternalCommandData data = new ExternalCommandData(new UIApplication(m_application));
                Guard(type.FullName, () => m_output.WriteLine((type.FullName + ": "
                    + command.Execute(data, ref message, new ElementSet()) + " " + message).TrimEnd()));
            }
        }

        /// <summary>
        /// One line per element: id, class, name (where it has one) and its data.
        /// </summary>
        public static void Print(Document document, TextWriter output)
        {
            foreach (Element element in new FilteredElementCollector(document))
            {
                string name = string.IsNullOrEmpty(element.Name) ? string.Empty : " " + element.Name;
                output.WriteLine((element.Id + " " + element.GetType().Name + name + " " + element).TrimEnd());
            }
        }

        public void Shutdown()
        {
            foreach (IExternalApplication application in m_applications)
            {
                Guard(application.GetType().FullName + ".OnShutdown", () => m_output.WriteLine(
                    application.GetType().FullName + ".OnShutdown: " + application.OnShutdown(m_uiControlled)));
            }
        }

        private void Guard(string what, Action action)
        {
            try
            {
                action();
            }
            catch (Exception e)
            {
                m_output.WriteLine(what + " failed: " + e);
            }
        }
    }
}
