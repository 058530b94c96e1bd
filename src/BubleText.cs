/*
 * Pops a speech-bubble prefab in, holds it, then pops it out and destroys it. Create spawns it at
 * zero scale under the enemies transform. Update turns elapsed time into a scale factor k. Hide
 * jumps ahead to the closing phase.
 */
using UnityEngine;


public class BubleText : MonoBehaviour {
	
	private float _maxTime;
	private float _time;

	public static BubleText Create (Vector3 position, int index, float time = 2.5f) {

		BubleText instance = GameObject.Instantiate(Prefabs.bubleTexts[index]) as BubleText;
		instance._maxTime = time;
		instance.transform.localScale = Vector3.zero;
		position.z = -8.1f;
		instance.transform.parent = Enemies.GetTransform();
		instance.transform.position = position;
		
		return instance;
	}
	
	public void Update () {
		
		float k = 0;
		this._time += Time.deltaTime;
		
		if (this._time > this._maxTime) {
			
			GameObject.Destroy(this.gameObject);
			
		} else if (this._time > this._maxTime - 0.3f) {
			
			// The closing 0.3 s mirrors the opening curve, running from 1 back down to 0.
			k = this._maxTime - this._time;
			k = 1.3f * k / 0.3f - 1;
			k = (1 - k * k)/0.91f;
			
		} else if (this._time > 0.3f) {
			
			k = 1; 
			this.transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * 0.0075f;
			
		} else {
			
			// Over the first 0.3 s, k follows (1 - x*x) / 0.91 as x goes from -1 to 0.3. It starts
			// at 0, peaks near 1.1 at about 0.23 s, and ends at exactly 1.
			k = this._time;
			k = 1.3f * k / 0.3f - 1;
			k = (1 - k * k)/0.91f;
			
		}
		
		this.transform.localScale = Vector3.one * CONST.CHARACTER_SIZE_MULTIPLIER * 0.0075f * k;
	}

    public void Hide() {
        Debug.Log("BubleText Hide");
        // Time never moves backward, so calling Hide during the closing phase changes nothing.
        this._time = Mathf.Max(this._maxTime - 0.3f, this._time);
    }
}
