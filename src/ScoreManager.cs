using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    // Static, so ZombiHit's own new ScoreManager() adds to the same total
    public static float score;

    public void AddScore(int kazanc, float multiplayer)
    {
        score += kazanc * multiplayer;
    }
}
