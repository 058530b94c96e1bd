using UnityEngine;

/// <summary>
/// A boss standing at cell (10.75, 4) with the level's boss health. Its death retires the other
/// enemies and plays Death(); the subclasses end the level when their death or retire clip is over.
/// </summary>
public class DefaultBoss : BaseEnemy {
	protected new AudioSource _audio;

	public override void Init () {
		base.Init();
		_healthMax = _health = GameLogic.GetBossHealth(GameLogic.bossType);
	}

	public override void Awake () {
		base.Awake();
		_audio = base._audio.audio;
	}

	public virtual void Start () {
		transform.position = new Vector3(PathClass.XToCellCenterX(10.75f), PathClass.YToCellBottomY(4), 0.6f);
		transform.localScale *= CONST.CHARACTER_SIZE_MULTIPLIER;
	}

	protected override void StartDeath (bool burn) {
		base.StartDeath(burn);
		Death();
		Enemies.StartWin();
	}

	/// <summary>
	/// A boss without its own clips (the caged plant) wins the level at once.
	/// </summary>
	protected virtual void Death () {
		GameLogic.GameOver(true);
	}

	/// <summary>
	/// The boss is credited by its death only, so the retreat of StartWin adds nothing.
	/// </summary>
	public override void StartRetire () {
		_retireStarted = true;
	}

	public virtual void ApplyDamageBoss (float value) {
		ApplyDamage(value);
	}

	/// <summary>
	/// Called when the boss has lost the share of health an entry waited for and the next one comes.
	/// </summary>
	public void HaveProblem () {
		PlaySound(ENEMY_SOUND.ATTACK);
	}

	public override bool CanEat () {
		return false;
	}
}
