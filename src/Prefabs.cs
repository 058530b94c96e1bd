/*
 * Holds the prefabs, materials and effects set in the inspector and serves them through static
 * properties, so other code can reach them without a reference. The one instance registers itself
 * in Awake and unregisters in OnDestroy. While none exists, every getter except matLine returns
 * null. If two instances exist, the last to wake wins, and destroying either one clears the
 * reference.
 */
using UnityEngine;

public class Prefabs: MonoBehaviour {
	/// <summary>
	/// The live instance, or null before Awake or after OnDestroy.
	/// </summary>
	static Prefabs _this;

	public BasePlant[] _plantPrefabs;

	static public BasePlant[] plantPrefabs {
		get { return (_this==null)?null:_this._plantPrefabs;}
	}

	public Fertilizer _fertilizerPrefab;

	static public Fertilizer fertilizerPrefab {
		get { return (_this==null)?null:_this._fertilizerPrefab;}
	}

	public BaseEnemy[] _enemyPrefabs;

	static public BaseEnemy[] enemyPrefabs {
		get { return (_this==null)?null:_this._enemyPrefabs;}
	}

	public GoodPilotBase[] _goodPilotBase;

	static public GoodPilotBase[] goodPilotBase {
		get { return (_this==null)?null:_this._goodPilotBase;}
	}

	public DefaultBoss[] _bossPrefabs;

	static public DefaultBoss[] bossPrefabs {
		get { return (_this==null)?null:_this._bossPrefabs;}
	}

	public Parachute[] _aeroPrafab;

	static public Parachute[] aeroPrafab {
		get { return (_this==null)?null:_this._aeroPrafab;}
	}

	public Material _mat;
	public Shader _burnShader;
	public Texture _burnTexture;

	static public Material mat {
		get { return (_this==null)?null:_this._mat;}
	}

	static public Shader burnShader {
		get { return (_this==null)?null:_this._burnShader;}
	}

	static public Texture burnTexture {
		get { return (_this==null)?null:_this._burnTexture;}
	}

	public Material _matLine;

	static public Material matLine {
		// This getter reads _this directly, so it needs a live Prefabs instance.
		get { return _this._matLine;}
	}

	public Boom[] _boom;

	static public Boom[] boom {
		get { return (_this==null)?null:_this._boom;}
	}

	public GameObject _freeze;

	static public GameObject freeze {
		get { return (_this==null)?null:_this._freeze;}
	}

	public GameObject _slow;

	static public GameObject slow {
		get { return (_this==null)?null:_this._slow;}
	}

	public GameObject[] _fertelizerEffect;

	static public GameObject[] fertelizerEffect {
		get { return (_this==null)?null:_this._fertelizerEffect;}
	}

	public ParticleEmitter _burnFX;

	static public ParticleEmitter burnFX {
		get { return (_this==null)?null:_this._burnFX;}
	}

	public Frog _frog;

	static public Frog frog {
		get { return (_this==null)?null:_this._frog;}
	}

	public ComicsText _comicsTextPrefab;

	/// <summary>
	/// ComicsText.Appearance instantiates from this, so words can only appear while a Prefabs
	/// instance is alive.
	/// </summary>
	static public ComicsText comicsTextPrefab {
		get { return (_this==null)?null:_this._comicsTextPrefab;}
	}

	public Material _bubleMaterial;

	static public Material bubleMaterial {
		get { return (_this==null)?null:_this._bubleMaterial;}
	}

	public Material _textMaterial;

	static public Material textMaterial {
		get { return (_this==null)?null:_this._textMaterial;}
	}

	public BubleText[] _bubleTexts;

	static public BubleText[] bubleTexts {
		get { return (_this==null)?null:_this._bubleTexts;}
	}

	public PointText _pointText;

	static public PointText pointText {
		get { return (_this==null)?null:_this._pointText;}
	}

	/// <summary>
	/// Other objects must not read these properties before this runs; Unity gives no order for
	/// Awake across objects unless script execution order sets one.
	/// </summary>
	public void Awake() {
		_this = this;
	}

	public void OnDestroy() {
		_this = null;
	}
}
