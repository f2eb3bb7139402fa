/*
 * Static helpers for the import. They read the XML into REVIT_Level floors, find or duplicate
 * wall, column and opening types by name, set parameters by name or by built-in id, and build
 * points, lines, arcs, profiles and sketch planes. The type helpers look up an existing type by
 * its exact name. If there is none, they duplicate a named template type and resize it, and they
 * return null when the template is missing too. Most helpers work on
 * app.ActiveUIDocument.Document, and those that create or change elements need an open
 * transaction.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Linq;
using System.Xml;
using System.Diagnostics;

using Autodesk.Revit;
using Autodesk.Revit.DB;
using Autodesk.Revit.DB.Architecture;
using Autodesk.Revit.DB.Structure;
using Autodesk.Revit.Exceptions;
using Autodesk.Revit.UI;

using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.UI.Selection;    //现在又用到这个命名空间了。应该是RVT6的遗留问题

using File = System.IO.File;
using Path = System.IO.Path;


using Element = Autodesk.Revit.DB.Element;

namespace TangentImport
{
    internal static class Utility
    {
        //读取XML文件
        public static void LoadXml(UIApplication app, string sXmlFile, ref ArrayList floors)
        {
            // XmlDocument.Load throws if the file is missing or is not well-formed XML, and
            // nothing is added to floors in that case.
            XmlDocument tXmlDoc = new XmlDocument();
            tXmlDoc.Load(sXmlFile);
            Document doc = app.ActiveUIDocument.Document;

            //查找文档中present level(用于绘制墙体的楼层标高)
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Level));
            //遍历所有的Level
            List<Level> levels = new List<Level>();
            // Levels are kept in collector order. Each matched floor below takes the first
            // remaining level and removes it.
            foreach (Element e in collector)
            {
                Level thisLevel = e as Level;
                levels.Add(thisLevel);
            }

            XmlNode root = tXmlDoc.DocumentElement;
            {
                // The // axis matches these elements at any depth, so how they are nested under
                // other elements does not matter.
                XmlNodeList collectionNodes = root.SelectNodes("//Tangent_obj_data//Entity_Collection");
                XmlNodeList indexNodes = root.SelectNodes("//Tangent_obj_data//Floor_Table//Floor//Entities_Index");

                // With no floor index, the whole root becomes one floor on the first level, with a
                // null floor node. If the document has no levels, nothing is added.
                if (indexNodes.Count < 1)
                {
                    if(levels.Count>0)
                    {
                        floors.Add(new REVIT_Level(app, null, root, levels[0]));
                    }
                }
                else
                {
                    foreach (XmlNode indexNode in indexNodes)
                    {
                        // The index text must be an integer, or Convert.ToInt32 throws, even
                        // though the matching below compares trimmed strings.
                        int iFindValue = Convert.ToInt32(indexNode.InnerText);
                        foreach (XmlNode item in collectionNodes)
                        {
                            // Every collection whose trimmed Collection_Index equals the index
                            // text becomes a floor, so duplicate indices give several floors. For
                            // example, two indices that each match one collection, with three
                            // levels in the document, give floors on levels[0] and levels[1], and
                            // the third level stays unused.
                            if (GetValueFromXml(item, "Collection_Index").Trim() == indexNode.InnerText.Trim())
                            {
                                if (levels.Count > 0)
                                {
                                    floors.Add(new REVIT_Level(app, indexNode.ParentNode, item, levels[0]));
                                    levels.RemoveAt(0);
                                }
                                else
                                {
                                    // Once the document's levels are used up, each further floor
                                    // gets a null level.
                                    floors.Add(new REVIT_Level(app, indexNode.ParentNode, item, null));
                                }
                                   
                            }
                        }
                    }
                }
 
            }

        }

        public static void Test(UIApplication revit)
        {
            // Builds two walls from the origin on the first level and hosts a window on each. Like
            // every element creation here, it needs an open transaction.
            Document doc = revit.ActiveUIDocument.Document;

            FilteredElementCollector collector = new FilteredElementCollector(doc);
            collector.OfClass(typeof(Level));
           

            //遍历所有的Level
            Level mLevel = null;
            foreach (Element e in collector)
            {
                mLevel = e as Level;
                break;
            }



            //创建墙体
            WallType wallType = GetWallType(revit,"TgWall-200mm");
            // The coordinates are in API units. The walls run from the origin to (200,0,0) and to
            // (200,20,0), each 10 high with no offset.
            XYZ ptBL = new XYZ(0, 0, 0);
            XYZ ptBR = new XYZ(200, 0, 0);
            XYZ ptTL = new XYZ(200, 20, 0);
            // ptC = (100,0,0) and ptM = (100,10,0) are the midpoints of the two wall lines, where
            // the windows are placed.
            XYZ ptC = MidPt(ptBL, ptBR);
            XYZ ptM = MidPt(ptBL, ptTL);
            Line wlLine = Line.CreateBound(ptBL, ptBR);
            Wall wall1 = doc.Create.NewWall(wlLine, wallType, mLevel, 10, 0, false, false);
            wlLine = Line.CreateBound(ptBL, ptTL);
            Wall wall2 = doc.Create.NewWall(wlLine, wallType, mLevel, 10, 0, false, false);

             //创建开启
            FamilySymbol sym = FindFamilySymbol(revit,"TgWin-1500x1800mm");
            // Without the window type, the walls are still created but no windows are placed.
            if (null != sym)
            {
                doc.Create.NewFamilyInstance(ptC, sym, wall1, mLevel, StructuralType.NonStructural);
                doc.Create.NewFamilyInstance(ptM, sym, wall2, mLevel, StructuralType.NonStructural);

            }
        }

        public static Element SelectElement(UIApplication app)
        {
            Selection selection = app.ActiveUIDocument.Selection;
            selection.StatusbarTip = "Please select an element";
            // After the pick, the first element in the selection is returned, or null if the
            // selection is empty.
            selection.PickOne();

            Element ret = null;
            foreach (Element element in selection.Elements)
            {
                ret = element;
                break;
            }

            return ret;

        }

        public static Wall SelectWall(UIApplication app)
        {
            Selection selection = app.ActiveUIDocument.Selection;
            selection.StatusbarTip = "Please select an wall";
            selection.PickOne();

            Element ret = null;
            // Returns the first Wall in the selection. Other element kinds are skipped, and null
            // comes back if none of them is a wall.
            foreach (Element element in selection.Elements)
            {
                if(element is Wall)
                {
                    ret = element;
                    break;
                }
                
            }

            return ret as Wall;
        }

        public static XYZ GetWallStart(Wall wall)
        {
            // A wall whose location is not a curve gets the default XYZ, which is the origin.
            // Otherwise the result is end point 0 of the location curve.
            XYZ ret = new XYZ();
            Location location = wall.Location;
            LocationCurve lc = location as LocationCurve;
            if(null!=lc)
            {
                ret = lc.Curve.get_EndPoint(0);
            }

            return ret;
        }


        public static XYZ GetWallEnd(Wall wall)
        {
            // Works like GetWallStart but returns end point 1. A wall without a location curve
            // also gives the origin.
            XYZ ret = new XYZ();
            Location location = wall.Location;
            LocationCurve lc = location as LocationCurve;
            if (null != lc)
            {
                ret = lc.Curve.get_EndPoint(1);
            }

            return ret;
        }

        public static WallType NewWallType(UIApplication app,double dWidth,double dLInsut=0, double dRInsut=0)
        {

            // The name uses dWidth's default ToString, so 240 gives TgWall-240mm and 240.5 gives
            // TgWall-240.5mm. An existing type with that name is returned unchanged.
            string sTypeName = "TgWall-" + dWidth.ToString() + "mm";
            WallType wallType = GetWallType(app,sTypeName);
            if(null == wallType)
            {
                // A new width is made by duplicating TgWall-200mm and setting only its first core
                // layer to dWidth converted by Unit.ConvertToAPI. Other layers keep the template's
                // widths, and null is returned if the template is missing.
                WallType TgWalltemplate= GetWallType(app, "TgWall-200mm");
                if(null != TgWalltemplate)
                {
                    wallType = TgWalltemplate.Duplicate(sTypeName) as WallType;

                    CompoundStructure c= wallType.GetCompoundStructure();
                    int iFirstCoreLayerIndex= c.GetFirstCoreLayerIndex();
                    c.SetLayerWidth(iFirstCoreLayerIndex, Unit.ConvertToAPI(dWidth,app.ActiveUIDocument.Document));
                    wallType.SetCompoundStructure(c);

                }
            }
            return wallType;

        }

        //新的柱类型
        public static FamilySymbol NewColumnType(UIApplication app, double dD, double dW,bool bIsCir)
        {
            // For rectangular columns, dD and dW are converted with Unit.ConvertFromAPI only to
            // build the name, rounded to whole numbers. For example, values converting to 400 and
            // 600 give TgCol-400x600mm.
            string sD = string.Format("{0:f0}",Unit.ConvertFromAPI(app.ActiveUIDocument.Document, dD));
            string sW = string.Format("{0:f0}",Unit.ConvertFromAPI(app.ActiveUIDocument.Document, dW));

            string sTypeName = "TgCol-" + sD + "x" + sW + "mm";
            string sCol = "TgCol-500x500mm";
            if(bIsCir)
            {
                sD = string.Format("{0:f0}",dD);
                sTypeName = "TgCol-" + sD + "mm 直径";
                sCol = "TgCol-610mm 直径";
            }

            // An existing type with that name is returned as it is, without checking its
            // parameters.
            FamilySymbol familySymbol= FindFamilySymbol(app, sTypeName);
            if (null == familySymbol)
            {
                FamilySymbol Template = FindFamilySymbol(app, sCol);
                if (null != Template)
                {
                    familySymbol = Template.Duplicate(sTypeName) as FamilySymbol;
                    if(bIsCir)
                    {
                        SetPara(familySymbol,"直径",Unit.ConvertToAPI(dD, app.ActiveUIDocument.Document));
                    }
                    else
                    {
                        // Depth and width are set with dD and dW as passed. SetPara returns false
                        // without any notice if the template has no parameter of that name or the
                        // parameter is read-only.
                        SetPara(familySymbol, "深度", dD);
                        SetPara(familySymbol, "宽度", dW);
                    }
                }
            }
            return familySymbol;
        }

        //判断对面是向着墙外的
        public static int GetOpeningWay(Wall wall)
        {
            // Returns 1 when the wall's start-to-end direction turns more than a right angle away
            // from +X, and 0 otherwise. The angle runs from the direction to BasisX around -Z, in
            // [0, 2π). A wall from (0,0) to (-5,3) gives about 149°, so 1; one from (0,0) to (5,3)
            // gives about 31°, so 0. A wall running exactly along ±Y gives 90° or 270°, so 0.
            XYZ start= GetWallStart(wall);
            XYZ end = GetWallEnd(wall);
            XYZ side = end - start;
            double angle = side.AngleOnPlaneTo(XYZ.BasisX, XYZ.BasisZ.Negate());

            // 逆时针旋转
            int way= 0;
            if (angle > Math.PI * 0.5 && angle < Math.PI * 1.5)
                way = 1;
            return way;
        }

        /// <summary>
        /// 门的宽度高度  按尺寸 生成 大类型
        /// </summary>
        public static FamilySymbol NewOpeningType(UIApplication app, double dL, double dH, TgOpenType eOpenType)
        {
            //更改Duplicate类型时的类型名字
            string sTypeTemplete = null;
            // Sizes are rounded to whole numbers for the name. For example, dL 900.4 and dH 2100
            // with eDoor give TgDoor-900x2100mm.
            string sTypeName = string.Format("{0:F0}",dL) + "x" + string.Format("{0:F0}", dH) + "mm";
            // eHole and eUname have no case here, so they keep the bare size name and no template
            // name is chosen.
            switch (eOpenType)
            {
                case TgOpenType.eWindow:
                    sTypeTemplete = "TgWin-1500x1800mm";
                    sTypeName = "TgWin-" + sTypeName;
                    break;
                case TgOpenType.eDoor:
                    sTypeTemplete = "TgDoor-900x2100mm";
                    sTypeName = "TgDoor-" + sTypeName;
                    break;
                case TgOpenType.eDoorDouble:
                    sTypeTemplete = "TgDoor2-1200x2100mm";
                    sTypeName = "TgDoor2-" + sTypeName;
                    break;
                case TgOpenType.eOutWindow:
                    sTypeTemplete = "TgWinOut-2400x1800mm";
                    sTypeName = "TgWinOut-" + sTypeName;
                    break;   
                case TgOpenType.eWindoor:
                    sTypeTemplete = "TgWinD-2100x2200";
                    sTypeName = "TgWinD-" + sTypeName;
                    break;    
            }
            // A type already named for this size is reused. A door of exactly 900x2100 therefore
            // finds the template itself, unchanged.
            FamilySymbol familySymbol = FindFamilySymbol(app, sTypeName);
            if (null == familySymbol)
            {
                FamilySymbol Template = FindFamilySymbol(app, sTypeTemplete);
                if (null != Template)
                {
                    familySymbol = Template.Duplicate(sTypeName) as FamilySymbol;
                    // The parameters set on a new type depend on the kind. The outer window and
                    // the window-door each use their own width or height parameter name, and every
                    // size is converted with Unit.ConvertToAPI before it is set.
                    switch (eOpenType)
                    {
                        case TgOpenType.eOutWindow:
                            SetPara(familySymbol, "粗略宽度", Unit.ConvertToAPI(dL, app.ActiveUIDocument.Document));
                            SetPara(familySymbol, "高度", Unit.ConvertToAPI(dH, app.ActiveUIDocument.Document));
                            break;
                        case TgOpenType.eDoor:
                        case TgOpenType.eDoorDouble:
                        case TgOpenType.eWindow:
                            SetPara(familySymbol, "宽度", Unit.ConvertToAPI(dL, app.ActiveUIDocument.Document)); 
                            SetPara(familySymbol, "高度", Unit.ConvertToAPI(dH, app.ActiveUIDocument.Document));
                            break;
                        case TgOpenType.eWindoor:
                            SetPara(familySymbol, "宽度", Unit.ConvertToAPI(dL, app.ActiveUIDocument.Document));
                            SetPara(familySymbol, "L_门高", Unit.ConvertToAPI(dH, app.ActiveUIDocument.Document));
                            break;
                    }
                }
            }
            return familySymbol;
        }


        public static FamilySymbol FindFamilySymbol(UIApplication app,string symbolName)
        {
            //before calling this helper function, it is necessary to find out the symbol type
            //which created by the import function
            FilteredElementCollector symbolCollector = new FilteredElementCollector(app.ActiveUIDocument.Document);
            symbolCollector.WhereElementIsElementType();

            // Names are matched exactly across all element types, not only family symbols. The
            // first match is returned cast to FamilySymbol, so a match of another type kind yields
            // null.
            var symbolQuery = from element in symbolCollector
                              where element.Name == symbolName
                              select element;

            if (symbolQuery.Count<Element>() < 1)
                return null;

            Element symboleElement = symbolQuery.First<Element>();
            return symboleElement as FamilySymbol;
        }

        public static FamilySymbol GetColumnType(UIApplication app, string sTypeName)
        {
            FilteredElementCollector collector = new FilteredElementCollector(app.ActiveUIDocument.Document);
            ICollection<Element> columnTypes = collector
                 .OfClass(typeof(FamilySymbol))
                 .OfCategory(BuiltInCategory.OST_Columns)
                 .ToElements();
            FamilySymbol columnType = null;
            // Scans every column family symbol and keeps the last one with the exact name. Returns
            // null when none matches.
            foreach (Element e in columnTypes)
            {
                FamilySymbol fs = e as FamilySymbol;
                if (fs.Name == sTypeName)
                {
                   columnType = fs;
                }
            }
            return columnType;

        }


        public static void NewGrid(UIApplication app, Line line, string sName)
        {
            // Creates a grid along line in the active document and names it sName. It needs an
            // open transaction.
            Grid grid = app.ActiveUIDocument.Document.Create.NewGrid(line);
            grid.Name = sName;
        }

        //打印出元素属性信息，用于调试
        public static void ShowElementInfo(Element element)
        {
            if (null == element)
            {
                Trace.WriteLine("null");
                return;
            }
            int iId = element.Id.IntegerValue;
 
            // An element without a family parameter reports FamilyId -1.
            Parameter familyParam = element.get_Parameter(BuiltInParameter.ELEM_FAMILY_PARAM);
            int iFamilyId= null == familyParam ? -1 : familyParam.AsElementId().IntegerValue;
            String sFamilyName = null;

            String elementName = element.Name;

            Parameter fName = element.get_Parameter(BuiltInParameter.ELEM_FAMILY_AND_TYPE_PARAM);
            if (null != fName)
            {
                sFamilyName = fName.AsString();
            }

            // The category parameter is read without a null check, so the element must have one.
            BuiltInCategory builtInCat = (BuiltInCategory)element.get_Parameter(BuiltInParameter.ELEM_CATEGORY_PARAM).AsElementId().IntegerValue;
            // Starting from null works because string concatenation treats null as empty. The
            // resulting text begins with a line break.
            String infor=null;
            infor += "\nType: " + element.GetType().FullName;

            infor += "\nName: " + sFamilyName + ":" + elementName; //.Name 这个显示的是类型，即第一面的类型
            infor += "\nId: " + iId;
            infor += "\nCategory: " + builtInCat;
            infor += "\nFamilyId: " + iFamilyId;

            TaskDialog.Show("Revit", infor);
        }

        public static WallType GetWallType(UIApplication app,string sTypeName)
        {
            Document doc = app.ActiveUIDocument.Document;
            WallType retWallType = null;
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ICollection<Element> wallTypes = collector.OfClass(typeof(WallType)).ToElements();
            // A linear scan of all wall types that returns the first one whose name matches
            // exactly, case included. Returns null when none does.
            foreach (Element e in wallTypes)
            {
                retWallType = e as WallType;
                if (retWallType.Name == sTypeName)
                {
                    return retWallType;
                }
            }
            return null;
        }


        public static CurveArray MakeCurves(UIApplication app,Line centerline, double dHeight)
        {
            // Builds a vertical rectangle over centerline from four lines: the centerline itself,
            // a vertical edge at its end point, a top edge back toward the start, and a vertical
            // edge at the start. dHeight is an absolute Z, not a height above the line. For a
            // centerline from (0,0,0) to (10,0,0) with dHeight 3, the corners are (0,0,0),
            // (10,0,0), (10,0,3) and (0,0,3).
            CurveArray profile = app.Application.Create.NewCurveArray();
            XYZ ptEnd = centerline.get_EndPoint(1);
            Line topline = Line.CreateBound(ptEnd, new XYZ(ptEnd.X, ptEnd.Y, dHeight));

            XYZ ptStart = centerline.get_EndPoint(0);
            Line rightline = Line.CreateBound(ptStart, new XYZ(ptStart.X, ptStart.Y, dHeight));

            Line bottomline= Line.CreateBound(topline.get_EndPoint(1), rightline.get_EndPoint(1));


            profile.Append(centerline);
            profile.Append(topline);
            profile.Append(bottomline);
            profile.Append(rightline);

            return profile;

        }
        public static Line GetOffsetLine(Line inLine,double distance)
        {
            // Distances under 0.001 either way return the input line unchanged; a negative
            // distance goes to the right.
            if(Math.Abs(distance)<0.001)
            {
                return inLine;
            }
            // (-vec.Y, vec.X) is vec turned 90° counterclockwise in plan, so a positive distance
            // moves the line to its left. For example, (0,0,0)-(10,0,0) with distance 2 gives x =
            // 0, y = 10, length 10 and scale 0.2. The offset is then (0,2,0), and the result is
            // (0,2,0)-(10,2,0).
            XYZ vec= inLine.get_EndPoint(1) - inLine.get_EndPoint(0);
            double x = -vec.Y;
            double y = vec.X;
            double length = Math.Sqrt(x * x + y * y);
            double scale = distance/ length;

            // The offset has no Z part, so both end points keep their heights. Only the plan
            // length of vec is used for scaling.
            XYZ offset = new XYZ(x * scale, y * scale, 0);
            XYZ st = inLine.get_EndPoint(0) + offset;
            XYZ et = inLine.get_EndPoint(1) + offset;
            Line line = Line.CreateBound(st, et);

            return line;
        }

        //取得XML里单个节点信息,一般用于获取EntityColletion的信息
        public static string GetValueFromXml(XmlNode sXml, string sPath)
        {
            String retValue = null;
            // sPath must select a node; otherwise SelectSingleNode returns null and this line
            // throws. A selected node with no children gives null. Otherwise the result is the
            // trimmed value of its first child, usually its text.
            XmlNode node = sXml.SelectSingleNode(sPath).FirstChild;
            if (null != node)
            {
                retValue = node.Value.Trim();
            }
            return retValue;
        }

        //设置外部数据库参数数值，double类型
        public static bool SetPara(Element elem, string sParName, double value)
        {
            ParameterSet parSet = elem.Parameters;
            Parameter par = null;
            // The loop does not stop at a match, so if several parameters share the name, the last
            // one wins.
            foreach (Parameter item in parSet)
            {
                if (item.Definition.Name == sParName)
                {
                    par = item;
                }
            }
            // Returns false when no parameter has that name or the parameter is read-only, and
            // true once Set is called. The result of Set itself is not checked.
            if (null == par) return false;

            if (false == par.IsReadOnly)
            {
                par.Set(value);
            }
            else
            {
                return false;
            }
            return true;
        }

        //设置外部数据库参数数值，int类型
        public static bool SetPara(Element elem, string sParName, int value)
        {
            ParameterSet parSet = elem.Parameters;
            Parameter par = null;
            // Uses the same name lookup and return rules as the double overload; only the type of
            // the value differs.
            foreach (Parameter item in parSet)
            {
                if (item.Definition.Name == sParName)
                {
                    par = item;
                }
            }
            if (null == par) return false;

            if (false == par.IsReadOnly)
            {
                par.Set(value);
            }
            else
            {
                return false;
            }
            return true;
        }

        //设置内部数据库参数数值，double类型
        public static bool SetPara(Element elem, BuiltInParameter parameterId, double value)
        {
            // Looks the parameter up by its built-in id instead of its name. Returns false when
            // the element has no such parameter or it is read-only.
            Parameter par = elem.get_Parameter(parameterId);
            if (null == par) return false;

            if (false == par.IsReadOnly)
            {
                par.Set(value);
            }
            else
            {
                return false;
            }
            return true;
        }

        //设置内部数据库参数数值，int类型
        public static bool SetPara(Element elem, BuiltInParameter parameterId, int value)
        {
            // The integer counterpart of the built-in id overload, with the same return rules.
            Parameter par = elem.get_Parameter(parameterId);
            if (null == par) return false;

            if (false == par.IsReadOnly)
            {
                par.Set(value);
            }
            else
            {
                return false;
            }
            return true;
        }

        public static XYZ GetPtFromXml(string sSrc, Document doc)
        {
            string sV = null;
            double x = 0;
            double y = 0;
            double z = 0;

            sSrc = sSrc.Trim();
            int iEnd = sSrc.IndexOf(",");
            if (iEnd > 0)
            {
                //x
                sV = sSrc.Substring(0, iEnd);
                x = Unit.ConvertToAPI(Convert.ToDouble(sV), doc);

                //y
                sSrc = sSrc.Substring(iEnd + 1);
                iEnd = sSrc.IndexOf(",");
                if (iEnd > 0)
                {
                    sV = sSrc.Substring(0, iEnd);
                    y = Unit.ConvertToAPI(Convert.ToDouble(sV), doc);

                    //z
                    sSrc = sSrc.Substring(iEnd + 1);
                    z = Unit.ConvertToAPI(Convert.ToDouble(sSrc), doc);
                }
            }

            //(x,y,z) for revit api
            XYZ retPt = new XYZ(x, y, z);
            return retPt;
        }

        //绘制线条
        public static ModelCurve MakeLine(UIApplication app, XYZ ptA, XYZ ptB)
        {
            Document doc = app.ActiveUIDocument.Document;
            //下面的方法是生成直线
            Line geomLine = app.Application.Create.NewLine(ptA, ptB, true);//true绑定直线，false不绑定

            XYZ norm = XYZ.BasisZ;

            Plane geomPlane = app.Application.Create.NewPlane(norm, ptB);
            SketchPlane sketch = doc.FamilyCreate.NewSketchPlane(geomPlane);

            ModelCurve modelLine = doc.FamilyCreate.NewModelCurve(geomLine, sketch);
            return modelLine;
        }

        public static XYZ MidPt(XYZ ptS, XYZ ptE)
        {
            // A component-wise average. For example, (0,0,0) and (200,20,0) give (100,10,0).
            XYZ ptMid = new XYZ((ptS.X + ptE.X) * 0.5, (ptS.Y + ptE.Y) * 0.5, (ptS.Z + ptE.Z) * 0.5);
            return ptMid;
        }

        public static Arc CreateArc(UIApplication app, XYZ ptS, XYZ ptE, double dAngle)
        {
            // dAngle is the included angle of the arc in radians, and the arc spans ptS to ptE.
            // With half-chord h, the radius is h / sin(dAngle/2), and the center lies h /
            // tan(dAngle/2) from the chord midpoint. Both values are taken as absolute values, so
            // the sign of dAngle has no effect.
            XYZ ptMid = MidPt(ptS, ptE);
            XYZ normal = XYZ.BasisZ;
            XYZ vec = (ptE - ptS).Normalize();
            XYZ left = vec.CrossProduct(normal);

            double fLen = ptE.DistanceTo(ptS) * 0.5;

            double fR = Math.Abs(fLen / Math.Sin(dAngle * 0.5));
            double fCenterDist = Math.Abs(fLen / Math.Tan(dAngle * 0.5));
            // left is vec × Z, which for a chord along +X is -Y. The center is placed on the side
            // opposite left, and the third arc point lies along left. For example, ptS (0,0,0),
            // ptE (2,0,0) and dAngle π/2 give h = 1, radius ≈ 1.414, center distance 1, center
            // (1,1,0) and point on arc (1,-0.414,0).
            XYZ ptCenter = ptMid - left * fCenterDist;
            XYZ ptOnArc = ptCenter + left * fR;

            double dist = ptCenter.DistanceTo(ptS);

            double m = dist - fR;

            // If ptS lies more than 0.1 farther from the center than the radius, the center moves
            // to the other side of the chord. The end points are then passed to NewArc in reverse
            // order.
            if (m > 0.1)
            {
                ptCenter = ptMid + left * fCenterDist;
                ptOnArc = ptCenter - left * fR;

                return app.Application.Create.NewArc(ptE, ptS, ptOnArc);

            }

            return app.Application.Create.NewArc(ptS, ptE, ptOnArc);
        }

        public static SketchPlane NewSketchPlanePassLine(Line aline, UIApplication app)
        {

            XYZ direction;
            // The plane normal is chosen from exact coordinate equality. A line with constant X
            // gets normal X, so its plane is X = const and contains the line. A line with constant
            // Y gets normal Y. Any other line gets a horizontal plane through its start, which
            // contains the line only if both ends share Z. A vertical line meets the first test,
            // so it gets normal X.
            if (aline.get_EndPoint(0).X == aline.get_EndPoint(1).X)
            {
                direction = new XYZ(1, 0, 0);
            }
            else if (aline.get_EndPoint(0).Y == aline.get_EndPoint(1).Y)
            {
                direction = new XYZ(0, 1, 0);
            }
            else
            {
                direction = new XYZ(0, 0, 1);
            }

            XYZ origin = aline.get_EndPoint(0);
            Plane geomPlane = app.Application.Create.NewPlane(direction, origin);
            SketchPlane sketch = app.ActiveUIDocument.Document.Create.NewSketchPlane(geomPlane);
            return sketch;
        }

        public static bool IsDoubleDoor(string sBlkNum)
        {
            //查找湖北版本号
            int iNo = sBlkNum.IndexOf("0");
            if (iNo == -1)
                return false;
            int iType = Convert.ToInt32(sBlkNum.Substring(iNo, 8));
            int[] doubleDoorCodes = new int[] { 2, 4, 11, 12, 13, 15, 18, 21, 39, 116, 120, 141, 142, 144, 145, 231 };
            for (int i = 0; i < doubleDoorCodes.Length; i++)
            {
                if (iType == doubleDoorCodes[i])
                {
                    return true;
                }
            }
            return false;
        }


    }

}
