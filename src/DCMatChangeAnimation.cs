/*
 * While running, swaps each renderer's material to its changeMat entry whenever a curve is at or
 * above 1, and back to the material captured in Awake otherwise. A run lasts duration seconds
 * after MatChangeAnimStart. Enabling restores the captured materials. changeMat needs at least as
 * many entries as renderObject.
 */
using UnityEngine;

public class DCMatChangeAnimation : MonoBehaviour
{
    private Material[] defaultMat;
    public Renderer[] renderObject;
    public Material[] changeMat;
    public AnimationCurve animatCurve;
    public float duration;

    private float startTime;
    private bool isStart = false;

    void Awake()
    {
        // Reading renderer.material here fixes the materials that every restore returns to.
        defaultMat = new Material[renderObject.Length];
        for (int i = 0; i < renderObject.Length; i++)
        {
            defaultMat[i] = renderObject[i].material;
        }
    }

    void OnEnable()
    {
        DefaultMat();
    }


    public void MatChangeAnimStart()
    {
        startTime = Time.time;
        isStart = true;
    }

    /// <summary>
    /// 실행중에 비활성화 되면 원래 색상으로 돌아간다.
    /// </summary>
    void DefaultMat()
    {
        for (int i = 0; i < renderObject.Length; i++)
        {
            renderObject[i].material = defaultMat[i];
        }
        return;
    }

    // Update is called once per frame
    void Update()
    {
        if (isStart == false)
            return;
        // 끝났을때
        float elapsed = Time.time - startTime;

        // After duration the run ends with the default materials back.
        if (elapsed > duration)
        {
            DefaultMat();
            isStart = false;
            return;
        }

        // The curve acts as a switch. Example: a curve at 1 from 0.2 s to 0.4 s shows changeMat
        // only during that span.
        if (animatCurve.Evaluate(elapsed) >= 1)
        {
            for (int i = 0; i < renderObject.Length; i++)
            {
                renderObject[i].material = changeMat[i];
            }
        }
        else
        {
            DefaultMat();
        }
    }
}
