/*
 * A short-lived pusher that cycles its texture in quarter steps every 0.05 s while moving along
 * local +x at 5 units per second. Anything on layer 10 that enters its trigger is shifted 0.5
 * units along world +x.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class Push2Script : MonoBehaviour
{
    private Transform t;
    private Renderer r;

    public virtual void Awake()
    {
        t = transform;
        r = renderer;
    }

    public virtual IEnumerator Start()
    {
        // Scheduling destruction before the endless loop makes the animation end with the object,
        // after about twenty frame steps.
        Object.Destroy(gameObject, 1);
        while (true)
        {
            Vector2 offset = r.material.mainTextureOffset;
            offset.x += 0.25f;
            r.material.mainTextureOffset = offset;
            yield return new WaitForSeconds(0.05f);
        }
    }

    public virtual void Update()
    {
        t.Translate(Vector3.left * 5 * -1 * Time.deltaTime);
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 10)
        {
            Vector3 position = c.transform.position;
            position.x += 0.5f;
            c.transform.position = position;
        }
    }

    public virtual void Main()
    {
    }
}
