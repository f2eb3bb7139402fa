// Stand-in for Revit's API (geometry of Autodesk.Revit.DB): Revit does not run on this machine, so
// this holds only the points, curves and planes that TangentImport calls, doing the plain arithmetic.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;

    public class XYZ
    {
        public XYZ()
            : this(0, 0, 0)
        {
        }

        public XYZ(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; private set; }
        public double Y { get; private set; }
        public double Z { get; private set; }

        public static XYZ BasisX
        {
            get { return new XYZ(1, 0, 0); }
        }

        public static XYZ BasisZ
        {
            get { return new XYZ(0, 0, 1); }
        }

        public static XYZ operator +(XYZ a, XYZ b)
        {
            return new XYZ(a.X + b.X, a.Y + b.Y, a.Z + b.Z);
        }

        public static XYZ operator -(XYZ a, XYZ b)
        {
            return new XYZ(a.X - b.X, a.Y - b.Y, a.Z - b.Z);
        }

        public static XYZ operator *(XYZ a, double value)
        {
            return new XYZ(a.X * value, a.Y * value, a.Z * value);
        }

        public XYZ Negate()
        {
            return this * -1;
        }

        public XYZ Normalize()
        {
            return this * (1 / Math.Sqrt(Dot(this)));
        }

        public double DistanceTo(XYZ source)
        {
            XYZ d = this - source;
            return Math.Sqrt(d.Dot(d));
        }

        public XYZ CrossProduct(XYZ source)
        {
            return new XYZ(Y * source.Z - Z * source.Y, Z * source.X - X * source.Z, X * source.Y - Y * source.X);
        }

        /// <summary>
        /// The angle from this vector to right, both projected on the plane of normal, counter-clockwise
        /// about normal, from 0 to 2π.
        /// </summary>
        public double AngleOnPlaneTo(XYZ right, XYZ normal)
        {
            XYZ n = normal.Normalize();
            XYZ a = this - n * Dot(n);
            XYZ b = right - n * right.Dot(n);
            double angle = Math.Atan2(a.CrossProduct(b).Dot(n), a.Dot(b));
            return angle < 0 ? angle + 2 * Math.PI : angle;
        }

        private double Dot(XYZ source)
        {
            return X * source.X + Y * source.Y + Z * source.Z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0:F3}, {1:F3}, {2:F3})", X, Y, Z);
        }
    }

    public abstract class Curve
    {
        private readonly XYZ[] m_ends;

        protected Curve(XYZ end0, XYZ end1)
        {
            if (end0 == null || end1 == null)
            {
                throw new ArgumentNullException(end0 == null ? "end0" : "end1");
            }
            m_ends = new XYZ[] { end0, end1 };
        }

        public XYZ get_EndPoint(int index)
        {
            return m_ends[index];
        }
    }

    public class Line : Curve
    {
        private Line(XYZ end0, XYZ end1)
            : base(end0, end1)
        {
        }

        public static Line get_Bound(XYZ end0, XYZ end1)
        {
            return new Line(end0, end1);
        }

        /// <summary>
        /// Only null ends are refused, here, in get_Bound and in Arc below; Revit also refuses ends
        /// too close together and collinear arc points.
        /// </summary>
        public static Line CreateBound(XYZ end0, XYZ end1)
        {
            return new Line(end0, end1);
        }

        public override string ToString()
        {
            return "line " + get_EndPoint(0) + "-" + get_EndPoint(1);
        }
    }

    public class Arc : Curve
    {
        private readonly XYZ m_pointOnArc;

        internal Arc(XYZ end0, XYZ end1, XYZ pointOnArc)
            : base(end0, end1)
        {
            m_pointOnArc = pointOnArc;
        }

        public override string ToString()
        {
            return "arc " + get_EndPoint(0) + "-" + get_EndPoint(1) + " through " + m_pointOnArc;
        }
    }

    public class CurveArray
    {
        private readonly List<Curve> m_curves = new List<Curve>();

        public void Append(Curve curve)
        {
            m_curves.Add(curve);
        }
    }

    public class Plane
    {
        /// <summary>
        /// The normal and origin are ignored; Revit's Plane keeps them.
        /// </summary>
        internal Plane(XYZ normal, XYZ origin)
        {
        }
    }

    public class Location
    {
    }

    public class LocationCurve : Location
    {
        internal LocationCurve(Curve curve)
        {
            Curve = curve;
        }

        public Curve Curve { get; private set; }
    }
}
