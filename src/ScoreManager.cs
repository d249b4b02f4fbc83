/*
 * Keeps a running score, adding each gain times its multiplier.
 */
using UnityEngine;

public class ScoreManager : MonoBehaviour
{
    public float score;

    public void AddScore(int kazanc, float multiplier)
    {
        score += kazanc * multiplier;
    }
}
