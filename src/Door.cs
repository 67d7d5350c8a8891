/*
 * Moves this object between two heights in an endless coroutine and switches four fence objects in
 * step; StartDoor must run first, since it looks the fences up by name before starting the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Door : MonoBehaviour
{
    public bool open;
    public float timeDoor = 8f;
    public GameObject fence0;
    public GameObject fence1;
    public GameObject fence2;
    public GameObject fence3;

    public static Door instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<Door>();
        }
    }

    public void StartDoor()
    {
        fence0 = GameObject.Find("Fence0");
        fence1 = GameObject.Find("Fence1");
        fence2 = GameObject.Find("Fence2");
        fence3 = GameObject.Find("Fence3");


        
        StartCoroutine(MovementDoor());
    }

    protected IEnumerator MovementDoor()
    {
        while (true) { 
        // Starting with open false, one cycle lasts timeDoor plus 6 seconds: with timeDoor 8 the
        // door rises to y -1 at t=0, all fences hide at t=8 and the closing branch runs at once,
        // showing Fence0 at 8, Fence1 at 10, Fence2 at 12 and Fence3 at 14, when the door rises
        // again in the same frame.
        if (open == false)
        {
            open = true;
            transform.position = new Vector3(transform.position.x, -1f, 0);
            yield return new WaitForSeconds(timeDoor);
            fence0.SetActive(false);
            fence1.SetActive(false);
            fence2.SetActive(false);
            fence3.SetActive(false);
        }
        else
        {
            open = false;
            transform.position = new Vector3(transform.position.x, -3.35f, 0);
            fence0.SetActive(true);
            yield return new WaitForSeconds(2f);
            fence1.SetActive(true);
            yield return new WaitForSeconds(2f);
            fence2.SetActive(true);
            yield return new WaitForSeconds(2f);
            fence3.SetActive(true);
        }
        }
    }

}
