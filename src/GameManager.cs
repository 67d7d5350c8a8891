/*
 * Holds the play and pause flags and scores into the shared Data. Awake keeps the first
 * GameManager as instance. Start runs on the first played frame: it clears the current points,
 * begins play and starts both spawners and the door, so those must exist by then. IncreasePoints
 * adds points and lifts the record only when it is strictly passed.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public bool inGame;
    public bool Paused;
    public static GameManager instance;

    private void Awake()
    {
        if (instance == null)
        {
            instance = GetComponent<GameManager>();
        }
    }

    private void Start()
    {
        DataManager.instance.data.finalPoints = 0;
        inGame = true;
        EnemySpawn1.instance.StartSpawn();
        EnemySpawn2.instance.StartSpawn();
        Door.instance.StartDoor();
    }

    public void IncreasePoints(int points)
    {
        DataManager.instance.data.finalPoints += points;
        if (DataManager.instance.data.finalPoints > DataManager.instance.data.recordPoints)
        {
            DataManager.instance.data.recordPoints = DataManager.instance.data.finalPoints;
        }
    }
}
