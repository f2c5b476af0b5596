using System.Collections;
using UnityEngine;

[System.Serializable]
public class SlashScript : MonoBehaviour
{
    private Renderer r;

    public virtual void Awake()
    {
        StartCoroutine(Blink());
    }

    public virtual IEnumerator Blink()
    {
        r = renderer;
        var i = 0;
        while (i < 4)
        {
            float offsetX = r.material.mainTextureOffset.x + 0.25f;
            Vector2 offset = r.material.mainTextureOffset;
            offset.x = offsetX;
            r.material.mainTextureOffset = offset;
            yield return new WaitForSeconds(0.1f);
            i++;
        }
        Object.Destroy(this.gameObject);
    }

    public virtual void Main()
    {
    }
}
