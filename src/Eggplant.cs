/*
 * A BasePlant whose Init sets param from five zeros, then runs the base Init.
 */
using UnityEngine;

public class Eggplant : BasePlant {

	public override void Init ()
	{
		param = new PlantParameter(0, 0, 0, 0, 0);
		base.Init ();
	}
}
