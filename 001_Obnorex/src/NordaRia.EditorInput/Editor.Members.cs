using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using NordaRia.DatabaseServices;
using NordaRia.Geometry;

namespace NordaRia.EditorInput
{
  public sealed partial class Editor
  {
    /// <summary>Writes a message on the command line.</summary>
    public void WriteMessage(string message)
    {
      Module1.gcutPrintf(message);
    }

    /// <summary>
    /// Runs a command with its input: the first argument is the command name, the others answer its prompts
    /// (strings, numbers, points and object ids), an empty string being Enter.
    /// </summary>
    public void Command(params object[] parameter)
    {
      if (Module1.gcedCmdS(parameter) != Module1.RTNORM)
        throw new Runtime.Exception(Runtime.ErrorStatus.InvalidInput);
    }

    /// <summary>Gets the pick-first set (the objects selected before the command).</summary>
    public unsafe PromptSelectionResult SelectImplied()
    {
      var selected = Module1.gcedSSGetFirst(mApDoc.GetImpObj());
      if (selected.Count == 0)
        return new PromptSelectionResult(PromptStatus.Error, null);
      return new PromptSelectionResult(PromptStatus.OK, new SelectionSetFullyMarshalled(selected.Select(s => s.Value.HasValue
        ? new PickPointSelectedObject(s.Key, SelectionMethod.PickPoint, 0, new PickPointDescriptor(PickPointKind.InfiniteLine, s.Value.Value, Vector3d.ZAxis))
        : new SelectedObject(s.Key, SelectionMethod.NonGraphical, 0)).ToArray()));
    }

    public unsafe void SetImpliedSelection(SelectionSet selectionSet)
    {
      var selected = new List<KeyValuePair<ObjectId, Point3d?>>();
      if (selectionSet != null)
      {
        foreach (SelectedObject s in selectionSet)
          selected.Add(new KeyValuePair<ObjectId, Point3d?>(s.ObjectId, s is PickPointSelectedObject p ? p.PickPoint.PointOnLine : (Point3d?)null));
      }
      Module1.gcedSSSetFirst(mApDoc.GetImpObj(), selected);
    }

    public PromptSelectionResult SelectWindow(Point3d pt1, Point3d pt2, SelectionFilter filter)
    {
      Extents3d box = Box(pt1, pt2);
      return Select(e => Inside(e.MinPoint, box) && Inside(e.MaxPoint, box), filter, SelectionMethod.Window);
    }

    public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter, bool forceSubEntitySelection)
    {
      Extents3d box = Box(pt1, pt2);
      return Select(e => e.MinPoint.X <= box.MaxPoint.X && e.MaxPoint.X >= box.MinPoint.X && e.MinPoint.Y <= box.MaxPoint.Y && e.MaxPoint.Y >= box.MinPoint.Y,
        filter, SelectionMethod.Crossing);
    }

    public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter)
    {
      return Select(e => Corners(e).All(c => InPolygon(c, polygon)), filter, SelectionMethod.Window);
    }

    public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
    {
      return Select(e => Corners(e).Any(c => InPolygon(c, polygon)) || polygon.Cast<Point3d>().Any(p => Inside(p, e)), filter, SelectionMethod.Crossing);
    }

    public PromptSelectionResult SelectFence(Point3dCollection fence, SelectionFilter filter)
    {
      return Select(e => Enumerable.Range(0, Math.Max(0, fence.Count - 1)).Any(i => SegmentHitsBox(fence[i], fence[i + 1], e)), filter, SelectionMethod.Fence);
    }

    // 図形の範囲で選ぶ（フィルタは DXF の 0 型名と 8 画層）
    private PromptSelectionResult Select(Func<Extents3d, bool> test, SelectionFilter filter, SelectionMethod method)
    {
      var found = new List<SelectedObject>();
      foreach (Entity ent in Module1.SpaceEntities())
      {
        if (test(ent.GeometricExtents) && MatchesFilter(ent.ObjectId, filter))
          found.Add(new SelectedObject(ent.ObjectId, method, 0));
      }
      if (found.Count == 0)
        return new PromptSelectionResult(PromptStatus.Error, null);
      return new PromptSelectionResult(PromptStatus.OK, new SelectionSetFullyMarshalled(found.ToArray()));
    }

    internal static bool MatchesFilter(ObjectId id, SelectionFilter filter)
    {
      if (filter == null)
        return true;
      Entity ent;
      using (var tr = id.Database.TransactionManager.StartTransaction())
        ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
      foreach (TypedValue tv in filter.GetFilter())
      {
        string pattern = Convert.ToString(tv.Value, CultureInfo.InvariantCulture);
        string value = tv.TypeCode == 0 ? Runtime.RXObject.GetClass(ent.GetType()).DxfName : tv.TypeCode == 8 ? ent.Layer : null;
        if (value != null && !pattern.Split(',').Any(p => p.Trim().Equals(value, StringComparison.OrdinalIgnoreCase)))
          return false;
      }
      return true;
    }

    private static Extents3d Box(Point3d pt1, Point3d pt2)
    {
      return new Extents3d(new Point3d(Math.Min(pt1.X, pt2.X), Math.Min(pt1.Y, pt2.Y), 0), new Point3d(Math.Max(pt1.X, pt2.X), Math.Max(pt1.Y, pt2.Y), 0));
    }

    private static bool Inside(Point3d p, Extents3d box)
    {
      return p.X >= box.MinPoint.X && p.X <= box.MaxPoint.X && p.Y >= box.MinPoint.Y && p.Y <= box.MaxPoint.Y;
    }

    private static Point3d[] Corners(Extents3d e)
    {
      return new[] { e.MinPoint, new Point3d(e.MaxPoint.X, e.MinPoint.Y, 0), e.MaxPoint, new Point3d(e.MinPoint.X, e.MaxPoint.Y, 0) };
    }

    private static bool InPolygon(Point3d p, Point3dCollection polygon)
    {
      bool inside = false;
      for (int i = 0, j = polygon.Count - 1; i < polygon.Count; j = i++)
      {
        Point3d a = polygon[i], b = polygon[j];
        if ((a.Y > p.Y) != (b.Y > p.Y) && p.X < (b.X - a.X) * (p.Y - a.Y) / (b.Y - a.Y) + a.X)
          inside = !inside;
      }
      return inside;
    }

    // 線分が箱と交わるか（端点が中にあるか、箱の辺と交差するか）
    private static bool SegmentHitsBox(Point3d a, Point3d b, Extents3d e)
    {
      if (Inside(a, e) || Inside(b, e))
        return true;
      Point3d[] c = Corners(e);
      for (int i = 0; i < 4; i++)
      {
        if (Cross(a, b, c[i]) * Cross(a, b, c[(i + 1) % 4]) <= 0 && Cross(c[i], c[(i + 1) % 4], a) * Cross(c[i], c[(i + 1) % 4], b) <= 0)
          return true;
      }
      return false;
    }

    private static double Cross(Point3d o, Point3d a, Point3d b)
    {
      return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
    }
  }
}
