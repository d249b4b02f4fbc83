using UnityEngine;

public class Enemy : MonoBehaviour
{
    // Can: health; goster: shown once hit
    public int can = 100;
    public int goster;
}
