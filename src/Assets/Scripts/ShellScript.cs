/*
 * Slides left at 7 units per second. After a randomized delay, it replaces itself with a turtle
 * and a pop effect at its current position.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class ShellScript : MonoBehaviour
{
    private int speed = 7;
    private Transform t;
    private float w = 1;
    public GameObject turtle;
    public GameObject pop;

    public virtual IEnumerator Start()
    {
        t = transform;
        // Integer Random.Range excludes the maximum, so delayStep is -2 to 2 and w ranges from 0.6
        // to 1.4 seconds. For example, a step of 1 gives 1.2.
        float delayStep = Random.Range(-2, 3);
        w += delayStep * 0.2f;
        yield return new WaitForSeconds(w);
        CreateTurtle();
    }

    public virtual void CreateTurtle()
    {
        Object.Instantiate(turtle, t.position, Quaternion.Euler(0, 180, 180));
        Object.Instantiate(pop, t.position, Quaternion.Euler(0, 180, 180));
        Object.Destroy(gameObject);
    }

    public virtual void Update()
    {
        t.Translate(Vector3.left * speed * Time.deltaTime);
    }

    public virtual void Main()
    {
    }
}
