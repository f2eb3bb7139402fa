/*
 * Runs the import: it asks the user for an XML file, lets Utility parse it into storey objects,
 * then fills the active document in two transaction phases. The first phase only prepares opening
 * types, and the second creates or updates levels and draws all entities. Each phase joins
 * elements and regenerates before it commits, because the command uses manual regeneration.
 */
namespace TangentImport
{
    using System.Collections;
    using System.Resources;
    using System.Windows.Forms;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;

    /// <summary>
    /// TArch2Revit主类，Revit入口
    /// </summary>
    [Transaction(TransactionMode.Manual)] // 事务 
    [Journaling(JournalingMode.NoCommandData)] // 日志
    [Regeneration(RegenerationOption.Manual)]  // 再生
    public class TangentImportCommad : IExternalCommand
    {
        protected static ResourceManager resManager = Properties.Resources.ResourceManager;
        public Result Execute(ExternalCommandData cmdData, ref string msg, ElementSet eleSet)
        {
            UIApplication uiApp = cmdData.Application;
            Document rvtDoc = cmdData.Application.ActiveUIDocument.Document;

            // File open dialog
            Result res = Result.Succeeded;
            System.Windows.Forms.OpenFileDialog dlg = new OpenFileDialog();
            dlg.Filter = "文件（.xml）|*.xml|所有文件|*.*";

            // Process open file dialog box results
            if (dlg.ShowDialog() != DialogResult.OK)
            {
                // Cancelling the dialog returns Succeeded without touching the document.
                return res;
            }

            // 解析XML文件
            System.Collections.ArrayList levels = new System.Collections.ArrayList();
            Utility.LoadXml(uiApp, dlg.FileName, ref levels);

            // 使用天正实体创建天正实体对应所需的类型
            Transaction t = new Transaction(rvtDoc, "TangentImport");
            t.Start();

            // Each item must be a REVIT_Level, because the foreach cast throws otherwise.
            foreach (REVIT_Level rlevel in levels)
            {
                rlevel.CreateOpeningType();
            }
            rvtDoc.AutoJoinElements();
            rvtDoc.Regenerate();

            t.Commit();
            // The same Transaction object is restarted after its commit, so the types from the
            // first phase are committed before any instance is placed.
            t.Start();

            foreach (REVIT_Level rlevel in levels)
            {
                rlevel.Draw();
            }
            rvtDoc.AutoJoinElements();
            rvtDoc.Regenerate();

            t.Commit();

            // Return success
            return res;
        }
    }
}
