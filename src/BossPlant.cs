/*
 * Shows a boss as a plant or frog locked in a cage that breaks open in stages as the boss's health
 * falls. Start reads the boss type from GameLogic, spawns the matching prefab as a child, places
 * it for that type and removes the plant's glow. ApplyDamage checks the health fraction against
 * two threshold lists. Passing a _percent entry advances the cage texture and plays a hit effect;
 * passing a _percentEffect entry plays the same effect unless one already fired in that call. At
 * zero health the cage is hidden and the plant strikes its victory pose.
 */
using UnityEngine;

public class BossPlant : DefaultBoss {
	public Material cageMat;
	public Transform effect;
	public GameObject cage;

	MonoBehaviour _plant;

	public override void Start () {
		base.Start();
		_healthMax = _health = GameLogic.GetBossHealth(GameLogic.bossType);
		switch(GameLogic.bossType) {
			// Tomato lowers the first two cage thresholds, so its first stage breaks just below
			// 99% health and its second below 50%.
			case BOSS_TYPE.TOMATO: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.TOMATO]); _percent[0] = 0.99f; _percent[1] = 0.5f; break;
			case BOSS_TYPE.EGGPLANT: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.EGGPLANT]); break;
			case BOSS_TYPE.CORN: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.CORN]) ; break;
			case BOSS_TYPE.PUMPKIN: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.PUMPKIN]); break;
			case BOSS_TYPE.CUCUMBER: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.CUCUMBER]); break;
			case BOSS_TYPE.PEPPER: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.PEPPER]); break;
			case BOSS_TYPE.PEAS: _plant = (BasePlant)Instantiate(Prefabs.plantPrefabs[(int)PLANT_TYPE.PEAS]); break;
			// The frog component is disabled here; this class only moves its transform and plays
			// its animation.
			case BOSS_TYPE.FROGGY: _plant = (Frog)Instantiate(Prefabs.frog); _plant.enabled = false; break;
		}
		
		if (_plant != null) {
			_plant.transform.parent = transform;
			switch(GameLogic.bossType) {
			case BOSS_TYPE.CUCUMBER: _plant.transform.localPosition = new Vector3(0.12f,0.52f,0);
				_plant.transform.localScale = new Vector3(-0.5f,0.5f,1);
					break;
			case BOSS_TYPE.FROGGY: _plant.transform.localPosition = new Vector3(-0.01f,0.2f,0.3f);
				_plant.transform.localScale = new Vector3(0.75f,0.75f,1);
				break;
			case BOSS_TYPE.CORN: _plant.transform.localPosition = new Vector3(0.05f,0.45f,0);
					_plant.transform.localScale = new Vector3(-0.5f,0.5f,1);
					break;
			case BOSS_TYPE.EGGPLANT: _plant.transform.localPosition = new Vector3(0,0.2f,0.28f);
					_plant.transform.localScale = new Vector3(0.8f,0.8f,1);
					break;
			// The negative x scale mirrors the plant horizontally.
			default:
				_plant.transform.localPosition = new Vector3(-0.01f,0.45f,0);
				_plant.transform.localScale = new Vector3(-0.5f,0.5f,1);
					break;

			}
			// The glow is only reached through BasePlant, so the frog is excluded before the cast.
			if (GameLogic.bossType != BOSS_TYPE.FROGGY) Destroy(((BasePlant)_plant).glow);
		}
		cageMat.mainTextureOffset = new Vector2(0,0.5f);	
	}

	/// <summary>
	/// These are fractions of _healthMax. _dmg and _dmgEffect step through them in order, and each
	/// entry is passed at most once.
	/// </summary>
	float[] _percent = new float[] { 0.66f, 0.3f, 0f };
	float[] _percentEffect = new float[]{ 1f, 0.8f, 0.6f, 0.4f, 0.2f, 0f };

	int _dmg = 0;
	int _dmgEffect;
	public override void ApplyDamage(float value, bool burn) {
		// Once the game has ended, only damage of at least DEATH_DAMAGE still counts.
		if (_health <= 0 || (GameLogic.isEnd && value < Enemies.DEATH_DAMAGE)) return;
		base.ApplyDamage(value, false);
		var sendEffect = true;
		
		// With the defaults, a hit that leaves 60% health sets _dmg to 1 and moves the cage offset
		// to (0.5,0.5). Dropping below 30% sets it to 2 and the offset to zero. Only one stage
		// advances per call, even when a large hit passes several thresholds.
		if (_dmg < _percent.Length && _health/_healthMax < _percent[_dmg]) {
			++_dmg;
			cageMat.mainTextureOffset = Vector2.one * (_dmg == 1 ? 0.5f : 0) ;
			var ef = (Transform)Instantiate(effect);
			ef.parent = transform;
			ef.localPosition = new Vector3(0,0.62f,0);
			// Moves the effect 8.6 units along -z from its parented position.
			ef.position -= Vector3.forward * 8.6f;
			sendEffect = false;
			CameraDebug.Shake();
			var col = GetCollider();
			ComicsText.Appearance(col.center - Vector2.right * CONST.CELL_SIZE.x * 0.75f, COMICS_TEXT.CLINK, 30f);
		}

		if (_dmgEffect < _percentEffect.Length && _health/_healthMax < _percentEffect[_dmgEffect]) {
			++_dmgEffect;
			// The cage stage already played the effect, shake and text in this call, so they are
			// not repeated.
			if (sendEffect) {
				var ef = (Transform)Instantiate(effect);
				ef.parent = transform;
				ef.localPosition = new Vector3(0,0.62f,0);
				ef.position -= Vector3.forward * 8.6f ;
				CameraDebug.Shake();
				ComicsText.Appearance(GetCollider().center - Vector2.right * CONST.CELL_SIZE.x * 0.75f, COMICS_TEXT.CLINK, 30f);
			}
		}

		if (_health <= 0) {
			cage.SetActive(false);
			// Eggplant keeps its scale and is moved instead.
			if (GameLogic.bossType != BOSS_TYPE.EGGPLANT) {
				_plant.transform.localScale = new Vector3(-0.8f,0.8f,1);
			} else {
				_plant.transform.localPosition = new Vector3(0.17f,0,0.3f);
			}
			
			if (GameLogic.bossType != BOSS_TYPE.FROGGY) {
				((BasePlant)_plant).Victory();
			} else {
				_plant.transform.localPosition = new Vector3(-0.01f,0,0.3f);
				((Frog)_plant).anim.Play("victory");
			}
			var f = (GameObject)Instantiate(Prefabs.fertelizerEffect[2]);
			f.transform.parent = transform;
			f.transform.localPosition = new Vector3(0,0.62f,0);
			f.transform.position -= Vector3.forward * 8.6f ;
			CameraDebug.Shake();
		}
	}

	public override TorreNor.Box _GetCollider () {
		return new TorreNor.Box(new Vector2(transform.position.x - 0.65f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.65f * CONST.CELL_RADIUS, transform.position.y + 1.5f * CONST.CELL_RADIUS));
	}
		
}
