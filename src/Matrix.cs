using System;

namespace DSMReferenceApp
{
	/// <summary>
	/// Dense float matrix; c is public and indexed as [row, column].
	/// </summary>
	public class Matrix
	{
		//We will need storage. THis is it.
		public float[,] c;//Represents the cells of the matrix 

		/// <summary>
		/// Nrows and Ncols are public setters and are not tied to the size of c, so changing them
		/// does not resize the storage.
		/// </summary>
		public int Nrows { get; set; }//Number of rows
		public int Ncols { get; set; }//Number of Columns

		public Matrix(int m, int n)//Constructor for the matrix 
		{
			c = new float[m, n];

			this.Nrows = m;
			this.Ncols = n;

			//We still need to fill the matrix with zeros to begin with 
			for (int r = 0; r < m; r++)
				for (int col = 0; col < n; col++)
					c[r, col] = 0;

		}//matrix constructor


		/// <summary>
		/// The result is Nrows of a by Ncols of b. A mismatch in the inner dimension throws before
		/// any allocation.
		/// </summary>
		public static Matrix Multiply(Matrix a, Matrix b)//matrix mutliplication
		{
			if (a.Ncols != b.Nrows)
				throw new InvalidOperationException("Matrix size mismatch");
			Matrix M = new Matrix(a.Nrows, b.Ncols);
			for (int i = 0; i < a.Nrows; ++i)
				for (int j = 0; j < b.Ncols; ++j)
				{
					float s = 0.0f;
					for (int k = 0; k < a.Ncols; ++k)
						s += a.c[i, k] * b.c[k, j];
					M.c[i, j] = s;
				}
			return M;
		}// end Multiply(Matrix, Matrix)


		/// <summary>
		/// Returns a new matrix; a is not changed.
		/// </summary>
		public static Matrix Transpose(Matrix a)//This method transposes column with rows.
		{
			Matrix t = new Matrix(a.Ncols, a.Nrows);
			for (int i = 0; i < a.Nrows; ++i)
				for (int j = 0; j < a.Ncols; j++)
					t.c[j, i] = a.c[i, j];
			return t;
		}// end Transpose(Matrix)

	}//Matrix class
}//NameSpace
