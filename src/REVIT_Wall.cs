/*
 * Creates one wall from a wall node and keeps it in m_wall, where the level's drawing pass finds
 * it to host openings. Draw reads the baseline end points, the arc angle, the height and the left
 * and right widths. It gets a wall type for the total width, then builds either an arc wall or a
 * straight wall offset from the drawn baseline.
 */
namespace TangentImport
{
    using System;
    using System.Xml;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.Exceptions;
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using Autodesk.Revit.UI.Selection;

    class REVIT_Wall : REVIT_Entity
    {
        public REVIT_Wall(UIApplication app, Level level, XmlNode node)
            : base(app, level, node)
        {

        }

        public override TgType GetType()
        {
            return TgType.eWall;
        }

        public override void Draw()
        {
            // Start point   起点
            string val = Utility.GetValueFromXml(m_xml, "Baseline//Start_point");
            XYZ start = Utility.GetPtFromXml(val, m_doc);

            // End point     终点
            val = Utility.GetValueFromXml(m_xml, "Baseline//End_point");
            XYZ end = Utility.GetPtFromXml(val, m_doc);

            // Central_ang   角度
            val = Utility.GetValueFromXml(m_xml, "Baseline//Central_ang");
            double angle = Convert.ToDouble(val);

            // Net_height    高度
            val = Utility.GetValueFromXml(m_xml, "Height//Net_height");
            // The height goes through Unit because NewWall takes internal feet.
            double height = Unit.ConvertToAPI(Convert.ToDouble(val), m_doc);

            // Get Wall Type
            val = Utility.GetValueFromXml(m_xml, "Width//Left_width");
            double ldelta = Convert.ToDouble(val);
            val = Utility.GetValueFromXml(m_xml, "Width//Right_width");
            double rdelta = Convert.ToDouble(val);

            // Width         宽度
            // The type is asked for with the raw total width in file units.
            WallType type = Utility.NewWallType(m_app, ldelta + rdelta, 0, 0);
            if (type != null)
            {
                Wall wall;
                // Angles above 0.001 are treated as arcs; smaller ones, including zero, give a
                // straight wall.
                if (angle > 0.001)   // Arc Wall
                {
                    Arc arc = Utility.CreateArc(m_app, start, end, angle);
                    wall = m_doc.Create.NewWall(arc, type, m_level, height, 0, false, false);
                }
                else
                {
                    Line line = Line.get_Bound(start, end);
                    // The straight baseline is shifted by half the difference of the two widths: a
                    // left width of 240 and a right width of 120 give a shift of 60 display units
                    // before conversion.
                    Line baseline = Utility.GetOffsetLine(line, Unit.ConvertToAPI((ldelta - rdelta) * 0.5, m_doc));
                    wall = m_doc.Create.NewWall(baseline, type, m_level, height, 0, false, false);

                }
                // m_wall stays null when no wall type was found, so openings linked to this wall
                // are skipped later.
                m_wall = wall;
            }
        }

    }
}
