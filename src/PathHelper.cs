/*
 * Builds a smooth Catmull-Rom curve through a list of points. PathList adds an extra point at each
 * end through PathControlPointGenerator, then samples Interp at evenly spaced parameters up to 1;
 * Draw can show the result as red debug lines.
 */
using UnityEngine;

public class PathHelper {
	// 返回Catmull-Rom样条曲线，使用中心点的列表生成平滑的线条节点之间的差距。
	// controlPoints: 控制点是曲线坐标的中心。
	// pointsPerSegment: 每个段落的约定点数。
	public static Vector3[] PathList( Vector3[] controlPoints , int pointsPerSegment )
	{
		Vector3[] path = PathControlPointGenerator(controlPoints);
		
		// With 4 control points and 10 per segment this gives 40 samples at t = 1/40 up to 1. t =
		// 0 is never sampled, so the output does not contain the first control point but does
		// contain the last.
		int pointCount = controlPoints.Length * pointsPerSegment;
		
		Vector3[] c = new Vector3[pointCount];
		
		for( int i = 1; i <= pointCount; i++ )
		{
			float t = (float)i / (float)pointCount;
			
			c[i-1] = Interp(path, t);
		}
		return c;
	}
	
	private static Vector3[] PathControlPointGenerator(Vector3[] points)
	{
		Vector3[] suppliedPath = points;
		
		//Create an array
		Vector3[] path;
		
		int SECTIONS_TO_INTERPOLATE_THROUGH = 2;
		path = new Vector3[suppliedPath.Length + SECTIONS_TO_INTERPOLATE_THROUGH];
		System.Array.Copy(suppliedPath,0,path,1,suppliedPath.Length);
		
		// The added end points continue the first and last step outward; for example, points
		// (0,0,0) and (1,0,0) give a front point of (-1,0,0).
		path[0] = path[1] + (path[1] - path[2]);
		path[path.Length -1] = path[path.Length - 2] + (path[path.Length -2] - path[path.Length - 3]);
		
		//Is it a loop
		if (path[1] == path[path.Length-2])
		{
			Vector3[] loopPath = new Vector3[path.Length];
			System.Array.Copy(path,loopPath,path.Length);
			loopPath[0] = loopPath[loopPath.Length-3];
			loopPath[loopPath.Length-1] = loopPath[2];
			path = new Vector3[loopPath.Length];
			System.Array.Copy(loopPath,path,loopPath.Length);
		}	
		
		return path;
	}
	
	private static Vector3 Interp(Vector3[] points, float t)
	{
		int numSections = points.Length - 3;
		
		// t = 1 would give section numSections, one past the last; Min keeps it on the last
		// section with u = 1, which returns that section's end point.
		int currPt = Mathf.Min( Mathf.FloorToInt(t * numSections ), numSections -1);
		float u = t * numSections - currPt;
		
		Vector3 p0 = points[currPt];
		Vector3 p1 = points[currPt + 1];
		Vector3 p2 = points[currPt + 2];
		Vector3 p3 = points[currPt + 3];
		
		return 0.5f * ((-p0 + 3f * p1 - 3f * p2 + p3) * (u * u * u) + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u) + (-p0 + p2) * u + 2f * p1);
	}
	
	// 函数用于调试 ( 其实可以没有 )
	public static void Draw( Vector3[] points )
	{
		Vector3 prevPoint = points[0];
		
		for (int i = 1; i < points.Length; i++) {
			Vector3 currPoint = points[i];
			Debug.DrawLine(prevPoint, currPoint, Color.red);
			prevPoint = currPoint;
		}
	}
}
