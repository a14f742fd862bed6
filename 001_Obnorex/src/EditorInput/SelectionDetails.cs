/*
 * Holds a transform and container ids for a selection. Its text is the matrix followed by each id,
 * all inside parentheses.
 */
using System;
using System.Text;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public class SelectionDetails
	{
		private Matrix3d mMat;

		private ObjectId[] mContainers;

		public ObjectId[] GetContainers()
		{
			return mContainers;
		}

		public override string ToString()
		{
			return ToString(null);
		}

		public string ToString(IFormatProvider provider)
		{
			StringBuilder stringBuilder = new StringBuilder();
			stringBuilder.AppendFormat("({0}", mMat);
			int num = 0;
			ObjectId[] array = mContainers;
			// A null container array skips the loop, which gives only the opening parenthesis, the
			// matrix and the closing parenthesis. Ids are added with no separator between them.
			while (array != null && num < array.Length)
			{
				stringBuilder.AppendFormat("{0}", array[num]);
				num++;
				array = mContainers;
			}
			stringBuilder.Append(")");
			return stringBuilder.ToString();
		}

		public Matrix3d Transform => mMat;
	}
}
