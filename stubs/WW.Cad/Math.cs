// Stand-in for the CAD library's math types (WW.Math): own code, only the members the program calls plus what the
// DXF reader, writer and GDI drawing of this stand-in need. Matrices act on column vectors: (A * B) p = A (B p).
using System;

namespace WW.Math
{
	public struct Point2D
	{
		public double X;
		public double Y;

		public Point2D(double x, double y)
		{
			X = x; Y = y;
		}
	}

	public struct Point3D
	{
		public double X;
		public double Y;
		public double Z;

		public Point3D(double x, double y, double z)
		{
			X = x; Y = y; Z = z;
		}

		internal static Point3D Add(Point3D p, Vector3D v, double f)
		{
			return new Point3D(p.X + v.X * f, p.Y + v.Y * f, p.Z + v.Z * f);
		}
	}

	public struct Vector3D
	{
		public double X;
		public double Y;
		public double Z;

		public Vector3D(double x, double y, double z)
		{
			X = x; Y = y; Z = z;
		}

		internal double Length { get { return System.Math.Sqrt(X * X + Y * Y + Z * Z); } }

		internal Vector3D Unit()
		{
			double l = Length;
			return l == 0 ? this : new Vector3D(X / l, Y / l, Z / l);
		}

		internal static Vector3D Cross(Vector3D a, Vector3D b)
		{
			return new Vector3D(a.Y * b.Z - a.Z * b.Y, a.Z * b.X - a.X * b.Z, a.X * b.Y - a.Y * b.X);
		}
	}

	public class Matrix4D
	{
		private readonly double[,] _m;

		private Matrix4D(double[,] m)
		{
			_m = m;
		}

		public static Matrix4D Identity
		{
			get { return Scaling(1, 1, 1); }
		}

		public static Matrix4D operator *(Matrix4D a, Matrix4D b)
		{
			double[,] c = new double[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						c[i, j] += a._m[i, k] * b._m[k, j];
			return new Matrix4D(c);
		}

		internal Point3D Transform(Point3D p)
		{
			double[] r = new double[4];
			for (int i = 0; i < 4; i++)
				r[i] = _m[i, 0] * p.X + _m[i, 1] * p.Y + _m[i, 2] * p.Z + _m[i, 3];
			if (r[3] != 1.0 && r[3] != 0.0)
			{
				return new Point3D(r[0] / r[3], r[1] / r[3], r[2] / r[3]);
			}
			return new Point3D(r[0], r[1], r[2]);
		}

		// Mean length of the images of the X and Y unit vectors: the scale of a plan-view transform.
		internal double PlanScale
		{
			get
			{
				return (System.Math.Sqrt(_m[0, 0] * _m[0, 0] + _m[1, 0] * _m[1, 0]) +
					System.Math.Sqrt(_m[0, 1] * _m[0, 1] + _m[1, 1] * _m[1, 1])) / 2;
			}
		}

		internal static Matrix4D Translation(double x, double y, double z)
		{
			return new Matrix4D(new double[,] { { 1, 0, 0, x }, { 0, 1, 0, y }, { 0, 0, 1, z }, { 0, 0, 0, 1 } });
		}

		internal static Matrix4D Scaling(double x, double y, double z)
		{
			return new Matrix4D(new double[,] { { x, 0, 0, 0 }, { 0, y, 0, 0 }, { 0, 0, z, 0 }, { 0, 0, 0, 1 } });
		}

		// Rotation about the Z axis, counter-clockwise, in radians.
		internal static Matrix4D RotationZ(double angle)
		{
			double c = System.Math.Cos(angle), s = System.Math.Sin(angle);
			return new Matrix4D(new double[,] { { c, -s, 0, 0 }, { s, c, 0, 0 }, { 0, 0, 1, 0 }, { 0, 0, 0, 1 } });
		}

		// From an entity's own coordinate system (OCS) to world coordinates, by the arbitrary axis rule of DXF.
		internal static Matrix4D Ocs(Vector3D normal)
		{
			Vector3D n = normal.Unit();
			if (n.X == 0 && n.Y == 0 && n.Z == 1 || n.Length == 0)
			{
				return Identity;
			}
			Vector3D ax = (System.Math.Abs(n.X) < 1.0 / 64 && System.Math.Abs(n.Y) < 1.0 / 64)
				? Vector3D.Cross(new Vector3D(0, 1, 0), n) : Vector3D.Cross(new Vector3D(0, 0, 1), n);
			ax = ax.Unit();
			Vector3D ay = Vector3D.Cross(n, ax).Unit();
			return new Matrix4D(new double[,] {
				{ ax.X, ay.X, n.X, 0 }, { ax.Y, ay.Y, n.Y, 0 }, { ax.Z, ay.Z, n.Z, 0 }, { 0, 0, 0, 1 } });
		}
	}

	/// <summary>
	/// An axis-aligned box that grows to take in points; empty until the first point.
	/// </summary>
	public class Bounds3D
	{
		private Point3D _min;
		private Point3D _max;
		private bool _initialized;

		public bool Initialized { get { return _initialized; } }
		public Point3D Corner1 { get { return _min; } }
		public Point3D Corner2 { get { return _max; } }
		public Point3D Center { get { return new Point3D((_min.X + _max.X) / 2, (_min.Y + _max.Y) / 2, (_min.Z + _max.Z) / 2); } }
		public Vector3D Delta { get { return new Vector3D(_max.X - _min.X, _max.Y - _min.Y, _max.Z - _min.Z); } }

		internal void Update(Point3D p)
		{
			if (double.IsNaN(p.X) || double.IsNaN(p.Y) || double.IsNaN(p.Z)
				|| double.IsInfinity(p.X) || double.IsInfinity(p.Y) || double.IsInfinity(p.Z))
			{
				return;
			}
			if (!_initialized)
			{
				_min = p;
				_max = p;
				_initialized = true;
				return;
			}
			_min = new Point3D(System.Math.Min(_min.X, p.X), System.Math.Min(_min.Y, p.Y), System.Math.Min(_min.Z, p.Z));
			_max = new Point3D(System.Math.Max(_max.X, p.X), System.Math.Max(_max.Y, p.Y), System.Math.Max(_max.Z, p.Z));
		}
	}
}
