/*
 * Serializable save record DataManager stores as JSON in persistent storage.
 */
using UnityEngine;

[System.Serializable]
public class Data 
{
    public int finalPoints;

    public int recordPoints;

    public int freeGames;

    public float volum;
}
