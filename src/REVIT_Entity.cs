namespace TangentImport
{
    using System.Xml;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Exceptions;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;

    /// <summary>
    /// Base for one parsed element: it holds the XML node and the level, and after drawing, the
    /// created wall (m_wall) or the host wall (m_host).
    /// </summary>
    abstract class REVIT_Entity
    {
        /// <summary>
        /// 程序句柄
        /// </summary>
        public UIApplication m_app { get; set; }
        /// <summary>
        /// 文档句柄
        /// </summary>
        public Document m_doc { get; set; }

        public REVIT_Entity(UIApplication app, Level level, XmlNode node)
        {
            m_app = app;
            m_doc = app.ActiveUIDocument.Document;
            m_level = level;
            m_xml = node;
            m_wall = null;
            m_host = null;
        }
        public System.Xml.XmlNode m_xml { get; set; }
        public Level m_level { get; set; }
        /// <summary>
        /// This is set only for openings, just before they are drawn.
        /// </summary>
        public Wall m_host { get; set; }
        public Wall m_wall { get; set; }
        /// <summary>
        /// Hides object.GetType; callers compare the result with TgType values to sort entities.
        /// </summary>
        public virtual TgType GetType()
        {
            return TgType.eUname;
        }

        public virtual void Draw()
        {
        }
    }
}
