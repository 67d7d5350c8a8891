/*
 * Six serializable audio clip slots; DataManager plays backGround when it starts.
 */
using UnityEngine;

[System.Serializable]
public class AudioData
{
    public AudioClip backGround;
    public AudioClip player;
    public AudioClip playerDeath;
    public AudioClip enemyXplosion;
    public AudioClip powerUp;
    public AudioClip coin;
}
