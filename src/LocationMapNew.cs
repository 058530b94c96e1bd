/*
 * Scrolls the map sideways, then keeps active only the map pieces within 15 units and decorations
 * within 11 units of x = 0. Each piece's texture is loaded from Resources the first time the piece
 * comes in range. Destroying the map clears those textures.
 */
using UnityEngine;

public class LocationMapNew : MonoBehaviour 
{
	/// <summary>
	/// Index-matched with mapTransforms, and the loop runs over this array's length, so
	/// mapTransforms needs at least as many entries.
	/// </summary>
	public Material[] mapMaterials;
	public Transform[] mapTransforms;
	public Transform[] decorTransforms;

	private Transform _transform;

	public void Awake() 
	{
		_transform = transform;	
	}

	public void Scroll(float position)
	{
		_transform.position = new Vector3(position, 0f, 0f);
		for (int i = 0; i < mapMaterials.Length; i++)
		{
			Vector3 p = mapTransforms[i].position;
			if (Mathf.Abs(p.x) < 15f) 
			{
				if (mapMaterials[i].mainTexture == null) 
				{
					// The index is zero-padded to two digits, so piece 3 loads maps/map_03.
					mapMaterials[i].mainTexture = Resources.Load<Texture>("maps/map_" + i.ToString("00"));
				}
				mapTransforms[i].gameObject.SetActive(true);
			} 
			else 
			{
				mapTransforms[i].gameObject.SetActive(false);
			}		
		}
		for (int i = 0; i < decorTransforms.Length; i++)
		{
			if (Mathf.Abs(decorTransforms[i].position.x) < 11f) 
			{
				decorTransforms[i].gameObject.SetActive(true);
			}
			else 
			{
				decorTransforms[i].gameObject.SetActive(false);
			}	
		}
	}

	public void OnDestroy()
	{
		for (int i = 0; i < mapMaterials.Length; i++)
		{
			// Drops the texture references, so a later Scroll on a new instance loads them again.
			mapMaterials[i].mainTexture = null;
		}		
	}
}
