using UnityEngine;
using UnityEngine.UI;

public static class TransformExtension  
{
    /// <summary>
    /// Local scale one, rotation and position zero.
    /// </summary>
    public static void Reset(this Transform trans)
    {
        trans.localScale = Vector3.one;
        trans.localEulerAngles = Vector3.zero;
        trans.localPosition = Vector3.zero;
    }
    public static void Clear(this Transform trans)
    {
        // Reverse order keeps indices valid; Destroy is deferred, so the children still count
        // until the frame ends.
        for (int i = trans.childCount - 1; i >= 0; --i)
        {
            Object.Destroy(trans.GetChild(i).gameObject);
        }
    }
    public static void DisableChild(this Transform trans)
    {
        for (int i = trans.childCount - 1; i >= 0; --i)
        {
            trans.GetChild(i).gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// Without dontTouchSameObj, every child is destroyed and a fresh clone is added. With it,
    /// children whose name matches the prefab are kept, reactivated and reset, the rest are
    /// destroyed, and a clone is made only if none were kept.
    /// </summary>
    public static Transform FillObject(this Transform trans, GameObject prefab, bool dontTouchSameObj = false)
    {
        if (!dontTouchSameObj)
        {
            trans.Clear();
            
            var clone = GameObject.Instantiate(prefab);
            // Parented keeping its world pose, then Reset zeroes the local values.
            clone.transform.SetParent(trans);
            clone.transform.Reset();

            return clone.transform;
        }
        else
        {
            GameObject target = null;

            for (int i = trans.childCount - 1; i >= 0; --i)
            {
                // If several children match, all are kept and the one at the lowest index is
                // returned.
                if (trans.GetChild(i).name.Replace("(Clone)", string.Empty) == prefab.name)
                {
                    target = trans.GetChild(i).gameObject;
                    target.gameObject.SetActive(true);
                    target.transform.Reset();
                }
                else Object.Destroy(trans.GetChild(i).gameObject);
            }

            if (target == null)
            {
                var clone = GameObject.Instantiate(prefab);
                clone.transform.SetParent(trans);
                clone.transform.Reset();

                return clone.transform;
            }
            else
            {
                return target.transform;
            }
        }
    }
    /// <summary>
    /// Loads the prefab from a Resources path on every call, then behaves like FillObject.
    /// </summary>
    public static Transform FillObjectFromResource(this Transform trans, string resourcePath, bool dontTouchSameObj = false)
    {
        var prefab = Resources.Load<GameObject>(resourcePath);

        if (!dontTouchSameObj)
        {
            trans.Clear();

            var clone = GameObject.Instantiate(prefab);
            clone.transform.SetParent(trans);
            clone.transform.Reset();

            return clone.transform;
        }
        else
        {
            GameObject target = null;

            for (int i = trans.childCount - 1; i >= 0; --i)
            {
                if (trans.GetChild(i).name.Replace("(Clone)", string.Empty) == prefab.name)
                {
                    target = trans.GetChild(i).gameObject;
                    target.gameObject.SetActive(true);
                    target.transform.Reset();
                }
                else Object.Destroy(trans.GetChild(i).gameObject);
            }

            if (target == null)
            {
                var clone = GameObject.Instantiate(prefab);
                clone.transform.SetParent(trans);
                clone.transform.Reset();

                return clone.transform;
            }
            else
            {
                return target.transform;
            }
        }
    }
    public static void RectToFill(this RectTransform rect, float extendSize = 0f)
    {
        // With anchors stretched to the parent, sizeDelta is added to the parent's size: 10 makes
        // it 10 units larger per axis, 5 on each side.
        rect.sizeDelta = new Vector2(extendSize, extendSize);

        rect.anchorMin = Vector2.zero;
        rect.anchorMax = Vector2.one;

        rect.localPosition = Vector3.zero;
        rect.localScale = Vector3.one;

        // The centre pivot together with zero localPosition centres it in the parent.
        rect.pivot = Vector2.one * 0.5f;
    }

    // 타겟 2D 헤딩 방향 구하기 (대상 정면 기준: -180 ~ 180)
    public static float AngleToTarget2D(this Transform t, Transform target)
    {
        // Heading is measured from up. It is positive when the target lies to the left: directly
        // left gives 90, directly right -90. Straight up gives 0 and straight down -180, because
        // exactly 90 from left takes the negative branch.
        Vector3 toTarget = target.position - t.position;
        float angleTarget = Vector3.Angle(Vector3.left, toTarget);

        if(angleTarget < 90f)
        {
            return Vector3.Angle(Vector3.up, toTarget);
        }
        else
        {
            return -Vector3.Angle(Vector3.up, toTarget);
        }
    }

    /// <summary>
    /// Same heading as AngleToTarget2D, but toward a world point.
    /// </summary>
    public static float AngleToPoint2D(this Transform t, Vector3 targetPos)
    {
        Vector3 toTarget = targetPos - t.position;
        float angleTarget = Vector3.Angle(Vector3.left, toTarget);

        if (angleTarget < 90f)
        {
            return Vector3.Angle(Vector3.up, toTarget);
        }
        else
        {
            return -Vector3.Angle(Vector3.up, toTarget);
        }
    }
}
