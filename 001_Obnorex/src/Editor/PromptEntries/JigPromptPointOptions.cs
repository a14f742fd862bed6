using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public sealed class JigPromptPointOptions : JigPromptGeometryOptions
	{
		public Point3d DefaultValue
		{
			get
			{
				return (Point3d)this.DefaultValueWorker;
			}

			set
			{
				this.DefaultValueWorker = value;
			}
		}
	}
}
