/*
 * Moves a projectile along local +x at 10 units per second and destroys it when it touches a
 * collider on layer l. When it is a cannonball, it also spawns the "P1" resource at the hit
 * position.
 */
using UnityEngine;

[System.Serializable]
public class ProjectileScript : MonoBehaviour
{
    public int l;
    public bool isCanonBall;
    private Transform t;

    public virtual void Awake()
    {
        t = transform;
    }

    public virtual void Update()
    {
        // Vector3.left times -1 is +x, and multiplying by deltaTime keeps the speed independent of
        // frame rate.
        t.Translate(Vector3.left * 10 * -1 * Time.deltaTime);
    }

    public virtual void OnTriggerEnter(Collider c)
    {
        if (c.gameObject.layer == l)
        {
            if (isCanonBall)
                Object.Instantiate(Resources.Load("P1"), t.position, Quaternion.Euler(0, 180, 180));
            Object.Destroy(gameObject);
        }
    }

    public virtual void Main()
    {
    }
}
