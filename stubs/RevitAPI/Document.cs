// Stand-in for Revit's API (the document side of Autodesk.Revit.DB): Revit does not run on this machine.
// A document keeps its elements in creation order, each with an increasing ElementId; collectors,
// transactions and units are what TangentImport calls of them, and no more.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;

    public class Document
    {
        private readonly List<Element> m_elements = new List<Element>();

        public Document()
        {
            Create = new Autodesk.Revit.Creation.Document(this);
            FamilyCreate = new Autodesk.Revit.Creation.FamilyItemFactory(this);
            ProjectUnit = new ProjectUnit();
        }

        public Autodesk.Revit.Creation.Document Create { get; private set; }
        public Autodesk.Revit.Creation.FamilyItemFactory FamilyCreate { get; private set; }
        public ProjectUnit ProjectUnit { get; private set; }

        internal IEnumerable<Element> Elements
        {
            get { return m_elements; }
        }

        internal ElementId Add(Element element)
        {
            m_elements.Add(element);
            return new ElementId(m_elements.Count);
        }

        /// <summary>
        /// Empty, as is Regenerate below: nothing is joined or updated, as Revit would do.
        /// </summary>
        public void AutoJoinElements()
        {
        }

        public void Regenerate()
        {
        }
    }

    /// <summary>
    /// Revit refuses to iterate a collector with no filter applied; this one yields every element
    /// in creation order.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private IEnumerable<Element> m_elements;

        public FilteredElementCollector(Document document)
        {
            m_elements = document.Elements;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            m_elements = m_elements.Where(type.IsInstanceOfType);
            return this;
        }

        public FilteredElementCollector OfCategory(BuiltInCategory category)
        {
            m_elements = m_elements.Where(e => e.Category == category);
            return this;
        }

        public FilteredElementCollector WhereElementIsElementType()
        {
            m_elements = m_elements.Where(e => e is ElementType);
            return this;
        }

        public IList<Element> ToElements()
        {
            return m_elements.ToList();
        }

        public IEnumerator<Element> GetEnumerator()
        {
            return ToElements().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    public class Transaction
    {
        private bool m_started;

        /// <summary>
        /// The document and name are ignored, and elements are added whether or not a transaction
        /// is open, though Revit refuses changes outside one.
        /// </summary>
        public Transaction(Document document, string name)
        {
        }

        public void Start()
        {
            if (m_started)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has already been started.");
            }
            m_started = true;
        }

        public void Commit()
        {
            if (!m_started)
            {
                throw new Autodesk.Revit.Exceptions.InvalidOperationException("The transaction has not been started.");
            }
            m_started = false;
        }
    }

    public enum UnitType
    {
        UT_Length,
    }

    public enum DisplayUnitType
    {
        DUT_DECIMAL_FEET,
        DUT_FEET_FRACTIONAL_INCHES,
        DUT_DECIMAL_INCHES,
        DUT_FRACTIONAL_INCHES,
        DUT_METERS,
        DUT_CENTIMETERS,
        DUT_MILLIMETERS,
        DUT_METERS_CENTIMETERS,
    }

    public class ProjectUnit
    {
        private readonly FormatOptions m_length = new FormatOptions();

        public FormatOptions get_FormatOptions(UnitType unitType)
        {
            return m_length;
        }
    }

    public class FormatOptions
    {
        public DisplayUnitType Units { get; set; }
    }
}
