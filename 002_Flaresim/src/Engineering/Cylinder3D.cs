/*
 * Builds a triangle mesh of a closed cylinder from a length and a diameter, and computes its exact
 * surface area for comparison with the face total. The cylinder's axis runs along +X from the
 * inherited position. Each constructor and each setter stores its inputs and calls CalculateFaces,
 * which clears and refills the inherited point list, index array and face list. The point layout
 * and triangle indexing match ConicFrustum3D with a constant radius, but each triangle lists its
 * vertices in the reverse order.
 */
namespace Flaresim.Engineering
{
	using System;
	using System.Diagnostics;

	/// <summary>
	/// This class inherits from the Solid3D class.  This class represents a 3D cylinder.
	/// </summary>
	public class Cylinder3D : Flaresim.Engineering.Solid3D, ICylinder3D
	{
		/// <summary>
		/// Diameter of every ring; half of it is the radius used for all ring points.
		/// </summary>
		private double mDiameter = Constants.Defines.UNKNOWN;
		/// <summary>
		/// Extent along X; the spacing between rings is this divided by the number of levels.
		/// </summary>
		private double mLength = Constants.Defines.UNKNOWN;

		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D() : base()
		{
			// Zero dimensions still yield a full mesh, with every point at the position.
			mDiameter = 0;
			mLength = 0;	

			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(string Name) : base(Name)
		{
			mDiameter = 0;
			mLength = 0;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(fsePoint Pos) : base(Pos)
		{
			mDiameter = 0;
			mLength = 0;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(fsePoint Pos, string Name) : base(Pos, Name)
		{
			mDiameter = 0;
			mLength = 0;	
			
			CalculateFaces();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(double Length, double Diameter) : base()
		{
			mDiameter = Diameter;
			mLength = Length;	

			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(double Length, double Diameter, string Name) : base(Name)
		{
			mDiameter = Diameter;
			mLength = Length;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(double Length, double Diameter, fsePoint Pos) : base(Pos)
		{
			mDiameter = Diameter;
			mLength = Length;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cylinder3D(double Length, double Diameter, fsePoint Pos, string Name) : base(Pos, Name)
		{
			mDiameter = Diameter;
			mLength = Length;	
			
			CalculateFaces();
		}

		/// <summary>
		/// Diameter.
		/// </summary>
		public double Diameter
		{
			get
			{
				return mDiameter;
			}
			set
			{
				// The value is rounded to single precision before it is stored, then the mesh is
				// rebuilt.
				mDiameter = (float)(value);
				CalculateFaces();
			}
		}

		/// <summary>
		/// Exports basic information of this Cylinder to the Trace file.
		/// </summary>
		public void DumpToTrace()
		{
			base.DumpToTrace();
			string.Format("Length              = {0, 12:0.00000000}", mLength);
			string.Format("Diameter            = {0, 12:0.00000000}", mDiameter);
			string.Format("Actual Surface Area = {0, 12:0.00000000}", this.SurfaceAreaActual());
			string.Format("Face Surface Area   = {0, 12:0.00000000}", this.SurfaceAreaFaces());
			string.Format("Quality             = {0, 12:0.00000000}", this.Quality());
		}

		/// <summary>
		/// Length.
		/// </summary>
		public double Length
		{
			get
			{
				return mLength;
			}
			set
			{
				// Same single-precision rounding and mesh rebuild as Diameter.
				mLength = (float)(value);
				CalculateFaces();
			}
		}
		
		/// <summary>
		/// Calculates and returns the total surface area of this Cylinder.
		/// </summary>
		/// <returns>The total surface area of this Cylinder.</returns>
		public override double SurfaceAreaActual()
		{
			// The side is πDL, plus two end discs of πD²/4 each. Example: diameter 2 and length 3
			// give 6π + 2π = 8π ≈ 25.13.
			return System.Math.PI * mDiameter * mLength  + 0.5 * System.Math.PI * mDiameter * mDiameter;
		}

		protected override void CalculateFaces()
		{
			double AzimAngle;

			double dbxRadialIncre = 0; 
			int ii = 0, iCounter = -1;

			double dbxVerticalIncre = 0;

			int nbxRadialGrid = 0;
			int nbxVerticalGrid = 0;
			
			double dbxRadius = 0;
			double dbxTempY = 0, dbxTempZ = 0; 

			// number of points in circumferance and number of horizontal divisions	

			nbxRadialGrid = mGridResolution[0];
			nbxVerticalGrid = mGridResolution[0];

			// angle between radials
			dbxRadialIncre = (2 * System.Math.PI ) / (double)nbxRadialGrid;
			// With N points per ring the angle step is 2π/N; for example, N = 8 gives 45°.
			dbxRadius = 0.5 * mDiameter;
			
			// vertical length between horizontal levels
			dbxVerticalIncre = mLength / (double)nbxVerticalGrid;

			// Using the points collection, define the faces of the tanks
			iCounter = -1;

			// base left
			double dbxXPosition = mPosition.X;

			// Point layout: index 0 is the near-end centre. Ring k, counting from 0 at the near
			// end up to M levels, holds kN+1 to (k+1)N. The far-end centre is (M+1)N+1. With N = M
			// = 4 that makes 22 points, with the far centre at 21.
			mPoints.Clear();
			mPoints.Add(new fsePoint(dbxXPosition, mPosition.Y, mPosition.Z));
			iCounter++;

			// The first point, at angle 0, lies below the axis in −Z; later points step by
			// dbxRadialIncre towards +Y.
			mPoints.Add(new fsePoint(dbxXPosition, mPosition.Y, mPosition.Z - dbxRadius));
			iCounter++;

			AzimAngle = 0.0;
			for (int i = 0; i < nbxRadialGrid - 1; i++)
			{
				AzimAngle += dbxRadialIncre;
				dbxTempY = mPosition.Y + dbxRadius * System.Math.Sin(AzimAngle);
				dbxTempZ = mPosition.Z - dbxRadius * System.Math.Cos(AzimAngle);
				mPoints.Add(new fsePoint(dbxXPosition, dbxTempY, dbxTempZ));
				iCounter++;
			}
			
			for (int j = 0; j < nbxVerticalGrid; j++)
			{
				// X advances before each ring is placed, so ring j+1 lies at X + (j+1)·L/M and the
				// last ring at X + L, level with the far-end centre.
				dbxXPosition += dbxVerticalIncre;

				// first radial point at 0 degrees
				mPoints.Add(new fsePoint(dbxXPosition, mPosition.Y, mPosition.Z - dbxRadius));
				++iCounter;

				AzimAngle = 0.0;
				for (int i = 0; i < nbxRadialGrid - 1; i++)
				{
					AzimAngle += dbxRadialIncre;
					dbxTempY = mPosition.Y + dbxRadius * System.Math.Sin(AzimAngle);
					dbxTempZ = mPosition.Z + -dbxRadius * System.Math.Cos(AzimAngle);
					mPoints.Add(new fsePoint(dbxXPosition, dbxTempY, dbxTempZ));
					++iCounter;
				}
			}

			// end
			mPoints.Add(new fsePoint(mPosition.X + mLength, mPosition.Y, mPosition.Z));
			++iCounter; 

			// Define the number of Faces or triangles and Points 
			mIndices = new short[3 * (2 * nbxRadialGrid + 2 * nbxRadialGrid * nbxVerticalGrid)];
			// The index array holds three entries per triangle: N triangles for each end fan plus
			// 2N per band between rings, 3(2N + 2NM) in all, or 120 for N = M = 4. The highest
			// index, (M+1)N+1, must fit in a short.
			mFaces.Clear();

			// draw counter to go through faces
			iCounter = 0; 

			// first points and face grid
			for (ii = 1; ii <= nbxRadialGrid; ii++) 
			{
				// Near-end fan, with vertex order (ii+1, 0, ii) and the last triangle wrapping to
				// point 1. N = 4 gives (2,0,1), (3,0,2), (4,0,3) and (1,0,4).
				if (ii != nbxRadialGrid)
				{	
					mIndices[iCounter + 0] = (short)(ii + 1); 
					mIndices[iCounter + 1] = 0;
					mIndices[iCounter + 2] = (short)ii;
				}
				else
				{
					mIndices[iCounter + 0] = 1;
					mIndices[iCounter + 1] = 0;
					mIndices[iCounter + 2] = (short)ii;
				}

				mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter]], 
					this.mPoints[mIndices[iCounter + 1]],
					this.mPoints[mIndices[iCounter + 2]]));	

				// iCounter, reset to 0 before this loop, is the write offset into mIndices and
				// advances three entries per triangle.
				iCounter += 3;
			}
						 
			// middle points and face grid
			for (int j = 0; j < nbxVerticalGrid; j++) 
			{
				for (ii = 1; ii <= nbxRadialGrid; ii++) 
				{
					// Each step makes two triangles for the quad between ring j and ring j+1; the
					// else branch joins each ring's last point to its first. With N = 4 and j = 0,
					// ii = 1 gives (1,5,6) and (6,2,1), and ii = 4 gives (4,8,5) and (5,1,4).
					if (ii != nbxRadialGrid) 
					{
						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + ii);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + nbxRadialGrid + ii);
						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + nbxRadialGrid + 1 + ii);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	
						iCounter+=3;

						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + nbxRadialGrid + ii + 1);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + 1 + ii);
						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + ii);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	

						iCounter+=3;
					}
					else
					{
						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + ii);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + nbxRadialGrid + ii);
						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + ii + 1);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	

						iCounter+=3;

						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + ii + 1);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + 1 + ii - nbxRadialGrid);
						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + ii);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter + 0]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	

						iCounter+=3;
					}
				}
			}

			// base right
			for (ii = 1; ii <= nbxRadialGrid; ii++) 
			{
				// The far-end fan joins ring M to the centre at (M+1)N+1 in the order (ii, centre,
				// ii+1), and the last triangle runs from (M+1)N back to MN+1. With N = M = 4 this
				// gives (17,21,18) through (20,21,17).
				if (ii != nbxRadialGrid) 
				{
					mIndices[iCounter + 0] = (short)(nbxVerticalGrid * nbxRadialGrid + ii);
					mIndices[iCounter + 1] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid + 1);
					mIndices[iCounter + 2] = (short)(nbxVerticalGrid * nbxRadialGrid + ii + 1);
				} 
				else 
				{
					mIndices[iCounter + 0] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid);
					mIndices[iCounter + 1] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid + 1);
					mIndices[iCounter + 2] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid - nbxRadialGrid + 1);
				}
				mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter]], 
					this.mPoints[mIndices[iCounter + 1]],
					this.mPoints[mIndices[iCounter + 2]]));	

				iCounter += 3;
			}
		}
 
	}

}
