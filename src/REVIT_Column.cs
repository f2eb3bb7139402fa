/*
 * Builds one structural column from a column node. Draw reads the outline shape from the Property
 * value and takes the size and placement point from the corner points or circle under it. It then
 * asks Utility for a matching column type and places a family instance on the entity's level. If
 * the shape is neither of the two handled values, no type is found and nothing is created.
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
    using Autodesk.Revit.DB.Structure;

    class REVIT_Column : REVIT_Entity
    {
        public REVIT_Column(UIApplication app, Level level, XmlNode node)
            : base(app, level, node)
        {

        }

        public override TgType GetType()
        {
            return TgType.eColumn;
        }

        public override void Draw()
        {
            // Site Point    坐标
            string val = Utility.GetValueFromXml(m_xml, "Property");

            XYZ site = null;
            FamilySymbol type = null;
            if (val == "矩形")
            {
                val = Utility.GetValueFromXml(m_xml, "Property//Baseline//Point_1");
                XYZ pt0 = Utility.GetPtFromXml(val, m_doc);

                val = Utility.GetValueFromXml(m_xml, "Property//Baseline//Point_2");
                XYZ pt1 = Utility.GetPtFromXml(val, m_doc);

                val = Utility.GetValueFromXml(m_xml, "Property//Baseline//Point_3");
                XYZ pt2 = Utility.GetPtFromXml(val, m_doc);

                val = Utility.GetValueFromXml(m_xml, "Property//Baseline//Point_4");
                XYZ pt3 = Utility.GetPtFromXml(val, m_doc);

                // Side lengths come from consecutive corners: for corners (0,0), (2,0), (2,1) and
                // (0,1), width is 2 and depth is 1.
                double width = pt0.DistanceTo(pt1);
                double depth = pt1.DistanceTo(pt2);

                type = Utility.NewColumnType(m_app, depth, width, false);
                // The placement point is the midpoint of the diagonal from the first corner to the
                // third, here (1, 0.5, 0), with Z left at zero.
                site = new XYZ((pt0.X + pt2.X) * 0.5, (pt0.Y + pt2.Y) * 0.5, 0);
            }
            if (val == "圆形")
            {
                val = Utility.GetValueFromXml(m_xml, "Property//Circle//Center_point");
                XYZ pt0 = Utility.GetPtFromXml(val, m_doc);
                site = pt0;

                val = Utility.GetValueFromXml(m_xml, "Property//Circle//Diameter");
                double diameter = Convert.ToDouble(val);

                // A circle uses its diameter for both sizes; the last argument is true here and
                // false for the rectangle, which lets the type builder tell the two shapes apart.
                type = Utility.NewColumnType(m_app, diameter, diameter, true);
            }
            if (type != null)
            {
                m_doc.Create.NewFamilyInstance(
                          site,
                          type,
                          m_level,
                          StructuralType.Column);
            }
        }
    }
}
