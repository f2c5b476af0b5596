/*
 * Moving slash effect that cycles four texture frames, a quarter width every 0.1 s, with no end to
 * the loop. It travels along local +x at 5 units per second.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class SlashScript1 : MonoBehaviour
{
    private Transform t;
    private Renderer r;

    public virtual void Awake()
    {
        t = transform;
        StartCoroutine(Blink());
    }

    public virtual IEnumerator Blink()
    {
        r = renderer;
        while (true)
        {
            // After four steps the x offset reaches a whole texture width, which shows the first
            // frame again.
            Vector2 offset = r.material.mainTextureOffset;
            offset.x += 0.25f;
            r.material.mainTextureOffset = offset;
            yield return new WaitForSeconds(0.1f);
        }
    }

    public virtual void Update()
    {
        t.Translate(Vector3.left * 5 * -1 * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
