// Stand-in for WPF's 3-D math (System.Windows.Media.Media3D in PresentationCore, which Mono lacks): own code,
// only the members the program calls. WPF conventions: row vectors (p' = p * M, offsets in the fourth row),
// rotation angles in degrees, a new Matrix3D is the identity.
using System;

namespace System.Windows.Media.Media3D
{
	public struct Vector3D
	{
		private double _x, _y, _z;

		public Vector3D(double x, double y, double z)
		{
			_x = x; _y = y; _z = z;
		}

		public double X { get { return _x; } set { _x = value; } }
		public double Y { get { return _y; } set { _y = value; } }
		public double Z { get { return _z; } set { _z = value; } }

		public double LengthSquared { get { return _x * _x + _y * _y + _z * _z; } }
		public double Length { get { return Math.Sqrt(LengthSquared); } }

		// A zero vector gives NaN components, as 0/0 does.
		public void Normalize()
		{
			// Huge components overflow LengthSquared to infinity and normalise to zeros here; WPF
			// divides by the largest component first to avoid that.
			double l = Length;
			_x /= l; _y /= l; _z /= l;
		}

		public static double DotProduct(Vector3D a, Vector3D b)
		{
			return a._x * b._x + a._y * b._y + a._z * b._z;
		}

		public static Vector3D CrossProduct(Vector3D a, Vector3D b)
		{
			return new Vector3D(a._y * b._z - a._z * b._y, a._z * b._x - a._x * b._z, a._x * b._y - a._y * b._x);
		}

		public static Vector3D Subtract(Vector3D a, Vector3D b)
		{
			return new Vector3D(a._x - b._x, a._y - b._y, a._z - b._z);
		}

		public static explicit operator Point3D(Vector3D v) { return new Point3D(v._x, v._y, v._z); }
	}

	public struct Point3D
	{
		private double _x, _y, _z;

		public Point3D(double x, double y, double z)
		{
			_x = x; _y = y; _z = z;
		}

		public double X { get { return _x; } set { _x = value; } }
		public double Y { get { return _y; } set { _y = value; } }
		public double Z { get { return _z; } set { _z = value; } }

		public static Vector3D Subtract(Point3D a, Point3D b)
		{
			return new Vector3D(a._x - b._x, a._y - b._y, a._z - b._z);
		}

		public static Point3D operator *(Point3D p, Matrix3D m) { return m.Transform(p); }

		public static explicit operator Vector3D(Point3D p) { return new Vector3D(p._x, p._y, p._z); }
	}

	public struct Quaternion
	{
		private double _x, _y, _z, _w;

		// A rotation of angleInDegrees about axis (right-handed); the axis must not be zero.
		public Quaternion(Vector3D axisOfRotation, double angleInDegrees)
		{
			double l = axisOfRotation.Length;
			if (l == 0)
			{
				throw new InvalidOperationException("The axis of rotation has zero length.");
			}
			double half = angleInDegrees * Math.PI / 360.0;
			double s = Math.Sin(half) / l;
			_x = axisOfRotation.X * s;
			_y = axisOfRotation.Y * s;
			_z = axisOfRotation.Z * s;
			_w = Math.Cos(half);
		}

		internal double X { get { return _x; } }
		internal double Y { get { return _y; } }
		internal double Z { get { return _z; } }
		internal double W { get { return _w; } }
	}

	public struct Matrix3D
	{
		// The diagonal is kept as its difference from 1, so that default(Matrix3D) is the identity.
		private double _d11, _m12, _m13, _m14;
		private double _m21, _d22, _m23, _m24;
		private double _m31, _m32, _d33, _m34;
		private double _offsetX, _offsetY, _offsetZ, _d44;

		private double M11 { get { return _d11 + 1; } set { _d11 = value - 1; } }
		private double M12 { get { return _m12; } set { _m12 = value; } }
		private double M13 { get { return _m13; } set { _m13 = value; } }
		private double M14 { get { return _m14; } set { _m14 = value; } }
		private double M21 { get { return _m21; } set { _m21 = value; } }
		private double M22 { get { return _d22 + 1; } set { _d22 = value - 1; } }
		private double M23 { get { return _m23; } set { _m23 = value; } }
		private double M24 { get { return _m24; } set { _m24 = value; } }
		private double M31 { get { return _m31; } set { _m31 = value; } }
		private double M32 { get { return _m32; } set { _m32 = value; } }
		private double M33 { get { return _d33 + 1; } set { _d33 = value - 1; } }
		private double M34 { get { return _m34; } set { _m34 = value; } }
		public double OffsetX { get { return _offsetX; } set { _offsetX = value; } }
		public double OffsetY { get { return _offsetY; } set { _offsetY = value; } }
		public double OffsetZ { get { return _offsetZ; } set { _offsetZ = value; } }
		private double M44 { get { return _d44 + 1; } set { _d44 = value - 1; } }

		public void SetIdentity()
		{
			this = new Matrix3D();
		}

		// Appends the rotation: points are transformed by this matrix first, then rotated about the origin.
		public void Rotate(Quaternion q)
		{
			this = Multiply(this, RotationMatrix(q, new Point3D()));
		}

		// Appends the rotation about the given centre.
		public void RotateAt(Quaternion q, Point3D center)
		{
			this = Multiply(this, RotationMatrix(q, center));
		}

		internal Point3D Transform(Point3D p)
		{
			double x = p.X * M11 + p.Y * M21 + p.Z * M31 + OffsetX;
			double y = p.X * M12 + p.Y * M22 + p.Z * M32 + OffsetY;
			double z = p.X * M13 + p.Y * M23 + p.Z * M33 + OffsetZ;
			double w = p.X * M14 + p.Y * M24 + p.Z * M34 + M44;
			if (w != 1.0)
			{
				x /= w; y /= w; z /= w;
			}
			return new Point3D(x, y, z);
		}

		private static Matrix3D Multiply(Matrix3D a, Matrix3D b)
		{
			double[,] A = a.ToArray(), B = b.ToArray(), C = new double[4, 4];
			for (int i = 0; i < 4; i++)
				for (int j = 0; j < 4; j++)
					for (int k = 0; k < 4; k++)
						C[i, j] += A[i, k] * B[k, j];
			return FromArray(C);
		}

		private double[,] ToArray()
		{
			return new double[,] {
				{ M11, M12, M13, M14 },
				{ M21, M22, M23, M24 },
				{ M31, M32, M33, M34 },
				{ OffsetX, OffsetY, OffsetZ, M44 } };
		}

		private static Matrix3D FromArray(double[,] a)
		{
			Matrix3D m = new Matrix3D();
			m.M11 = a[0, 0]; m.M12 = a[0, 1]; m.M13 = a[0, 2]; m.M14 = a[0, 3];
			m.M21 = a[1, 0]; m.M22 = a[1, 1]; m.M23 = a[1, 2]; m.M24 = a[1, 3];
			m.M31 = a[2, 0]; m.M32 = a[2, 1]; m.M33 = a[2, 2]; m.M34 = a[2, 3];
			m.OffsetX = a[3, 0]; m.OffsetY = a[3, 1]; m.OffsetZ = a[3, 2]; m.M44 = a[3, 3];
			return m;
		}

		// Rotation for row vectors: (p - center) * R + center.
		private static Matrix3D RotationMatrix(Quaternion q, Point3D c)
		{
			double x = q.X, y = q.Y, z = q.Z, w = q.W;
			Matrix3D r = new Matrix3D();
			r.M11 = 1 - 2 * (y * y + z * z); r.M12 = 2 * (x * y + w * z); r.M13 = 2 * (x * z - w * y);
			r.M21 = 2 * (x * y - w * z); r.M22 = 1 - 2 * (x * x + z * z); r.M23 = 2 * (y * z + w * x);
			r.M31 = 2 * (x * z + w * y); r.M32 = 2 * (y * z - w * x); r.M33 = 1 - 2 * (x * x + y * y);
			r.OffsetX = c.X - (c.X * r.M11 + c.Y * r.M21 + c.Z * r.M31);
			r.OffsetY = c.Y - (c.X * r.M12 + c.Y * r.M22 + c.Z * r.M32);
			r.OffsetZ = c.Z - (c.X * r.M13 + c.Y * r.M23 + c.Z * r.M33);
			return r;
		}
	}
}
