// Stand-in for the Control Freak 2 input asset: the host says which buttons and keys are held.
using System.Collections.Generic;
using UnityEngine;

namespace ControlFreak2;

public static class CF2Input
{
	public static readonly HashSet<string> heldButtons = new();
	public static readonly HashSet<KeyCode> heldKeys = new();
	public static bool GetButton(string name) => heldButtons.Contains(name);
	public static bool GetKey(KeyCode key) => heldKeys.Contains(key);
}
