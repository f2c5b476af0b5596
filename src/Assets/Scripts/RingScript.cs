/*
 * Plays a ring sound, then every 0.01 s eases the object 0.05 units toward zero on x and y. It
 * also pushes the object 0.01 along z, until it is destroyed four seconds after Start.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class RingScript : MonoBehaviour
{
    public AudioClip ringg;
    private Transform t;

    public virtual IEnumerator Start()
    {
        audio.PlayOneShot(ringg);
        t = transform;
        Object.Destroy(gameObject, 4);
        while (true)
        {
            // The ±0.1 dead zone prevents oscillation. For example, from y = 0.12 one step gives
            // 0.07, which is inside the band, so y stops changing.
            if (t.position.y > 0.1f)
            {
                Vector3 position = t.position;
                position.y -= 0.05f;
                t.position = position;
            }
            else if (t.position.y < -0.1f)
            {
                Vector3 position = t.position;
                position.y += 0.05f;
                t.position = position;
            }
            if (t.position.x > 0.1f)
            {
                Vector3 position = t.position;
                position.x -= 0.05f;
                t.position = position;
            }
            else if (t.position.x < -0.1f)
            {
                Vector3 position = t.position;
                position.x += 0.05f;
                t.position = position;
            }
            // z drifts on every tick regardless of x and y. A wait shorter than a frame still
            // lasts about a frame, so the real tick rate follows the frame rate.
            Vector3 current = t.position;
            current.z += 0.01f;
            t.position = current;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public virtual void Main()
    {
    }
}
