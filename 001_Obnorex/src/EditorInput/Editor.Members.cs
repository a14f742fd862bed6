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
      return Select(e => Inside(e.GeometricExtents.MinPoint, box) && Inside(e.GeometricExtents.MaxPoint, box), filter, SelectionMethod.Window);
    }

    public PromptSelectionResult SelectCrossingWindow(Point3d pt1, Point3d pt2, SelectionFilter filter, bool forceSubEntitySelection)
    {
      var rectangle = new Point3dCollection();
      foreach (Point3d corner in Corners(Box(pt1, pt2)))
        rectangle.Add(corner);
      return SelectCrossingPolygon(rectangle, filter);
    }

    // 多角形の中にある図形: 始点が中にあり、線が多角形の辺と交わらない
    public PromptSelectionResult SelectWindowPolygon(Point3dCollection polygon, SelectionFilter filter)
    {
      return Select(e => InPolygon(StartOf(e), polygon) && !Enumerable.Range(0, polygon.Count).Any(i => Hits(e, polygon[i], polygon[(i + 1) % polygon.Count])),
        filter, SelectionMethod.Window);
    }

    // 多角形の中にあるか辺と交わる図形
    public PromptSelectionResult SelectCrossingPolygon(Point3dCollection polygon, SelectionFilter filter)
    {
      return Select(e => InPolygon(StartOf(e), polygon) || Enumerable.Range(0, polygon.Count).Any(i => Hits(e, polygon[i], polygon[(i + 1) % polygon.Count])),
        filter, SelectionMethod.Crossing);
    }

    public PromptSelectionResult SelectFence(Point3dCollection fence, SelectionFilter filter)
    {
      return Select(e => Enumerable.Range(0, Math.Max(0, fence.Count - 1)).Any(i => Hits(e, fence[i], fence[i + 1])), filter, SelectionMethod.Fence);
    }

    // 図形を選ぶ（範囲の無い図形は飛ばす）
    private PromptSelectionResult Select(Func<Entity, bool> test, SelectionFilter filter, SelectionMethod method)
    {
      var found = new List<SelectedObject>();
      foreach (Entity ent in Module1.SpaceEntities())
      {
        if (HasExtents(ent) && test(ent) && MatchesFilter(ent.ObjectId, filter))
          found.Add(new SelectedObject(ent.ObjectId, method, 0));
      }
      if (found.Count == 0)
        return new PromptSelectionResult(PromptStatus.Error, null);
      return new PromptSelectionResult(PromptStatus.OK, new SelectionSetFullyMarshalled(found.ToArray()));
    }

    private static bool HasExtents(Entity ent)
    {
      try
      {
        return ent.GeometricExtents.MinPoint.X <= ent.GeometricExtents.MaxPoint.X;
      }
      catch (Runtime.Exception)
      {
        return false;
      }
    }

    // 線・円弧・円・ポリラインはその線の始点、その他は範囲の角
    private static Point3d StartOf(Entity ent)
    {
      return ent is Curve curve ? curve.StartPoint : ent.GeometricExtents.MinPoint;
    }

    // 線分 ab が図形と交わるか: 線・円弧・円・ポリライン（分解した線分と円弧）はその線と、その他は範囲の箱と
    private static bool Hits(Entity ent, Point3d a, Point3d b)
    {
      if (!(ent is Line || ent is Arc || ent is Circle || ent is Polyline))
        return SegmentHitsBox(a, b, ent.GeometricExtents);
      var pieces = new DBObjectCollection();
      if (ent is Polyline)
        ent.Explode(pieces);
      else
        pieces.Add(ent);
      return pieces.Cast<Curve>().Any(c => c is Line line ? SegmentsCross(a, b, line.StartPoint, line.EndPoint)
        : c is Arc arc ? SegmentHitsArc(a, b, arc.Center, arc.Radius, arc.StartAngle, arc.EndAngle)
        : c is Circle circle && SegmentHitsArc(a, b, circle.Center, circle.Radius, 0, 2 * Math.PI));
    }

    // 線分 ab が円弧（start から反時計回りに end まで）と交わるか
    private static bool SegmentHitsArc(Point3d a, Point3d b, Point3d center, double radius, double start, double end)
    {
      double dx = b.X - a.X, dy = b.Y - a.Y, fx = a.X - center.X, fy = a.Y - center.Y;
      double qa = dx * dx + dy * dy, qb = 2 * (fx * dx + fy * dy), qc = fx * fx + fy * fy - radius * radius;
      double discriminant = qb * qb - 4 * qa * qc;
      if (qa == 0 || discriminant < 0)
        return false;
      double sweep = end - start - 2 * Math.PI * Math.Floor((end - start) / (2 * Math.PI));
      foreach (double t in new[] { (-qb - Math.Sqrt(discriminant)) / (2 * qa), (-qb + Math.Sqrt(discriminant)) / (2 * qa) })
      {
        double angle = Math.Atan2(fy + t * dy, fx + t * dx) - start;
        if (t >= 0 && t <= 1 && (sweep == 0 || angle - 2 * Math.PI * Math.Floor(angle / (2 * Math.PI)) <= sweep))
          return true;
      }
      return false;
    }

    // フィルタ: -4 の組（<AND <OR <XOR <NOT から AND> などまで）と、図形の値との比較（文字列は wcmatch、大文字小文字は区別しない）
    internal static bool MatchesFilter(ObjectId id, SelectionFilter filter)
    {
      if (filter == null)
        return true;
      using (var tr = id.Database.TransactionManager.StartTransaction())
      {
        Entity ent = (Entity)tr.GetObject(id, OpenMode.ForRead);
        int next = 0;
        return MatchesGroup(ent, filter.GetFilter(), ref next, "AND");
      }
    }

    // 組の終わりまでの条件を、組の演算で合わせる
    private static bool MatchesGroup(Entity ent, TypedValue[] values, ref int next, string op)
    {
      var results = new List<bool>();
      while (next < values.Length)
      {
        TypedValue tv = values[next++];
        string text = Convert.ToString(tv.Value, CultureInfo.InvariantCulture).ToUpperInvariant();
        if (tv.TypeCode != -4)
        {
          object value = DxfValue(ent, tv.TypeCode);
          results.Add(value is string s ? Module1.gcutWcMatch(s.ToUpperInvariant(), text)
            : value != null && Convert.ToString(value, CultureInfo.InvariantCulture) == Convert.ToString(tv.Value, CultureInfo.InvariantCulture));
        }
        else if (new[] { "<AND", "<OR", "<XOR", "<NOT" }.Contains(text.Trim()))
          results.Add(MatchesGroup(ent, values, ref next, text.Trim().Substring(1)));
        else if (text.Trim() == op + ">")
          break;
      }
      return op == "OR" ? results.Contains(true) : op == "XOR" ? results.Count(r => r) == 1 : op == "NOT" ? !results.All(r => r) : results.All(r => r);
    }

    // 図形の DXF のグループコードの値（図形に無いコードは null）
    private static object DxfValue(Entity ent, int code)
    {
      switch (code)
      {
        case 0: return Runtime.RXObject.GetClass(ent.GetType()).DxfName;
        case 2: return (ent as BlockReference)?.Name;
        case 6: return ent.Linetype;
        case 8: return ent.Layer;
        case 62: return ent.ColorIndex;
        case 370: return (int)ent.LineWeight;
      }
      return null;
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
      Point3d[] c = Corners(e);
      return Inside(a, e) || Inside(b, e) || Enumerable.Range(0, 4).Any(i => SegmentsCross(a, b, c[i], c[(i + 1) % 4]));
    }

    private static bool SegmentsCross(Point3d a, Point3d b, Point3d c, Point3d d)
    {
      return Cross(a, b, c) * Cross(a, b, d) <= 0 && Cross(c, d, a) * Cross(c, d, b) <= 0;
    }

    private static double Cross(Point3d o, Point3d a, Point3d b)
    {
      return (a.X - o.X) * (b.Y - o.Y) - (a.Y - o.Y) * (b.X - o.X);
    }
  }
}
