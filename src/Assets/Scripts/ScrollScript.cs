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
        float offsetX = r.material.mainTextureOffset.x + speed * Time.deltaTime;
        Vector2 offset = r.material.mainTextureOffset;
        offset.x = offsetX;
        r.material.mainTextureOffset = offset;
    }

    public virtual void Main()
    {
    }
}
