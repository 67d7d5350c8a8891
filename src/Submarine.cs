/*
 * Keeps the first Submarine as instance; TakeDamage ends play through GameManager's inGame flag
 * and then saves through DataManager.
 */
using UnityEngine;

public class Submarine : MonoBehaviour
{
    public static Submarine instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<Submarine>();
        }
    }

    public void TakeDamage()
    {
        GameManager.instance.inGame = false;
        DataManager.instance.Save();
    }
}
