/*
 * Counts every trigger entry, from any layer, in the shared static GameScript.hitt.
 */
using UnityEngine;

[System.Serializable]
public class ScannerScript : MonoBehaviour
{
    public virtual void OnTriggerEnter(Collider c)
    {
        GameScript.hitt++;
    }

    public virtual void Main()
    {
    }
}
