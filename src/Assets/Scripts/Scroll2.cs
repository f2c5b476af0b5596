using UnityEngine;

[System.Serializable]
public class Scroll2 : MonoBehaviour
{
    public float speed;
    private Renderer r;

    public virtual void Start()
    {
        r = renderer;
    }

    public virtual void Update()
    {
        float offsetY = r.material.mainTextureOffset.y + speed * Time.deltaTime;
        Vector2 offset = r.material.mainTextureOffset;
        offset.y = offsetY;
        r.material.mainTextureOffset = offset;
    }

    public virtual void Main()
    {
    }
}
