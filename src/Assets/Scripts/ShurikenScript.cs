/*
 * A shuriken that plays its sound on creation, flies along local +x at 10 units per second, and
 * destroys itself on touching layer 10. The isUp and isDown variants start 2 units off on z and
 * also drift 3 units per second along local y: down for isUp and up for isDown. If both flags are
 * set, isUp takes precedence.
 */
using UnityEngine;

[System.Serializable]
public class ShurikenScript : MonoBehaviour
{
    private Transform t;
    public AudioClip sound;
    public bool isUp;
    public bool isDown;

    public virtual void Awake()
    {
        audio.PlayOneShot(sound);
        t = transform;
        // Awake runs during instantiation, so the flags must already be set on the prefab for the
        // z offset to apply. Setting them later changes only the drift in Update.
        if (isUp)
        {
            Vector3 position = t.position;
            position.z += 2;
            t.position = position;
        }
        else if (isDown)
        {
            Vector3 position = t.position;
            position.z -= 2;
            t.position = position;
        }
    }

    public virtual void Update()
    {
        if (isUp)
        {
            t.Translate(Vector3.left * 10 * -1 * Time.deltaTime);
            t.Translate(Vector3.up * 3 * -1 * Time.deltaTime);
        }
        else if (isDown)
        {
            t.Translate(Vector3.left * 10 * -1 * Time.deltaTime);
            t.Translate(Vector3.up * 3 * Time.deltaTime);
        }
        else
            t.Translate(Vector3.left * 10 * -1 * Time.deltaTime);
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == 10)
            Object.Destroy(gameObject);
    }

    public virtual void Main()
    {
    }
}
