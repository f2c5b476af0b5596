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
        Object.Destroy(this.gameObject, 4);
        while (true)
        {
            if (t.position.y > 0.1f)
            {
                float y = t.position.y - 0.05f;
                Vector3 position = t.position;
                position.y = y;
                t.position = position;
            }
            else if (t.position.y < -0.1f)
            {
                float y = t.position.y + 0.05f;
                Vector3 position = t.position;
                position.y = y;
                t.position = position;
            }
            if (t.position.x > 0.1f)
            {
                float x = t.position.x - 0.05f;
                Vector3 position = t.position;
                position.x = x;
                t.position = position;
            }
            else if (t.position.x < -0.1f)
            {
                float x = t.position.x + 0.05f;
                Vector3 position = t.position;
                position.x = x;
                t.position = position;
            }
            float z = t.position.z + 0.01f;
            Vector3 current = t.position;
            current.z = z;
            t.position = current;
            yield return new WaitForSeconds(0.01f);
        }
    }

    public virtual void Main()
    {
    }
}
