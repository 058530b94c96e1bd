/*
 * An ammo type that adds nothing to BaseAmmo, inheriting all its behavior.
 */
using UnityEngine;

public class FlyAmmo : BaseAmmo {
}
