/*
 * Builds an eight-point, twelve-triangle mesh of an axis-aligned cube with edge Length, and gives
 * its exact area 6L² for comparison with the face total. Each constructor and the Length setter
 * store the edge and call CalculateFaces, which clears and refills the inherited point list, index
 * array and face list. The bottom square lies in the plane Y = 0, centred on the position's X in X
 * and on the position's Y in Z. The top square sits Length above it in Y.
 */
namespace Flaresim.Engineering
{
	/// <summary>
	/// This class inherits from the Solid3D class.  This class represents a 3D Cube.
	/// </summary>
	public class Cube3D : Flaresim.Engineering.Solid3D, Flaresim.Engineering.ICube3D
	{
		/// <summary>
		/// Edge length; zero collapses every point onto the bottom centre.
		/// </summary>
		private double mLength; 
	
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D() : base()
		{
			mLength = 0;
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(string Name) : base(Name)
		{
			mLength = 0;
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(fsePoint Pos) : base(Pos)
		{
			mLength = 0;
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(fsePoint Pos, string Name) : base(Pos, Name)
		{
			mLength = 0;
			CalculateFaces();
		}

		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(double Length) 
		{ 
			mLength = Length;
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(double Length, string Name) : base(Name)
		{ 
			mLength = Length;
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(double Length, fsePoint Pos) : base(Pos)
		{ 
			mLength = Length;
			CalculateFaces();
		}
		
		/// <summary>
		/// Constructor.
		/// </summary>
		public Cube3D(double Length, fsePoint Pos, string Name) : base(Pos, Name)
		{
			mLength = Length;
			CalculateFaces();
		}

		/// <summary>
		/// Exports basic information of this Cube to the Trace file.
		/// </summary>
		public void DumpToTrace()
		{
			base.DumpToTrace();
			string.Format("Length              = {0, 12:0.00000000}", mLength);
			string.Format("Actual Surface Area = {0, 12:0.00000000}", this.SurfaceAreaActual());
			string.Format("Face Surface Area   = {0, 12:0.00000000}", this.SurfaceAreaFaces());
			string.Format("Quality             = {0, 12:0.00000000}", this.Quality());
		}

		/// <summary>
		/// Length (x direction).
		/// </summary>
		public double Length
		{
			get
			{
				return mLength;
			}
			set
			{
				// The value is rounded to single precision before it is stored, then the mesh is
				// rebuilt.
				mLength = (float)(value);
				CalculateFaces();
			}
		}
		
		/// <summary>
		/// Calculates and returns the total surface area of this Cube.
		/// </summary>
		/// <returns>The total surface area of this Cube.</returns>
		public override double SurfaceAreaActual()
		{
			// Example: edge 2 gives 6 × 4 = 24.
			return 6.0 * mLength * mLength;
		}

		protected override void CalculateFaces()
		{
			// Points 0 to 3 are the bottom corners in the order (−X,−Z), (−X,+Z), (+X,+Z), (+X,−Z)
			// around the centre. Points 4 to 7 repeat them raised by Length in Y, so point k+4
			// sits directly above point k.
			mPoints.Clear();
			mPoints.Add(new fsePoint(mPosition.X - 0.5 * Length, 0, mPosition.Y - 0.5 * Length));
			mPoints.Add(new fsePoint(mPosition.X - 0.5 * Length, 0, mPosition.Y + 0.5 * Length));
			mPoints.Add(new fsePoint(mPosition.X + 0.5 * Length, 0, mPosition.Y + 0.5 * Length));
			mPoints.Add(new fsePoint(mPosition.X + 0.5 * Length, 0, mPosition.Y - 0.5 * Length));
			mPoints.Add(new fsePoint(mPoints[0].X, mPoints[0].Y + mLength, mPoints[0].Z));
			mPoints.Add(new fsePoint(mPoints[1].X, mPoints[1].Y + mLength, mPoints[1].Z));
			mPoints.Add(new fsePoint(mPoints[2].X, mPoints[2].Y + mLength, mPoints[2].Z));
			mPoints.Add(new fsePoint(mPoints[3].X, mPoints[3].Y + mLength, mPoints[3].Z));

			// Two triangles per side at three indices each gives 36 entries; each Face3D is built
			// from the three indices just written.
			mIndices = new short[36];
		
			mFaces.Clear();
			// Bottom square, split along the diagonal from point 1 to point 3.
			mIndices[0] = 1;
			mIndices[1] = 0;
			mIndices[2] = 3;
			mFaces.Add(new Face3D(mPoints[mIndices[0]], mPoints[mIndices[1]], mPoints[mIndices[2]]));

			mIndices[3] = 3;
			mIndices[4] = 2;
			mIndices[5] = 1;
			mFaces.Add(new Face3D(mPoints[mIndices[3]], mPoints[mIndices[4]], mPoints[mIndices[5]]));

			// Side at −X, using points 0, 1, 4 and 5.
			mIndices[6] = 1;
			mIndices[7] = 5;
			mIndices[8] = 4;
			mFaces.Add(new Face3D(mPoints[mIndices[6]], mPoints[mIndices[7]], mPoints[mIndices[8]]));

			mIndices[9] = 4;
			mIndices[10] = 0;
			mIndices[11] = 1;
			mFaces.Add(new Face3D(mPoints[mIndices[9]], mPoints[mIndices[10]], mPoints[mIndices[11]]));

			// Side at +Z, using points 1, 2, 5 and 6.
			mIndices[12] = 2;
			mIndices[13] = 6;
			mIndices[14] = 5;
			mFaces.Add(new Face3D(mPoints[mIndices[12]], mPoints[mIndices[13]], mPoints[mIndices[14]]));

			mIndices[15] = 5;
			mIndices[16] = 1;
			mIndices[17] = 2;
			mFaces.Add(new Face3D(mPoints[mIndices[15]], mPoints[mIndices[16]], mPoints[mIndices[17]]));

			// Side at +X, using points 2, 3, 6 and 7.
			mIndices[18] = 7;
			mIndices[19] = 6;
			mIndices[20] = 2;
			mFaces.Add(new Face3D(mPoints[mIndices[18]], mPoints[mIndices[19]], mPoints[mIndices[20]]));

			mIndices[21] = 2;
			mIndices[22] = 3;
			mIndices[23] = 7;
			mFaces.Add(new Face3D(mPoints[mIndices[21]], mPoints[mIndices[22]], mPoints[mIndices[23]]));

			// Side at −Z, using points 0, 3, 4 and 7.
			mIndices[24] = 4;
			mIndices[25] = 7;
			mIndices[26] = 3;
			mFaces.Add(new Face3D(mPoints[mIndices[24]], mPoints[mIndices[25]], mPoints[mIndices[26]]));

			mIndices[27] = 3;
			mIndices[28] = 0;
			mIndices[29] = 4;
			mFaces.Add(new Face3D(mPoints[mIndices[27]], mPoints[mIndices[28]], mPoints[mIndices[29]]));

			// Top square, using points 4 to 7.
			mIndices[30] = 5;
			mIndices[31] = 6;
			mIndices[32] = 7;
			mFaces.Add(new Face3D(mPoints[mIndices[30]], mPoints[mIndices[31]], mPoints[mIndices[32]]));

			mIndices[33] = 7;
			mIndices[34] = 4;
			mIndices[35] = 5;
			mFaces.Add(new Face3D(mPoints[mIndices[33]], mPoints[mIndices[34]], mPoints[mIndices[35]]));
		}
	}

}
