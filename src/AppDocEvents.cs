/*
 * Runs an XML import when a Revit document opens, but only if that document has a level named
 * Tg-Template. AppDocEvents keeps the ControlledApplication it was built with, and EnableEvents
 * and DisableEvents attach and detach its four document handlers. Only the opened handler does any
 * work. It reads the XML path from the registry and has Utility.LoadXml turn the file into
 * REVIT_Level floors for the active document. It then runs two transactions in turn: the first
 * creates opening types for every floor, the second draws every floor.
 */
using System;
using System.Collections.Generic;
using System.Collections;






using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;

using Autodesk.Revit.DB.Events;

using System.IO;
using Microsoft.Win32;

using File = System.IO.File;
using Path = System.IO.Path;

namespace TangentImport
{
    public class AppDocEvents
    {
        /// <summary>
        /// The application whose document events are hooked. It is set once in the constructor and
        /// used by both EnableEvents and DisableEvents.
        /// </summary>
        private Autodesk.Revit.ApplicationServices.ControlledApplication m_app;
        public AppDocEvents(Autodesk.Revit.ApplicationServices.ControlledApplication app)
        {
            m_app = app;
        }
        public void EnableEvents()
        {
            // Each call adds the handlers again, so two EnableEvents calls without a DisableEvents
            // between them make every handler run twice per event.
            m_app.DocumentClosed += new EventHandler<DocumentClosedEventArgs>(m_app_DocumentClosed);
            m_app.DocumentOpened += new EventHandler<DocumentOpenedEventArgs>(m_app_DocumentOpened);
            m_app.DocumentSaved += new EventHandler<DocumentSavedEventArgs>(m_app_DocumentSaved);
            m_app.DocumentSavedAs += new EventHandler<DocumentSavedAsEventArgs>(m_app_DocumentSavedAs);
            
        }

        public void DisableEvents()
        {
            // Removal works with fresh delegate instances because delegates bound to the same
            // target and method compare equal. Removing a handler that was never added does
            // nothing.
            m_app.DocumentClosed -= new EventHandler<DocumentClosedEventArgs>(m_app_DocumentClosed);
            m_app.DocumentOpened -= new EventHandler<DocumentOpenedEventArgs>(m_app_DocumentOpened);
            m_app.DocumentSaved -= new EventHandler<DocumentSavedEventArgs>(m_app_DocumentSaved);
            m_app.DocumentSavedAs -= new EventHandler<DocumentSavedAsEventArgs>(m_app_DocumentSavedAs);
        }

        private void m_app_DocumentSavedAs(object sender, Autodesk.Revit.DB.Events.DocumentSavedAsEventArgs e)
        {
        }

        private void m_app_DocumentSaved(object sender, Autodesk.Revit.DB.Events.DocumentSavedEventArgs e)
        {
        }

        private void m_app_DocumentOpened(object sender, Autodesk.Revit.DB.Events.DocumentOpenedEventArgs e)
        {
            // The sender is cast to Application and wrapped in a UIApplication, because LoadXml
            // and the active-document check below both need one.
            Autodesk.Revit.ApplicationServices.Application application = sender as Autodesk.Revit.ApplicationServices.Application;
            UIApplication app = new UIApplication(application);

            Autodesk.Revit.DB.Document rvtDoc = e.Document;

            FilteredElementCollector collector = new FilteredElementCollector(rvtDoc);
            collector.OfClass(typeof(Level));
            //遍历所有的Level
            bool bTemplate = false;
            // The loop stops at the first level named Tg-Template. Only that level name marks a
            // document for import, so documents without it are left untouched.
            foreach (Element e1 in collector)
            {
                Level thisLevel = e1 as Level;
                if(thisLevel.Name== "Tg-Template")
                {
                    bTemplate = true;
                    break;
                }
            }

            //判断一个Level是否为模版文件
            // The import reads and writes the active document, so it runs only when the opened
            // document is the active one.
            if(bTemplate && app.ActiveUIDocument != null && app.ActiveUIDocument.Document.Equals(rvtDoc))
            {


            // The key and its Location value must exist under HKEY_LOCAL_MACHINE. OpenSubKey
            // returns null for a missing key, and the next line would then throw.
            RegistryKey LM = Registry.LocalMachine;
            RegistryKey tarchKey = LM.OpenSubKey("SOFTWARE\\Tangent\\TArch\\9.0");
            string sFileName = tarchKey.GetValue("Location").ToString() + "\\sys\\revit.xml";
            tarchKey.Close();
            TaskDialog.Show("haha", sFileName);


     


            // LoadXml fills floors with REVIT_Level objects, one per matched floor collection,
            // paired in order with the document's levels.
            ArrayList floors = new ArrayList();
            Utility.LoadXml(app, sFileName, ref floors);

            //遍历每一个楼层
            //首先创建构件类型

            Transaction trans = new Transaction(rvtDoc, "TangentImport");
            // Every floor's CreateOpeningType runs and is committed before any floor's Draw.
            trans.Start();
            foreach (REVIT_Level floor in floors)
            {

                floor.CreateOpeningType();
                
            }
            rvtDoc.AutoJoinElements();
            rvtDoc.Regenerate();
            
            trans.Commit();
            

            //再次开启事务，创建各模型
            trans.Start();
            // The same Transaction object is started again after its first commit. Joining and
            // regeneration run once more after drawing, before the second commit.
            foreach (REVIT_Level floor in floors)
            {
                //添加各构件文件
                floor.Draw();
            }


            rvtDoc.AutoJoinElements();
            rvtDoc.Regenerate();
            trans.Commit();
  
            }
        }

        private void m_app_DocumentClosed(object sender, Autodesk.Revit.DB.Events.DocumentClosedEventArgs e)
        {
        }
    }
}
