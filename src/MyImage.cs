/*
 * An Image whose raycast hit test is limited to the polygon of a PolygonCollider2D on the same
 * object, so UI clicks register only inside that shape.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 实现带触控范围设置的UnityGUI
/// </summary>
public class MyImage : Image {

    PolygonCollider2D collider;
	void Awake()
    {
        // Cached once here; IsRaycastLocationValid needs the collider to be present.
        collider = this.GetComponent<PolygonCollider2D>();
    }

    public override bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        return ContainsPoint(collider.points, sp);
    }
    
    /// <summary>
    /// 判断UI组件碰撞范围
    /// </summary>
    /// <param name="polyPoints">poi.</param>
    /// <param name="p">P.</param>
    private bool ContainsPoint(Vector2[] polyPoints, Vector2 p)
    {
        var j = polyPoints.Length - 1;
        var inside = false;
        for (var k = 0; k < polyPoints.Length; k++)
        {
            // Each vertex is shifted by the transform position before the test, so sp is compared
            // against offset points.
            polyPoints[k].x += this.transform.position.x;
            polyPoints[k].y += this.transform.position.y;
        }
        // Even-odd ray test: each edge that straddles p.y and crosses the horizontal line to the
        // right of p flips inside, and an odd count means p is inside.
        for (var i = 0; i < polyPoints.Length; j = i++)
        {
            // The straddle check makes the two y values differ, so the division below never
            // divides by zero.
            if (((polyPoints[i].y <= p.y && p.y < polyPoints[j].y) ||
                (polyPoints[j].y <= p.y && p.y < polyPoints[i].y)) &&
                (p.x < (polyPoints[j].x - polyPoints[i].x) * (p.y - polyPoints[i].y) / (polyPoints[j].y - polyPoints[i].y) + polyPoints[i].x))
                inside = !inside;
        }
        return inside;
    }
}
