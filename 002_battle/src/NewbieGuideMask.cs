/*
 * Overlay that covers its own rect except for a rectangular hole. It draws the area between its
 * rect and the hole as four bands. It blocks raycasts everywhere except inside the Hollow rect, so
 * only the highlighted spot takes input. Update copies Hollow's anchored position and size into
 * the hole fields and rebuilds the mesh only when they change.
 */
using UnityEngine;
using UnityEngine.UI;

public class NewbieGuideMask : MaskableGraphic, ICanvasRaycastFilter
{
    public RectTransform Hollow;
    /// <summary>
    /// These can be set directly while Hollow is null; once Hollow is assigned, Update overwrites
    /// them each time it moves or resizes.
    /// </summary>
    public Vector2 HollowCenter = Vector2.zero;
    public Vector2 HollowSize = new Vector2(100, 100);

    private void Update()
    {
        if (null != Hollow)
        {
            if (HollowCenter != Hollow.anchoredPosition || HollowSize != Hollow.sizeDelta)
            {
                HollowCenter = Hollow.anchoredPosition;
                HollowSize = Hollow.sizeDelta;
                SetVerticesDirty();
            }
        }
    }

    public bool IsRaycastLocationValid(Vector2 sp, Camera eventCamera)
    {
        // Returning false inside Hollow lets clicks reach whatever lies beneath the hole.
        return !RectTransformUtility.RectangleContainsScreenPoint(Hollow, sp, eventCamera);
    }

    protected override void OnPopulateMesh(VertexHelper vh)
    {
        // Outer rect edges in local space as (left, bottom, right, top), derived from the pivot; a
        // width of 200 with pivot 0.5 gives -100 and 100.
        Vector4 back = new Vector4(-rectTransform.pivot.x * rectTransform.rect.width,
                                    -rectTransform.pivot.y * rectTransform.rect.height,
                                    (1 - rectTransform.pivot.x) * rectTransform.rect.width,
                                    (1 - rectTransform.pivot.y) * rectTransform.rect.height);
        // Hole edges as (left, bottom, right, top) around HollowCenter.
        Vector4 hole = new Vector4(HollowCenter.x - HollowSize.x / 2,
                            HollowCenter.y - HollowSize.y / 2,
                            HollowCenter.x + HollowSize.x * 0.5f,
                            HollowCenter.y + HollowSize.y * 0.5f);

        vh.Clear();

        UIVertex vert = UIVertex.simpleVert;

        // Vertices 0-3 are the outer corners top-left, bottom-left, bottom-right, top-right, and
        // 4-7 are the hole corners in the same order.
        vert.position = new Vector2(back.x, back.w);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(back.x, back.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(back.z, back.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(back.z, back.w);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(hole.x, hole.w);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(hole.x, hole.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(hole.z, hole.y);
        vert.color = color;
        vh.AddVert(vert);

        vert.position = new Vector2(hole.z, hole.w);
        vert.color = color;
        vh.AddVert(vert);

        // Each pair of triangles fills one band between the outer and hole edges, in the order
        // left, bottom, right, top; the inside of the hole gets no triangles.
        vh.AddTriangle(0, 1, 5);
        vh.AddTriangle(0, 4, 5);

        vh.AddTriangle(1, 2, 6);
        vh.AddTriangle(1, 5, 6);

        vh.AddTriangle(2, 3, 7);
        vh.AddTriangle(2, 6, 7);

        vh.AddTriangle(0, 3, 4);
        vh.AddTriangle(3, 4, 7);
    }
}
