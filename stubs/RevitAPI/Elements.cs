// Stand-in for Revit's API (the elements of Autodesk.Revit.DB): Revit does not run on this machine.
// Each element holds what it was made with and describes it in ToString (lengths in feet); the host
// stand-in prints that description.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;

    public class ElementId
    {
        public ElementId(int id)
        {
            IntegerValue = id;
        }

        public int IntegerValue { get; private set; }

        public override string ToString()
        {
            return IntegerValue.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class AddInId
    {
        public AddInId(Guid id)
        {
        }
    }

    public enum BuiltInCategory
    {
        OST_Columns = 1,
    }

    public enum BuiltInParameter
    {
        ELEM_FAMILY_PARAM,
        ELEM_FAMILY_AND_TYPE_PARAM,
        ELEM_CATEGORY_PARAM,
    }

    public enum ViewPlanType
    {
        FloorPlan,
    }

    public class Element
    {
        internal Element(Document document)
        {
            Document = document;
            Parameters = new ParameterSet();
            Id = document.Add(this);
        }

        public Document Document { get; private set; }
        public ElementId Id { get; internal set; }
        public string Name { get; set; }
        public ParameterSet Parameters { get; internal set; }
        public Level Level { get; internal set; }
        public Location Location { get; internal set; }
        internal BuiltInCategory Category { get; set; }

        /// <summary>
        /// Always null, while Revit returns the element's built-in parameter where it has one.
        /// </summary>
        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            return null;
        }

        internal static string Feet(double value)
        {
            return value.ToString("F3", CultureInfo.InvariantCulture);
        }

        public override string ToString()
        {
            return string.Empty;
        }
    }

    public class ElementType : Element
    {
        internal ElementType(Document document, string name)
            : base(document)
        {
            Name = name;
        }

        /// <summary>
        /// Adds a copy of this type under the new name, with its own copy of the parameters.
        /// </summary>
        public ElementType Duplicate(string name)
        {
            // No check for a name already in use, which Revit refuses with an ArgumentException.
            ElementType copy = (ElementType)MemberwiseClone();
            copy.Name = name;
            copy.Parameters = Parameters.Copy();
            copy.Id = Document.Add(copy);
            return copy;
        }
    }

    public class Definition
    {
        internal Definition(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    public class Parameter
    {
        internal double m_value;

        public Parameter(string name)
        {
            Definition = new Definition(name);
        }

        public Definition Definition { get; private set; }

        /// <summary>
        /// Always false, and Set below stores any value and returns true; Revit reports read-only
        /// parameters and checks the storage type.
        /// </summary>
        public bool IsReadOnly
        {
            get { return false; }
        }

        public bool Set(double value)
        {
            m_value = value;
            return true;
        }

        public bool Set(int value)
        {
            m_value = value;
            return true;
        }

        /// <summary>
        /// Always null, as is AsString below; Revit returns the stored value where the storage type
        /// matches.
        /// </summary>
        public ElementId AsElementId()
        {
            return null;
        }

        public string AsString()
        {
            return null;
        }

        public override string ToString()
        {
            return Definition.Name + "=" + Element.Feet(m_value);
        }
    }

    public class ParameterSet : IEnumerable<Parameter>
    {
        private readonly List<Parameter> m_parameters = new List<Parameter>();

        public bool Insert(Parameter parameter)
        {
            m_parameters.Add(parameter);
            return true;
        }

        internal ParameterSet Copy()
        {
            ParameterSet copy = new ParameterSet();
            foreach (Parameter parameter in m_parameters)
            {
                Parameter p = new Parameter(parameter.Definition.Name);
                p.m_value = parameter.m_value;
                copy.Insert(p);
            }
            return copy;
        }

        public IEnumerator<Parameter> GetEnumerator()
        {
            return m_parameters.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public override string ToString()
        {
            return string.Join(" ", m_parameters);
        }
    }

    /// <summary>
    /// Has no Insert, so every set stays empty; Revit's ElementSet can be filled.
    /// </summary>
    public class ElementSet : IEnumerable<Element>
    {
        private readonly List<Element> m_elements = new List<Element>();

        public IEnumerator<Element> GetEnumerator()
        {
            return m_elements.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Level : Element
    {
        internal Level(Document document, double elevation)
            : base(document)
        {
            Elevation = elevation;
        }

        public double Elevation { get; set; }

        public override string ToString()
        {
            return "elevation " + Feet(Elevation);
        }
    }

    public class ViewPlan : Element
    {
        internal ViewPlan(Document document, string name, Level level)
            : base(document)
        {
            Name = name;
            Level = level;
        }

        public override string ToString()
        {
            return "level " + Level.Name;
        }
    }

    /// <summary>
    /// Layer widths in feet and the index of the first core layer.
    /// </summary>
    public class CompoundStructure
    {
        private readonly List<double> m_widths;
        private readonly int m_firstCoreLayerIndex;

        /// <summary>
        /// Revit gives no public constructor like this one; here any widths and core index are
        /// taken unchecked.
        /// </summary>
        public CompoundStructure(IEnumerable<double> widths, int firstCoreLayerIndex)
        {
            m_widths = widths.ToList();
            m_firstCoreLayerIndex = firstCoreLayerIndex;
        }

        internal double Width
        {
            get { return m_widths.Sum(); }
        }

        internal CompoundStructure Copy()
        {
            return new CompoundStructure(m_widths, m_firstCoreLayerIndex);
        }

        public int GetFirstCoreLayerIndex()
        {
            return m_firstCoreLayerIndex;
        }

        public void SetLayerWidth(int layerIndex, double width)
        {
            m_widths[layerIndex] = width;
        }
    }

    public class WallType : ElementType
    {
        private CompoundStructure m_structure;

        /// <summary>
        /// Revit's WallType has no public constructor, new types coming from Duplicate;
        /// FamilySymbol below is made the same way here.
        /// </summary>
        public WallType(Document document, string name, CompoundStructure structure)
            : base(document, name)
        {
            SetCompoundStructure(structure);
        }

        /// <summary>
        /// A copy, as Revit gives: a change counts once it is set back.
        /// </summary>
        public CompoundStructure GetCompoundStructure()
        {
            return m_structure.Copy();
        }

        public void SetCompoundStructure(CompoundStructure structure)
        {
            m_structure = structure.Copy();
        }

        public override string ToString()
        {
            return "width " + Feet(m_structure.Width);
        }
    }

    public class FamilySymbol : ElementType
    {
        public FamilySymbol(Document document, string name, BuiltInCategory category)
            : base(document, name)
        {
            Category = category;
        }

        public override string ToString()
        {
            return Parameters.ToString();
        }
    }

    public class Wall : Element
    {
        private readonly double m_height;

        internal Wall(Document document, Curve curve, WallType type, Level level, double height)
            : base(document)
        {
            Location = new LocationCurve(curve);
            WallType = type;
            Level = level;
            m_height = height;
        }

        public WallType WallType { get; private set; }

        public override string ToString()
        {
            return ((LocationCurve)Location).Curve + " type " + WallType.Name + " level " + Level.Name
                + " height " + Feet(m_height);
        }
    }

    public class FamilyInstance : Element
    {
        private readonly XYZ m_point;

        internal FamilyInstance(Document document, XYZ point, FamilySymbol symbol, Element host, Level level)
            : base(document)
        {
            m_point = point;
            Symbol = symbol;
            Host = host;
            Level = level;
        }

        public FamilySymbol Symbol { get; private set; }
        public Element Host { get; private set; }
        public bool FacingFlipped { get; private set; }

        /// <summary>
        /// Always toggles and returns true; Revit can refuse the flip for an instance that cannot
        /// be flipped.
        /// </summary>
        public bool flipFacing()
        {
            FacingFlipped = !FacingFlipped;
            return true;
        }

        public override string ToString()
        {
            return "at " + m_point + " type " + Symbol.Name + " level " + Level.Name
                + " host " + (Host == null ? "none" : Host.Id.ToString()) + (FacingFlipped ? " facing flipped" : "");
        }
    }

    public class Opening : Element
    {
        private readonly XYZ m_corner0;
        private readonly XYZ m_corner1;

        internal Opening(Document document, Wall host, XYZ corner0, XYZ corner1)
            : base(document)
        {
            Host = host;
            m_corner0 = corner0;
            m_corner1 = corner1;
        }

        public Element Host { get; private set; }

        public override string ToString()
        {
            return "host " + Host.Id + " corners " + m_corner0 + " " + m_corner1;
        }
    }

    public class Grid : Element
    {
        internal Grid(Document document, Line line)
            : base(document)
        {
            Location = new LocationCurve(line);
        }
    }

    public class SketchPlane : Element
    {
        internal SketchPlane(Document document)
            : base(document)
        {
        }
    }

    public class ModelCurve : Element
    {
        internal ModelCurve(Document document, Curve curve)
            : base(document)
        {
            Location = new LocationCurve(curve);
        }
    }
}

namespace Autodesk.Revit.DB.Architecture
{
    public class Room : Autodesk.Revit.DB.Element
    {
        internal Room(Autodesk.Revit.DB.Document document)
            : base(document)
        {
        }
    }
}

namespace Autodesk.Revit.DB.Structure
{
    public enum StructuralType
    {
        NonStructural,
        Column,
    }
}
