/*
 * Plays a four-frame slash by shifting the texture offset a quarter width every 0.1 s, then
 * destroys itself about 0.4 seconds after creation.
 */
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
        // The renderer is fetched here because Blink is started from Awake, before any other setup
        // has run.
        r = renderer;
        var i = 0;
        while (i < 4)
        {
            Vector2 offset = r.material.mainTextureOffset;
            offset.x += 0.25f;
            r.material.mainTextureOffset = offset;
            yield return new WaitForSeconds(0.1f);
            i++;
        }
        Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
