/*
 * Builds a triangle mesh of a cone frustum from a base diameter, a top diameter and a length, and
 * computes its exact surface area for comparison with the mesh. The frustum's axis runs along +X
 * from the inherited position. Every constructor and every setter stores its inputs and then calls
 * CalculateFaces. That call clears and refills the inherited point list, index array and face
 * list, so those collections always match the current dimensions and grid resolution. Each end
 * disc is a fan of triangles around its centre, and the side is a band of quads, each split into
 * two triangles, between successive rings of points.
 */
namespace Flaresim.Engineering
{
	using System;

	/// <summary>
	/// This class inherits from the Solid3D class.  This class represents a 3D conical frustum.  Conical frustum sounds so official!
	/// </summary>
	public class ConicFrustum3D : Flaresim.Engineering.Solid3D, IConicFrustum3D
	{
 		/// <summary>
 		/// Diameter at the starting end, where X equals the position's X; every constructor
 		/// overwrites the UNKNOWN initializer before the mesh is built.
 		/// </summary>
 		private double mDiameterBase = Constants.Defines.UNKNOWN;
		/// <summary>
		/// Diameter at the far end, at X plus Length; the ring radius steps linearly from half the
		/// base diameter to half this one.
		/// </summary>
		private double mDiameterTop  = Constants.Defines.UNKNOWN;
		/// <summary>
		/// Extent along the X axis; the spacing between rings is this divided by the vertical grid
		/// count.
		/// </summary>
		private double mLength = Constants.Defines.UNKNOWN;

		/// <summary>
		/// Constructor.
		/// </summary>
	public ConicFrustum3D() : base()
		{
			// Zero dimensions still produce a full mesh, with every point collapsed onto the
			// position.
			mDiameterBase = 0;
			mDiameterTop = 0;
			mLength = 0;	

			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(string Name) : base(Name)
		{
			mDiameterBase = 0;
			mDiameterTop = 0;
			mLength = 0;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(fsePoint Pos) : base(Pos)
		{
			mDiameterBase = 0;
			mDiameterTop = 0;
			mLength = 0;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(fsePoint Pos, string Name) : base(Pos, Name)
		{
			mDiameterBase = 0;
			mDiameterTop = 0;
			mLength = 0;	
			
			CalculateFaces();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(double Length, double DiameterBase, double DiameterTop) : base()
		{
			// Dimensions are stored exactly as given here, without the single-precision rounding
			// the setters apply, before the mesh is built from them.
			mDiameterBase = DiameterBase;
			mDiameterTop = DiameterTop;
			mLength = Length;	

			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(double Length, double DiameterBase, double DiameterTop, string Name) : base(Name)
		{
			mDiameterBase = DiameterBase;
			mDiameterTop = DiameterTop;
			mLength = Length;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(double Length, double DiameterBase, double DiameterTop, fsePoint Pos) : base(Pos)
		{
			mDiameterBase = DiameterBase;
			mDiameterTop = DiameterTop;
			mLength = Length;	
			
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public ConicFrustum3D(double Length, double DiameterBase, double DiameterTop, fsePoint Pos, string Name) : base(Pos, Name)
		{
			mDiameterBase = DiameterBase;
			mDiameterTop = DiameterTop;
			mLength = Length;	
			
			CalculateFaces();
		}

		/// <summary>
		/// Base Diameter.
		/// </summary>
		public double DiameterBase
		{
			get
			{
				return mDiameterBase;
			}
			set
			{
				// The value is rounded to single precision before it is stored, so the getter can
				// return a slightly different number; the mesh is then rebuilt from it.
				mDiameterBase = (float)(value);
				CalculateFaces();
			}
		}
		
		/// <summary>
		/// Top Diameter.
		/// </summary>
		public double DiameterTop
		{
			get
			{
				return mDiameterTop;
			}
			set
			{
				// Same single-precision rounding and mesh rebuild as DiameterBase.
				mDiameterTop = (float)(value);
				CalculateFaces();
			}
		}

		/// <summary>
		/// Exports basic information of this Conical Frustum to the Trace file.
		/// </summary>
		public void DumpToTrace()
		{
			base.DumpToTrace();
			string.Format("Length              = {0, 12:0.00000000}", mLength);
			string.Format("Base Diameter       = {0, 12:0.00000000}", mDiameterBase);
			string.Format("Top Diameter        = {0, 12:0.00000000}", mDiameterTop);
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
				// Same single-precision rounding and mesh rebuild as DiameterBase.
				mLength = (float)(value);
				CalculateFaces();
			}
		}
		
		/// <summary>
		/// Calculates and returns the total surface area of this ConicFrustum.
		/// </summary>
		/// <returns>The total surface area of this ConicFrustum.</returns>
		public override double SurfaceAreaActual()
		{
			double dbxSurfaceAreaBase = 0, dbxSurfaceAreaTop = 0, dbxSurfaceAreaSide = 0, dbxTemp = 0;
			double dbxSurfaceArea;

			try
			{
				// Each end disc contributes π d²/4, and the side is π (rBase + rTop) times the
				// slant height sqrt(L² + (rBase − rTop)²), where dbxTemp is rBase − rTop. Example:
				// base 2, top 2 and length 3 give π + π + 6π = 8π ≈ 25.13.
				dbxSurfaceAreaBase = 0.25 * System.Math.PI * mDiameterBase * mDiameterBase;
				dbxSurfaceAreaTop = 0.25 * System.Math.PI * mDiameterTop * mDiameterTop;
				dbxTemp = 0.5 * (mDiameterBase - mDiameterTop);
				dbxSurfaceAreaSide = 0.5 * System.Math.PI * (mDiameterBase + mDiameterTop) * System.Math.Sqrt(mLength * mLength + dbxTemp * dbxTemp);
				dbxSurfaceArea = dbxSurfaceAreaBase + dbxSurfaceAreaTop + dbxSurfaceAreaSide;
			}
				
			catch(Exception)
			{
				// Any exception during the arithmetic yields the UNKNOWN sentinel instead of a
				// number.
				return Constants.Defines.UNKNOWN;
			}

			return dbxSurfaceArea;
		}

		protected override void CalculateFaces()
		{
			double AzimAngle;

			double dbxRadialIncre = 0; 
			int ii = 0, iCounter = -1;

			double dbxVerticalIncre = 0;

			int nbxRadialGrid = 0; 
			int nbxVerticalGrid = 0;
			
			double dbxTempY = 0, dbxTempZ = 0; 

			double dbxRadius = 0;
			double dbxRadiusIncre = 0;


			// number of points in circumferance and number of horizontal divisions	

			nbxRadialGrid =  mGridResolution[0];
			// Index 1 of the grid resolution gives the number of rings after the base ring, and
			// index 0 gives the points per ring.
			nbxVerticalGrid = mGridResolution[1];

			// angle between radials
			dbxRadialIncre = (2 * System.Math.PI ) / (double)nbxRadialGrid; 
			// The radius starts at the base and changes by dbxRadiusIncre per ring, so the last
			// ring lands on the top radius. Example: base 4, top 2 and four levels give radii 2,
			// 1.75, 1.5, 1.25 and 1.0.
			dbxRadius = 0.5 * mDiameterBase;
			dbxRadiusIncre = (0.5 * mDiameterTop - dbxRadius) / nbxVerticalGrid;
			
			// vertical length between horizontal levels
			dbxVerticalIncre = (mLength) / (double)nbxVerticalGrid;

			// Using the points collection, define the faces of the tanks
			iCounter = -1;

			// base left
			double dbxXPosition = mPosition.X;

			// Point layout with N points per ring and M levels: index 0 is the base centre. Ring
			// k, counting from 0 at the base up to M, holds indices kN+1 to (k+1)N. The far-end
			// centre is the last index, (M+1)N+1. The triangle indices below depend on this order.
			mPoints.Clear();
			mPoints.Add(new fsePoint(dbxXPosition, mPosition.Y, mPosition.Z));
			++iCounter;

			// The first ring point sits at angle 0, straight below the axis in −Z; the loop adds
			// the other N−1 points in 2π/N steps, rotating towards +Y.
			mPoints.Add(new fsePoint(dbxXPosition, mPosition.Y, mPosition.Z - dbxRadius));
			++iCounter;

			AzimAngle = 0.0;
			dbxTempY = dbxRadius;

			for (int i = 0; i < nbxRadialGrid - 1; i++)
			{
				AzimAngle += dbxRadialIncre;

				dbxTempY = mPosition.Y + dbxRadius * System.Math.Sin(AzimAngle);
				dbxTempZ = (mPosition.Z - dbxRadius * System.Math.Cos(AzimAngle));

				mPoints.Add(new fsePoint(dbxXPosition, dbxTempY, dbxTempZ));
				iCounter++;
			}
			
			for (int j = 0; j < nbxVerticalGrid; j++)
			{
				// The radius for ring j+1 is recomputed from the base radius rather than
				// accumulated, so rounding does not build up from ring to ring.
				dbxRadius = 0.5 * mDiameterBase + dbxRadiusIncre * (j + 1); 

				// X advances before the ring is placed, so ring j+1 lies at X + (j+1)·L/M and the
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
					dbxTempZ = (mPosition.Z + -dbxRadius * System.Math.Cos(AzimAngle));

					mPoints.Add(new fsePoint(dbxXPosition, dbxTempY, dbxTempZ));
					++iCounter;
				}
			}

			// end
			mPoints.Add(new fsePoint(mPosition.X + mLength, mPosition.Y, mPosition.Z));
			++iCounter; 

			// Define the number of Faces or triangles and Points 
			mIndices = new short[3 * (2 * nbxRadialGrid + 2 * nbxRadialGrid * nbxVerticalGrid)];
			// The index array holds three entries per triangle: N triangles for each end fan and
			// 2N for each of the M bands, 3(2N + 2NM) entries in all, which the three loops fill
			// exactly. The highest index, (M+1)N+1, must fit in a short.
			mFaces.Clear();

			// draw counter to go through faces
			iCounter = 0; 

			// first points and face grid
			for (ii = 1; ii <= nbxRadialGrid; ii++) 
			{
				// Base fan: triangle ii joins ring point ii, the centre and point ii+1, and the
				// last one wraps back to point 1. With N = 4 the triangles are (1,0,2), (2,0,3),
				// (3,0,4) and (4,0,1).
				if (ii != nbxRadialGrid)
				{	
					mIndices[iCounter + 2] = (short)(ii + 1); 
					mIndices[iCounter + 1] = 0;
					mIndices[iCounter + 0] = (short)ii;
				}
				else
				{
					mIndices[iCounter + 2] = 1;
					mIndices[iCounter + 1] = 0;
					mIndices[iCounter + 0] = (short)ii;
				}
				mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter + 0]], 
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
					// Each step splits the quad between points ii and ii+1 of ring j and the same
					// points of ring j+1 into two triangles; the else branch closes the seam by
					// pairing the ring's last point with its first. Example with N = 4 and j = 0:
					// ii = 1 gives (6,5,1) and (1,2,6), and ii = 4 gives (5,8,4) and (4,1,5).
					if (ii != nbxRadialGrid) 
					{
						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + ii);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + nbxRadialGrid + ii);
						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + nbxRadialGrid + 1 + ii);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter + 0]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	

						iCounter+=3;

						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + nbxRadialGrid + ii + 1);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + 1 + ii);
						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + ii);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter + 0]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	

						iCounter+=3;

					}
					else
					{
						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + ii);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + nbxRadialGrid + ii);
						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + ii + 1);

						mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter + 0]], 
							this.mPoints[mIndices[iCounter + 1]],
							this.mPoints[mIndices[iCounter + 2]]));	

						iCounter+=3;

						mIndices[iCounter + 2] = (short)(j * nbxRadialGrid + ii + 1);
						mIndices[iCounter + 1] = (short)(j * nbxRadialGrid + 1 + ii - nbxRadialGrid);
						mIndices[iCounter + 0] = (short)(j * nbxRadialGrid + ii);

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
				// Far-end fan: ring M, which holds MN+1 to (M+1)N, is joined to the centre at
				// (M+1)N+1, with each triangle's vertex order reversed relative to the base fan.
				// The last triangle wraps from point (M+1)N back to MN+1.
				if (ii != nbxRadialGrid) 
				{
					mIndices[iCounter + 2] = (short)(nbxVerticalGrid * nbxRadialGrid + ii);
					mIndices[iCounter + 1] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid + 1);
					mIndices[iCounter + 0] = (short)(nbxVerticalGrid * nbxRadialGrid + ii + 1);
				} 
				else 
				{
					mIndices[iCounter + 2] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid);
					mIndices[iCounter + 1] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid + 1);
					mIndices[iCounter + 0] = (short)((nbxVerticalGrid + 1) * nbxRadialGrid - nbxRadialGrid + 1);
				}
				mFaces.Add(new Face3D(this.mPoints[mIndices[iCounter + 0]], 
					this.mPoints[mIndices[iCounter + 1]],
					this.mPoints[mIndices[iCounter + 2]]));	

				iCounter += 3;
			}
		}

	}
}
