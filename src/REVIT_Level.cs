/*
 * Holds one storey's XML and the Revit level it maps to, and turns that storey into Revit
 * elements. The constructor sorts the storey's entity nodes into walls, openings and everything
 * else. CreateOpeningType can then prepare opening types ahead of time, and Draw first creates or
 * updates the level, then draws walls, openings and other entities in that order. Openings depend
 * on the walls drawn in the same call, because each opening finds its host by looking up the wall
 * created for its linked Object_ID.
 */
namespace TangentImport
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Xml;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Exceptions;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;

    /// <summary>
    /// 楼层实体信息
    /// </summary>
    class REVIT_Level
    {
        /// <summary>
        /// 程序句柄
        /// </summary>
        public UIApplication m_app { get; set; }
        /// <summary>
        /// 文档句柄
        /// </summary>
        public Document m_doc { get; set; }
        /// <summary>
        /// Node whose children include Content elements holding the entity nodes; only the
        /// constructor reads it.
        /// </summary>
        private XmlNode m_xmlEntitys { get; set; }
        /// <summary>
        /// Storey node carrying Floor_Num and Floor_Elevation; when it is null, DrawLevel leaves
        /// the level untouched.
        /// </summary>
        private XmlNode m_xmlLevel { get; set; }
        /// <summary>
        /// 天正实体所在的楼层
        /// </summary>
        public Level m_level { get; set; }
        /// <summary>
        /// 标高
        /// </summary>
        public double m_dElevation { get; set; }
        /// <summary>
        /// 实体集合
        /// </summary>
        public ArrayList m_entitys { get; set; }
        /// <summary>
        /// 墙体集合
        /// </summary>
        public ArrayList m_entWalls { get; set; }
        /// <summary>
        /// 门窗集合
        /// </summary>
        public ArrayList m_entOpenings { get; set; }

        /// <summary>
        /// DrawLevel must run first, because it may create m_level, and DrawEntitys then hands that
        /// level to entities that were built with a null level.
        /// </summary>
        public void Draw()
        {
            // 绘制楼层
            DrawLevel();
            // 绘制楼层实体集合信息
            DrawEntitys();
        }

        /// <summary>
        /// Only opening entities get a type here, and the result of CreateType is not kept, so this
        /// call only makes sure the types exist before drawing.
        /// </summary>
        public void CreateOpeningType()
        {
            REVIT_Opening ent = null;
            foreach (REVIT_Entity e in m_entOpenings)
            {
                ent = e as REVIT_Opening;
                if (ent != null)
                {
                    ent.CreateType();
                }
            }
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        public REVIT_Level(UIApplication app, XmlNode xmllevel, XmlNode entitys,
            Level level)
        {
            m_app = app;
            m_doc = app.ActiveUIDocument.Document;
            m_xmlEntitys = entitys;
            m_xmlLevel = xmllevel;
            m_level = level;
            m_entitys = new ArrayList();
            m_entWalls = new ArrayList();
            m_entOpenings = new ArrayList();
            // 分析本楼层集合实体
            analyEntityCollection();
        }
        /// <summary>
        /// 分析实体集合
        /// </summary>
        private void analyEntityCollection()
        {
            // Get Entities collection
            XmlNodeList entitys = m_xmlEntitys.ChildNodes;
            // Only children named Content are read; their own children are the entity nodes, and
            // each element name chooses the entity class.
            foreach (XmlNode entity in entitys)
            {
                // Parse Collection's Nodes<TCH_ENTITY>
                if (entity.Name == "Content")
                {
                    // Get Content Nodes
                    XmlNodeList nodes = entity.ChildNodes;
                    foreach (XmlNode node in nodes)
                    {
                        // Create Entity
                        REVIT_Entity ent = EntityFactory.CreateEntity(m_app, node.Name, m_level, node);
                        // Null means the factory does not know the element name, and the node is
                        // dropped. Columns and any other kinds that are neither walls nor openings
                        // go to m_entitys.
                        if (ent != null)
                        {
                            if (ent.GetType() == TgType.eWall)
                            {
                                m_entWalls.Add(ent);
                            }
                            else if (ent.GetType() == TgType.eOpening)
                            {
                                m_entOpenings.Add(ent);
                            }
                            else
                            {
                                m_entitys.Add(ent);
                            }
                        }
                    }
                }
            }
        }
        public void DrawLevel()
        {
            if (m_xmlLevel == null)
            {
                return;
            }
            XmlNodeList nodes = m_xmlLevel.ChildNodes;
            // Values found by path are only defaults; the loop below replaces them with direct
            // children of the same names and trims the floor name.
            string name = Utility.GetValueFromXml(m_xmlLevel, "Floor_Num");
            double elevation = Convert.ToDouble(Utility.GetValueFromXml(m_xmlLevel, "Floor_Elevation"));

            foreach (XmlNode node in nodes)
            {
                // Parse Collection's Nodes<TCH_ENTITY>
                if (node.Name == "Floor_Num")
                {
                    name = node.InnerText;
                    name = name.Trim();
                }
                if (node.Name == "Floor_Elevation")
                {
                    elevation = Convert.ToDouble(node.InnerText);
                }
            }
            if (m_level != null)
            {
                // An existing level is renamed only when its name differs, and its elevation is
                // always reset from the file after conversion from display units to internal feet.
                if (m_level.Name != name)
                {
                    m_level.Name = name;
                }
                m_level.Elevation = Unit.ConvertToAPI(elevation, m_doc);
            }
            else
            {
                // When no level was given, a new level is created, along with a floor plan view of
                // the same name.
                m_level = m_doc.Create.NewLevel(Unit.ConvertToAPI(elevation, m_doc));
                m_level.Name = name;
                m_doc.Create.NewViewPlan(name, m_level, ViewPlanType.FloorPlan);
            }
        }
        /// <summary>
        /// 绘制实体集合信息
        /// </summary>
        public void DrawEntitys()
        {
            // Draw entities
            IDictionary<string, Wall> obj_wall = new Dictionary<string, Wall>();
            // obj_wall maps each wall's Object_ID to the wall just created, so that each opening
            // can find its host by Link_ID.
            string key;

            foreach (REVIT_Entity entity in m_entWalls)
            {
                // Entities built before DrawLevel ran may hold a null level, so they take the
                // storey's level here.
                if (entity.m_level == null)
                {
                    entity.m_level = m_level;
                }
                entity.Draw();
                if (entity.m_wall != null)
                {
                    key = Utility.GetValueFromXml(entity.m_xml, "Object_ID");
                    // Dictionary.Add throws if two walls share an Object_ID, which ends the
                    // drawing pass.
                    obj_wall.Add(key, entity.m_wall);
                }
            }

            Wall host = null;
            // 绘制门窗
            foreach (REVIT_Entity entity in m_entOpenings)
            {
                if (entity.m_level == null)
                {
                    entity.m_level = m_level;
                }
                if (entity.GetType() == TgType.eOpening)
                {
                    key = Utility.GetValueFromXml(entity.m_xml, "Link_WALL/Link_ID");
                    host = null;
                    // On a miss, TryGetValue leaves host null, and that opening is not drawn at
                    // all.
                    obj_wall.TryGetValue(key, out host);
                    if (host != null)
                    {
                        entity.m_host = host;
                        entity.Draw();
                    }
                }
            }

            // 绘制其他
            foreach (REVIT_Entity entity in m_entitys)
            {
                if (entity.m_level == null)
                {
                    entity.m_level = m_level;
                }
                // Other entities, such as columns, are drawn last and need no host.
                entity.Draw();
            }
        }

    }
}
