/*
 * Outlines this object's 2D collider as an editor gizmo in m_Color: OnEnable caches a
 * BoxCollider2D, or failing that a CircleCollider2D, and OnDrawGizmos draws it in the object's
 * local space so its transform applies.
 */
using UnityEngine;
using ZendaRa.StrategyGameKit;
public class DamageBoxGizmo : MonoBehaviour
{
    public Color m_Color = Color.red;
    private BoxCollider2D boxCollider2D;
    private CircleCollider2D circleCollider2D;
    private bool isBoxCollider;
    private Vector2 size;
    private Vector2 offset;
    private Vector3 beginPoint, endPoint;

    /// <summary>
    /// With neither collider present, isBoxCollider stays false and circleCollider2D stays null, so
    /// OnDrawGizmos draws nothing.
    /// </summary>
    void OnEnable()
    {
        if (transform.HasComponent<BoxCollider2D>())
        {
            boxCollider2D = this.GetComponent<BoxCollider2D>();
            isBoxCollider = true;
        }
        else if (transform.HasComponent<CircleCollider2D>())
        {
            circleCollider2D = this.GetComponent<CircleCollider2D>();
            isBoxCollider = false;
        }
    }

    void OnDrawGizmos()
    {
        // Gizmos.matrix and Gizmos.color are global to all gizmo drawing, so both are saved here
        // and restored at the end.
        Matrix4x4 temp = Gizmos.matrix;
        Gizmos.matrix = transform.localToWorldMatrix;
        Color tempCol = Gizmos.color;
        Gizmos.color = m_Color;
        if (isBoxCollider)
        {
            size = boxCollider2D.size;
            offset = boxCollider2D.offset;
            // Corners run bottom-left, bottom-right, top-right, top-left: size (2,1) at offset
            // (0,0) gives (-1,-0.5), (1,-0.5), (1,0.5), (-1,0.5).
            beginPoint = new Vector3(offset.x - size.x / 2, offset.y - size.y / 2, 0);
            endPoint = new Vector3(offset.x + size.x / 2, offset.y - size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x + size.x / 2, offset.y - size.y / 2, 0);
            endPoint = new Vector3(offset.x + size.x / 2, offset.y + size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x + size.x / 2, offset.y + size.y / 2 , 0);
            endPoint = new Vector3(offset.x - size.x / 2, offset.y + size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
            beginPoint = new Vector3(offset.x - size.x / 2, offset.y + size.y / 2 , 0);
            endPoint = new Vector3(offset.x - size.x / 2, offset.y - size.y / 2, 0);
            Gizmos.DrawLine(beginPoint, endPoint);
        }
        else if (circleCollider2D != null)
        {
            offset = circleCollider2D.offset;
            // A solid sphere marks the circle, and the matrix set above scales its radius.
            Gizmos.DrawSphere(offset, circleCollider2D.radius);
        }
        Gizmos.color = tempCol;
        Gizmos.matrix = temp;
    }
}
