/*
 * When something on layer 10 enters its trigger, the bomb steps the base texture offset through
 * four quarter-width frames 0.2 s apart. It then spawns the "BE" resource at its position and
 * destroys itself.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class PirateBomb : MonoBehaviour
{
    public GameObject @base;
    private bool lit;

    public virtual void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 10)
            StartCoroutine(BlowUp());
    }

    public virtual IEnumerator BlowUp()
    {
        // The lit flag stops further triggers from starting a second sequence while the fuse is
        // running.
        if (lit) yield break;
        lit = true;
        int i;
        i = 0;
        while (i < 4)
        {
            Vector2 offset = @base.renderer.material.mainTextureOffset;
            offset.x += 0.25f;
            @base.renderer.material.mainTextureOffset = offset;
            yield return new WaitForSeconds(0.2f);
            i++;
        }
        Object.Instantiate(Resources.Load("BE"), transform.position, Quaternion.Euler(0, 180, 180));
        Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
