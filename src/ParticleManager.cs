/*
 * Places a marker object (moveThis) at a point and instantiates one of the createThis prefabs
 * there, using the marker's position and rotation. CreateParticleEffect spawns a given index at
 * explicit coordinates. oldUpdate follows the mouse raycast, spawns the selected prefab while the
 * left button is held, and cycles the selection from the keyboard. Both methods share the marker
 * and the two cooldown fields.
 */
using System;
using UnityEngine;
[Serializable]
public class ParticleManager : MonoBehaviour
{
    public GameObject moveThis;
    public RaycastHit hit;
    public GameObject[] createThis;
    public float cooldown;
    public float changeCooldown;
    public int selected;
    private float rndNr;
    public virtual void Start()
    {
    }
    /// <summary>
    /// Spawns createThis[num] at x, y, z. Cooldowns are only ticked down here and never checked, so
    /// every call spawns.
    /// </summary>
    public virtual void CreateParticleEffect(int num, float x, float y, float z)
    {
        if (!(cooldown <= 0))
            cooldown -= Time.deltaTime;
        if (!(changeCooldown <= 0))
            changeCooldown -= Time.deltaTime;
        moveThis.transform.position = new Vector3(x, y, z);
        // num must be a valid index into createThis, or this throws IndexOutOfRangeException.
        UnityEngine.Object.Instantiate(createThis[num], moveThis.transform.position, moveThis.transform.rotation);
        // The clone is already created and not parented, so this rescales only the marker.
        moveThis.transform.localScale = new Vector3(20, 20, 20);
        cooldown = 0.1f;
    }
    public virtual void oldUpdate()
    {
        if (!(cooldown <= 0))
            cooldown -= Time.deltaTime;
        if (!(changeCooldown <= 0))
            changeCooldown -= Time.deltaTime;
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        // With no hit, the marker stays put and nothing spawns, but selection keys are still read.
        if (Physics.Raycast(ray, out hit))
        {
            moveThis.transform.position = hit.point;
            if (Input.GetMouseButton(0) && !(cooldown > 0))
            {
                UnityEngine.Object.Instantiate(createThis[selected], moveThis.transform.position, moveThis.transform.rotation);
                cooldown = 0.1f;
            }
        }
        if (Input.GetKeyDown("space") && !(changeCooldown > 0))
        {
            selected++;
            // Wraps forward, e.g. with three prefabs 2 becomes 3, then 0.
            if (selected > createThis.Length - 1)
                selected = 0;
            changeCooldown = 0.1f;
        }
        if (Input.GetKeyDown(KeyCode.UpArrow) && !(changeCooldown > 0))
        {
            selected++;
            if (selected > createThis.Length - 1)
                selected = 0;
            changeCooldown = 0.1f;
        }
        if (Input.GetKeyDown(KeyCode.DownArrow) && !(changeCooldown > 0))
        {
            // Wraps backward, e.g. 0 becomes -1, then 2.
            selected--;
            if (selected < 0)
                selected = createThis.Length - 1;
            changeCooldown = 0.1f;
        }
    }
    public virtual void Main()
    {
    }
}
