/*
 * Collectible pickups that are launched with an upward startSpeed, fall under scaled gravity until
 * they land on a shelf, fade along the flash curve over their life and give their reward when
 * tapped. The type comes from Bonuses at Start and picks both the atlas tile and the reward. A
 * static list tracks live bonuses; removing the last one wins the level once Bonuses.count has
 * reached a positive scheduled total and no AeroBase objects remain.
 */
using UnityEngine;
using System.Collections.Generic;

public class Bonus : InputElementBase {
		
	protected const float SIZE = 0.5f;
	
	public static List<Bonus> all = new List<Bonus>();
	public static void Add (Bonus bonus) { all.Add(bonus); }
	public static void Remove (Bonus bonus) { all.Remove(bonus); }
	
	/// <summary>
	/// Texture offsets indexed by (int)_type, so their order must follow BONUS_TYPE.
	/// </summary>
	private static Vector2[] _offset = new Vector2[]{
		new Vector2(0.5f, 0.75f),
		new Vector2(0.25f, 0.5f),
		new Vector2(0.75f, 0.75f),
		new Vector2(0.25f, 0.25f),
		new Vector2(0.5f, 0.5f),
		new Vector2(0.75f, 0.5f),
		new Vector2(0, 0.5f),
		new Vector2(0, 0.25f),
	};
	
	private BONUS_TYPE _type;
	
	private float _time;
	
	private Vector3 _startPosition;
	public float startSpeed;
	
	public Transform effect;
	
	public override void Awake () {
		base.Awake();
		
		Add(this);
	}

	public override void OnDestroy () {
		base.OnDestroy ();
		
		Remove(this);
		if (GameLogic.bonusChanses!=null && GameLogic.bonusChanses.totalCount>0 && all.Count<=0 && Bonuses.count>=GameLogic.bonusChanses.totalCount && AeroBase.all.Count==0) GameLogic.GameOver(true);
	}
	
	public void Start () {
		_type = Bonuses.GetBonusType();
		if (_type == BONUS_TYPE.EARTHQUAKE) {
			GameLogic.ViewEnemy(GetType());
		}
		renderer.material.mainTextureOffset = _offset[(int)_type];
		_startPosition = transform.position;
		_startPosition.z = -7.7f;
		transform.localScale = Vector3.one*CONST.CHARACTER_SIZE_MULTIPLIER*SIZE;
	}

	private bool _fall=true;
    public void Update() {
        // At level end every remaining bonus bursts into its effect and disappears without being
        // collected.
        if (GameLogic.isEnd) {
            ((Transform)Instantiate(effect)).position = transform.position - Vector3.forward / 2;
            Destroy(gameObject);
            return;
        }
        if (GameLogic.isPause)
            return;
        _time += Time.deltaTime;
        if (_fall) {
            var lastPos = transform.position;
            // Position is p0 + v·t + 0.25·g·t² in cell units: startSpeed is the upward velocity
            // and the gravity term grows with t², so the path is a parabola.
            transform.position = _startPosition + (startSpeed * Vector3.up + 0.25f * _time * CONST.GRAVITY * CONST.CELL_SIZE.y) * _time;
            var curPos = transform.position;
            var ball = new TorreNor.Circle(new Vector2(transform.position.x, transform.position.y), CONST.CHARACTER_SIZE_MULTIPLIER * 0.5f * SIZE);
            // Shelves are tested only while the bonus is not rising, so it can pass up through a
            // shelf and land on it on the way down.
            if (curPos.y <= lastPos.y) {
                foreach (var shelf in Shelf.all) {
                    var result = shelf.IsCollision(ball);
                    if (result.isExist) {
                        // Snaps the bonus so its circle rests on the contact point, and stops all
                        // further falling.
                        transform.position = (Vector3)result.position + Vector3.up * CONST.CHARACTER_SIZE_MULTIPLIER * 0.5f * SIZE - 7.7f * Vector3.forward;
                        _fall = false;
                        break;
                    }
                }
            }
        }
		// Lifetime is 7 s, and age is the normalised age from 0 to 1.
		var age = _time/7;
		if (age>1 || transform.position.y<PathClass.YToCellCenterY(9)) {
			Destroy(gameObject);
		}
		var color = renderer.material.color;
		color.a = getFlashValue(age);
		renderer.material.color = color;
	}
	/// <summary>
	/// Piecewise-linear interpolation over the BONUS_FLASH_TIMES keys; e.g. neighbouring keys 0.8
	/// and 0.9 with values 1 and 0 give 0.5 at age 0.85. Returns 0 past the last key.
	/// </summary>
	private static float getFlashValue (float position) {
		var result = 0f;
		for (var i=1;i<CONST.BONUS_FLASH_TIMES.Length;i++) {
			if (position<=CONST.BONUS_FLASH_TIMES[i]) {
				var pos = (position-CONST.BONUS_FLASH_TIMES[i-1])/(CONST.BONUS_FLASH_TIMES[i] - CONST.BONUS_FLASH_TIMES[i-1]);
				result = (1-pos)*CONST.BONUS_FLASH_VALUES[i-1] + pos*CONST.BONUS_FLASH_VALUES[i];
				break;
			}
		}
			
		return result;
	}
	
	private bool HitTest (Vector2 position) {
		var dist = new Vector2(transform.position.x, transform.position.y) - position;
		return dist.sqrMagnitude<=CONST.CHARACTER_SIZE_MULTIPLIER*0.5f*SIZE;
	}
	
	public override PRIORITY priority {
		get {
			return PRIORITY.BONUS;
		}
	}
	
	public override InputElementBase Press (Vector2 position) {
		if (base.Press(position)==null || GameLogic.isPause) return null;
		if (HitTest(position)) {
			var comicsType = COMICS_TEXT.UNKNOWN;
			
			switch (_type){
			case BONUS_TYPE.HEALTH: comicsType = COMICS_TEXT.SEEDS; break;
			case BONUS_TYPE.FROZE:	comicsType = COMICS_TEXT.FREEZE; break;
			case BONUS_TYPE.SLOW:	comicsType = COMICS_TEXT.STUN; break;
			case BONUS_TYPE.COIN_SILVER:	comicsType = COMICS_TEXT.COINS_SILVER; break;
			case BONUS_TYPE.COIN_GOLD:	comicsType = COMICS_TEXT.COINS_GOLD; break;
			case BONUS_TYPE.POISON: comicsType = COMICS_TEXT.POISON; break;
			case BONUS_TYPE.EARTHQUAKE: comicsType = COMICS_TEXT.ROCKS; break;
			}
			// Each listed type shows a caption; a type outside the switch keeps UNKNOWN and shows
			// none.
			if (comicsType!=COMICS_TEXT.UNKNOWN) ComicsText.Appearance(transform.position, comicsType);
			
			GameLogic.TakeBonus(_type);
			((Transform)Instantiate(effect)).position = transform.position - Vector3.forward/2;
			Destroy(gameObject);
			return this;
		}
		return null;
	}
	
}
