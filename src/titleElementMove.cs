using UnityEngine;

public class titleElementMove : MonoBehaviour
{
    private Transform trans;
    public float speed = 10;


    void Awake()
    {
        trans = transform;
    }


    void Update()
    {
        trans.Translate(Vector3.left * Time.deltaTime * speed);
        // Past x -500 it jumps to x 1000, so the art scrolls left endlessly.
        if(trans.localPosition.x < -500)
        {
            trans.localPosition = new Vector3(1000, trans.localPosition.y, trans.localPosition.z);
        }
    }
}
