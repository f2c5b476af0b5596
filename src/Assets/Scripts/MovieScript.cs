/*
 * Drives a keyboard-controlled presentation. Start loops forever, playing the animation of one of
 * ten unit objects every two seconds. Update maps the keys Q, W, E, R, T, Y, U and F to effects.
 * Most effects are coroutines that activate scene objects, wait, and then deactivate them.
 * Pressing a key again while its coroutine is still waiting starts a second, overlapping run.
 */
using System.Collections;
using UnityEngine;

[System.Serializable]
public class MovieScript : MonoBehaviour
{
    public AudioClip ping;
    public AudioClip shuffle;
    /// <summary>
    /// Start cycles through indices 0 to 9 and wraps at 10, so this array needs ten assigned
    /// entries whatever length the Inspector gives it.
    /// </summary>
    public GameObject[] unit = new GameObject[10];
    public GameObject infiniteLevels;
    public GameObject android;
    public GameObject pc;
    public GameObject ios;
    public GameObject arms;
    public GameObject arm;
    public GameObject mouth;
    public GameObject free;
    public GameObject software;
    public GameObject license;
    public GameObject concept;
    public GameObject title;
    private int unitIndex;

    public virtual IEnumerator Start()
    {
        while (true)
        {
            // The reset comes before the array access, so the index stays in 0..9. For example,
            // after unit[9] plays, unitIndex becomes 10, and the next pass resets it to 0.
            if (unitIndex == 10)
                unitIndex = 0;
            unit[unitIndex].animation.Play();
            unitIndex++;
            // Each iteration waits two seconds, so the full round of ten units repeats every
            // twenty seconds.
            yield return new WaitForSeconds(2);
        }
    }

    public virtual void Update()
    {
        if (Input.GetKeyDown(KeyCode.Q))
            StartCoroutine(ShowLevels());
        if (Input.GetKeyDown(KeyCode.W))
            Shrug();
        if (Input.GetKeyDown(KeyCode.E))
            Poke();
        if (Input.GetKeyDown(KeyCode.R))
            StartCoroutine(AnimateMouth());
        if (Input.GetKeyDown(KeyCode.T))
            StartCoroutine(ShowPlatforms());
        if (Input.GetKeyDown(KeyCode.Y))
            StartCoroutine(ShowUse());
        if (Input.GetKeyDown(KeyCode.U))
            StartCoroutine(ShowConcept());
        if (Input.GetKeyDown(KeyCode.F))
            StartCoroutine(ShowTitle());
    }

    public virtual IEnumerator AnimateMouth()
    {
        mouth.active = true;
        yield return new WaitForSeconds(0.2f);
        mouth.active = false;
    }

    public virtual void Poke()
    {
        arm.animation.Play();
    }

    public virtual void Shrug()
    {
        arms.animation.Play();
    }

    public virtual IEnumerator ShowLevels()
    {
        infiniteLevels.active = true;
        yield return new WaitForSeconds(2);
        infiniteLevels.active = false;
    }

    /// <summary>
    /// Reveals pc, android and ios one second apart and holds all three for two more seconds. It
    /// then swaps them for free for two seconds, about six seconds in total.
    /// </summary>
    public virtual IEnumerator ShowPlatforms()
    {
        pc.active = true;
        yield return new WaitForSeconds(1);
        android.active = true;
        yield return new WaitForSeconds(1);
        ios.active = true;
        yield return new WaitForSeconds(2);
        pc.active = false;
        android.active = false;
        ios.active = false;
        free.active = true;
        yield return new WaitForSeconds(2);
        free.active = false;
    }

    public virtual IEnumerator ShowUse()
    {
        license.active = true;
        yield return new WaitForSeconds(1);
        software.active = true;
        yield return new WaitForSeconds(2);
        license.active = false;
        software.active = false;
    }

    public virtual IEnumerator ShowConcept()
    {
        // Exits at once when concept is unset. Once a run has destroyed it, Unity's null check
        // treats it as missing, so later U presses do nothing.
        if (!concept) yield break;
        concept.active = true;
        // The active flag changes only this object, while SetActiveRecursively also switches on
        // its children.
        concept.SetActiveRecursively(true);
        yield return new WaitForSeconds(15);
        Object.Destroy(concept);
    }

    public virtual IEnumerator ShowTitle()
    {
        // Plays through the AudioSource attached to this object.
        audio.PlayOneShot(ping);
        title.active = true;
        yield return new WaitForSeconds(2);
        title.active = false;
    }

    public virtual void Main()
    {
    }
}
