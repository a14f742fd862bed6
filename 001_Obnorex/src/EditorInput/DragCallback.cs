/*
 * Drag sampling callback given the current point; it may write a new transform back through the
 * ref parameter and returns a SamplerStatus.
 */
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
	public delegate SamplerStatus DragCallback(Point3d current, ref Matrix3d xform);
}
