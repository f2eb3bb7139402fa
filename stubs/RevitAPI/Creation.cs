// Stand-in for Revit's API (Autodesk.Revit.Creation): Revit does not run on this machine. The factories
// add real elements to their document holding what they were given; a null level, type or curve is
// refused with ArgumentNullException, as Revit does.
namespace Autodesk.Revit.Creation
{
    using System;
    using Autodesk.Revit.DB;
    using Autodesk.Revit.DB.Structure;

    public abstract class ItemFactoryBase
    {
        internal ItemFactoryBase(Autodesk.Revit.DB.Document document)
        {
            m_document = document;
        }

        protected readonly Autodesk.Revit.DB.Document m_document;

        protected static void Require(object value, string name)
        {
            if (value == null)
            {
                throw new ArgumentNullException(name);
            }
        }

        /// <summary>
        /// Only checks the plane for null and keeps nothing of it; Revit builds the sketch plane on
        /// it.
        /// </summary>
        public SketchPlane NewSketchPlane(Plane plane)
        {
            Require(plane, "plane");
            return new SketchPlane(m_document);
        }

        /// <summary>
        /// Revit refuses a curve that does not lie in the sketch plane; this only checks for null.
        /// </summary>
        public ModelCurve NewModelCurve(Curve geometryCurve, SketchPlane sketchPlane)
        {
            Require(geometryCurve, "geometryCurve");
            Require(sketchPlane, "sketchPlane");
            return new ModelCurve(m_document, geometryCurve);
        }
    }

    public class FamilyItemFactory : ItemFactoryBase
    {
        internal FamilyItemFactory(Autodesk.Revit.DB.Document document)
            : base(document)
        {
        }
    }

    public class Document : ItemFactoryBase
    {
        internal Document(Autodesk.Revit.DB.Document document)
            : base(document)
        {
        }

        public Level NewLevel(double elevation)
        {
            return new Level(m_document, elevation);
        }

        public ViewPlan NewViewPlan(string pViewName, Level pLevel, ViewPlanType viewPlanType)
        {
            Require(pLevel, "pLevel");
            return new ViewPlan(m_document, pViewName, pLevel);
        }

        /// <summary>
        /// Ignores offset, flip and structural, which Revit applies to the new wall.
        /// </summary>
        public Wall NewWall(Curve curve, WallType wallType, Level level, double height, double offset, bool flip,
            bool structural)
        {
            Require(curve, "curve");
            Require(wallType, "wallType");
            Require(level, "level");
            return new Wall(m_document, curve, wallType, level, height);
        }

        public Opening NewOpening(Wall wall, XYZ pntStart, XYZ pntEnd)
        {
            Require(wall, "wall");
            Require(pntStart, "pntStart");
            Require(pntEnd, "pntEnd");
            return new Opening(m_document, wall, pntStart, pntEnd);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Element host, Level level,
            StructuralType structuralType)
        {
            Require(location, "location");
            Require(symbol, "symbol");
            Require(level, "level");
            return new FamilyInstance(m_document, location, symbol, host, level);
        }

        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, Level level,
            StructuralType structuralType)
        {
            return NewFamilyInstance(location, symbol, null, level, structuralType);
        }

        public Grid NewGrid(Line line)
        {
            Require(line, "line");
            return new Grid(m_document, line);
        }
    }

    public class Application
    {
        internal Application()
        {
        }

        public Arc NewArc(XYZ end0, XYZ end1, XYZ pointOnArc)
        {
            return new Arc(end0, end1, pointOnArc);
        }

        /// <summary>
        /// Ignores bound and always gives a bound line; Revit gives an unbound one for false.
        /// </summary>
        public Line NewLine(XYZ startPoint, XYZ endPoint, bool bound)
        {
            return Line.CreateBound(startPoint, endPoint);
        }

        public Plane NewPlane(XYZ normal, XYZ origin)
        {
            return new Plane(normal, origin);
        }

        public CurveArray NewCurveArray()
        {
            return new CurveArray();
        }
    }
}
