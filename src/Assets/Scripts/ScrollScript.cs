/*
 * Each frame adds speed times deltaTime to the material's x texture offset. For example, a speed
 * of 0.5 moves the texture one full width every two seconds.
 */
using UnityEngine;

[System.Serializable]
public class ScrollScript : MonoBehaviour
{
    public float speed;
    private Renderer r;

    public virtual void Start()
    {
        r = renderer;
    }

    public virtual void Update()
    {
        Vector2 offset = r.material.mainTextureOffset;
        offset.x += speed * Time.deltaTime;
        r.material.mainTextureOffset = offset;
    }

    public virtual void Main()
    {
    }
}
