// The Unity player's part: builds one scene in code and runs its frames.
using System;
using System.Linq;
using ControlFreak2;
using UnityEngine;

// A number given on the command line is stored under the key the select1 test also uses, before
// any frame runs; text that is not a whole number makes int.Parse throw.
if (args.Length > 0) PlayerPrefs.SetInt("ZombieSelect2", int.Parse(args[0]));

GameObject Place(string name, float x, float y, float z, string tag = "Untagged") =>
    new GameObject(name) { tag = tag, transform = { position = new Vector3(x, y, z) } };

// Centred at y -0.5 with a height of 1, so the ground's top is at y 0.
Place("Ground", 0f, -0.5f, 0f).AddComponent<Collider>().size = new Vector3(100f, 1f, 100f);
var manager = new GameObject("GameManager").AddComponent<ScoreManager>();
var player = Place("Player", 0f, 1f, 0f, "Player");
// Contacts are reported only for pairs with at least one trigger, so this lets the zombie's solid
// controller register a touch with the player.
player.AddComponent<Collider>().isTrigger = true;
player.AddComponent<rotate>();
player.AddComponent<cikis>();
var select = player.AddComponent<select1>();
var characters = Enumerable.Range(1, 4).Select(i => new GameObject("Character " + i)).ToArray();
(select.obje1, select.obje2, select.obje3, select.obje4) = (characters[0], characters[1], characters[2], characters[3]);
Place("Muzzle", 0f, 1f, -1.5f).AddComponent<muzzleHit>();

var zombie = Place("Zombie", 0f, 5f, 10f, "Enemy");
var animation = zombie.AddComponent<Animation>();
zombie.AddComponent<Enemy1>();
// The controller is there because AddComponent also adds each type that Enemy1's RequireComponent
// attributes name.
zombie.GetComponent<CharacterController>().size = new Vector3(1f, 2f, 1f);
var zombieHealth = zombie.AddComponent<Enemy>();
zombie.AddComponent<ZombiHit>();
// A trigger at z 5 in the zombie's path; the tests expect ZombiHit to score when the two first
// overlap.
Place("Bullet", 0f, 1f, 5f, "Bullet").AddComponent<Collider>().isTrigger = true;

var secondEnemy = Place("Second enemy", 20f, 1f, 10f, "Enemy");
secondEnemy.AddComponent<Collider>();
var secondHealth = secondEnemy.AddComponent<Enemy>();
Place("Round", 20f, 1f, 0f).AddComponent<BasicAmmoRayCast>()._hitPrefab = new GameObject("Hit Effect");

int frame = 0;
// Find skips destroyed objects, so it shows whether the zombie is gone; the zombie variable still
// holds the removed object.
void Show() => Console.WriteLine($"frame {frame}: zombie " +
    (GameObject.Find("Zombie") == null ? "destroyed" : $"at {zombie.transform.position} plays {animation.current}") +
    $", health {zombieHealth.can}, second enemy {secondHealth.can}, score {manager.score:F0}" +
    $", player faces {player.transform.TransformDirection(Vector3.forward)}, shows {characters.First(c => c.activeSelf).name}" +
    $", explosion {GameObject.Find("Explosion 2(Clone)") != null}, hit effect {GameObject.Find("Hit Effect(Clone)") != null}");

for (; !Application.quitRequested && frame < 400; frame++)
{
    // Fire is held from frame 250 and Escape from 300; once cikis sets the quit flag, the loop
    // ends at its next check.
    if (frame == 250) CF2Input.heldButtons.Add("Fire1");
    if (frame == 300) CF2Input.heldKeys.Add(KeyCode.Escape);
    EngineLoop.RunFrame();
    if (frame % 50 == 0) Show();
}
Show();
Console.WriteLine(Application.quitRequested ? "Escape held: the game quit." : "The game did not quit.");
