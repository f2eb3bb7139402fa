/*
 * Turns one door, window or wall-hole node into Revit geometry on a host wall. CreateType reads
 * the size and kind from the node and asks Utility for a matching opening type. Draw places an
 * instance of that type on m_host, or cuts a rectangular opening instead when the node is a wall
 * hole. Draw needs m_host and m_level to be set beforehand, which the level's drawing pass does.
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

    class REVIT_Opening : REVIT_Entity
    {
        public REVIT_Opening(UIApplication app, Level level, XmlNode node)
            : base(app, level, node)
        {

        }

        public override TgType GetType()
        {
            return TgType.eOpening;
        }
        public FamilySymbol CreateType()
        {
            // Net_height    高度
            string val = Utility.GetValueFromXml(m_xml, "Height");
            double height = Convert.ToDouble(val);

            // Length        宽
            val = Utility.GetValueFromXml(m_xml, "Length");
            double width = Convert.ToDouble(val);

            // 类型
            val = Utility.GetValueFromXml(m_xml, "Property");
            // The kind stays eUname when Property matches none of the handled values.
            TgOpenType otype = TgOpenType.eUname;

            if (val == "窗")
            {
                otype = TgOpenType.eWindow;
            }

            if (val == "门")
            {
                val = Utility.GetValueFromXml(m_xml, "Lib_Block//Lib_2D");
                // Whether a door is single or double is decided from its Lib_2D block value, not
                // from Property.
                if (Utility.IsDoubleDoor(val))
                {
                    otype = TgOpenType.eDoorDouble;
                }
                else
                {
                    otype = TgOpenType.eDoor;
                }
            }
            if (val == "凸窗")          //  凸窗
            {
                otype = TgOpenType.eOutWindow;
            }

            if (val == "门连窗")
            {
                otype = TgOpenType.eWindoor;
            }
            return Utility.NewOpeningType(m_app, width, height, otype);
        }
        public override void Draw()
        {
            // Center point   中心点
            string val = Utility.GetValueFromXml(m_xml, "Center_point");
            XYZ pt0 = Utility.GetPtFromXml(val, m_doc);
            // The node's point is raised by the level's elevation, which is already in internal
            // feet.
            XYZ center = new XYZ(pt0.X, pt0.Y, pt0.Z + m_level.Elevation);

            // Net_height    高度
            val = Utility.GetValueFromXml(m_xml, "Height");
            double height = Convert.ToDouble(val);

            // Length        宽
            val = Utility.GetValueFromXml(m_xml, "Length");
            double width = Convert.ToDouble(val);

            // 厚度
            val = Utility.GetValueFromXml(m_xml, "Thickness");
            Convert.ToDouble(val);

            bool flip = true;
            val = Utility.GetValueFromXml(m_xml, "Open_ang");
            // An Open_ang of 0 keeps the default facing; any other whole number flips the
            // instance, and text that is not a whole number throws.
            if (Convert.ToInt16(val) == 0)
            {
                flip = false;
            }

            // Get Obj Type
            val = Utility.GetValueFromXml(m_xml, "Property");
            if (val == "墙洞")    // 墙洞
            {
                // 设置洞口
                Wall host = m_host;
                XYZ startpt = Utility.GetWallStart(host);
                XYZ endpt = Utility.GetWallEnd(host);
                // dir runs along the wall from its end toward its start, so spt and ept sit half
                // the width to either side of the centre.
                XYZ dir = (startpt - endpt).Normalize();
                double halfWidth = Unit.ConvertToAPI(width * 0.5, m_doc);
                XYZ spt = center + dir * halfWidth;
                XYZ ept = center - dir * halfWidth;
                // tpt lifts ept by the height, so spt and tpt are opposite corners of the cut. For
                // example, in a millimetre project a width of 900 gives a half width of 450 /
                // 304.8, about 1.48 ft.
                XYZ tpt = new XYZ(ept.X, ept.Y, ept.Z + Unit.ConvertToAPI(height, m_doc));
                try
                {
                    // Failures while cutting are swallowed, so one bad hole does not stop the rest
                    // of the storey from drawing.
                    m_doc.Create.NewOpening(host, spt, tpt);
                }
                catch
                {
                }

                return;
            }

            // 门窗
            FamilySymbol type = CreateType();
            // Doors and windows call CreateType again, asking for the same width, height and kind
            // that were prepared before drawing; a null type places nothing.
            if (type != null)
            {
                // Create Instance
                FamilyInstance inst = m_doc.Create.NewFamilyInstance(
                      center, type, m_host, m_level, StructuralType.NonStructural);
                if (flip)
                {
                    inst.flipFacing();
                }
            }
        }
    }
}
