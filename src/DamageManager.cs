/*
 * An empty behaviour that the zombie test expects Enemy1 to add.
 */
using UnityEngine;

public class DamageManager : MonoBehaviour
{
}
