/*
 * Maps an XML element name to the entity subclass that can draw it, and hands the application,
 * level and node straight to that subclass's constructor. The name match is exact and
 * case-sensitive.
 */
namespace TangentImport
{
    using System.Xml;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Exceptions;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;

    sealed class EntityFactory
    {
        /// <summary>
        /// 创建实体
        /// </summary>
        /// <param name="classname">类型</param>
        /// <param name="node">实体节点</param>
        /// <returns>实体对象</returns>
        public static REVIT_Entity CreateEntity(
            UIApplication app, 
            string classname, 
            Level level, 
            XmlNode node)
        {
            if (classname == "TCH_WALL")     // 墙体
            {
                return new REVIT_Wall(app, level, node);
            }

            if (classname == "TCH_COLUMN")   // 柱体
            {
                return new REVIT_Column(app, level, node);
            }

            if (classname == "TCH_OPENING")   // 门窗
            {
                return new REVIT_Opening(app, level, node);
            }

            // Any other element name gives null, and the level parser then skips that node.
            return null;
        }
    }
}
