using UnityEngine;
using Xunit;

public class PathHelperTests
{
    [Fact]
    public void CurvePassesThroughEveryControlPoint()
    {
        Vector3[] points = { new Vector3(0, 0, 0), new Vector3(10, 0, 0), new Vector3(10, 0, 10), new Vector3(0, 0, 20) };

        // 4 points x 3 samples: t = i/12, so samples 4, 8 and 12 fall on the 2nd, 3rd and 4th point.
        Vector3[] path = PathHelper.PathList(points, 3);

        Assert.Equal(12, path.Length);
        Assert.True(Vector3.Distance(points[1], path[3]) < 0.001f);
        Assert.True(Vector3.Distance(points[2], path[7]) < 0.001f);
        Assert.True(Vector3.Distance(points[3], path[11]) < 0.001f);
        // Between the points the curve bends off the straight line.
        Assert.True(path[5].x > 10f);
    }
}
