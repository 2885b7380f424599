// Stand-in for the CAD host's geometry types (Autodesk.AutoCAD.Geometry): the members the plug-in
// calls, with real vector math, since the grip overrules rotate and resize images with them.
using System;

namespace Autodesk.AutoCAD.Geometry
{
    public struct Vector2d
    {
        public Vector2d(double x, double y) { X = x; Y = y; }
        public double X { get; }
        public double Y { get; }
    }

    public struct Vector3d
    {
        public Vector3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }
        public double Length { get { return Math.Sqrt(X * X + Y * Y + Z * Z); } }

        public Vector3d GetNormal() { return this / Length; }
        public double DotProduct(Vector3d v) { return X * v.X + Y * v.Y + Z * v.Z; }
        public Vector3d CrossProduct(Vector3d v)
        {
            return new Vector3d(Y * v.Z - Z * v.Y, Z * v.X - X * v.Z, X * v.Y - Y * v.X);
        }

        /// <summary>The unsigned angle between the two vectors, in [0, pi].</summary>
        public double GetAngleTo(Vector3d v)
        {
            double cos = DotProduct(v) / (Length * v.Length);
            return Math.Acos(Math.Max(-1.0, Math.Min(1.0, cos)));
        }

        /// <summary>The angle from this vector to v, counterclockwise about reference, in [0, 2pi).</summary>
        public double GetAngleTo(Vector3d v, Vector3d reference)
        {
            double angle = GetAngleTo(v);
            if (CrossProduct(v).DotProduct(reference) < 0.0)
            {
                angle = 2.0 * Math.PI - angle;
            }
            return angle >= 2.0 * Math.PI ? 0.0 : angle;
        }

        /// <summary>Turns the vector counterclockwise about the axis (Rodrigues' rotation formula).</summary>
        public Vector3d RotateBy(double angle, Vector3d axis)
        {
            Vector3d k = axis.GetNormal();
            return this * Math.Cos(angle) + k.CrossProduct(this) * Math.Sin(angle)
                + k * (k.DotProduct(this) * (1.0 - Math.Cos(angle)));
        }

        public static Vector3d operator +(Vector3d a, Vector3d b) { return new Vector3d(a.X + b.X, a.Y + b.Y, a.Z + b.Z); }
        public static Vector3d operator -(Vector3d a, Vector3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
        public static Vector3d operator -(Vector3d a) { return new Vector3d(-a.X, -a.Y, -a.Z); }
        public static Vector3d operator *(Vector3d a, double d) { return new Vector3d(a.X * d, a.Y * d, a.Z * d); }
        public static Vector3d operator *(double d, Vector3d a) { return a * d; }
        public static Vector3d operator /(Vector3d a, double d) { return new Vector3d(a.X / d, a.Y / d, a.Z / d); }
    }

    public struct Point3d
    {
        public Point3d(double x, double y, double z) { X = x; Y = y; Z = z; }
        public double X { get; }
        public double Y { get; }
        public double Z { get; }

        public Point3d RotateBy(double angle, Vector3d axis, Point3d centre)
        {
            return centre + (this - centre).RotateBy(angle, axis);
        }

        public static Point3d operator +(Point3d p, Vector3d v) { return new Point3d(p.X + v.X, p.Y + v.Y, p.Z + v.Z); }
        public static Vector3d operator -(Point3d a, Point3d b) { return new Vector3d(a.X - b.X, a.Y - b.Y, a.Z - b.Z); }
    }

    public struct CoordinateSystem3d
    {
        public CoordinateSystem3d(Point3d origin, Vector3d xAxis, Vector3d yAxis)
        {
            Origin = origin;
            Xaxis = xAxis;
            Yaxis = yAxis;
        }
        public Point3d Origin { get; }
        public Vector3d Xaxis { get; }
        public Vector3d Yaxis { get; }
    }
}
