/*
 * Attacks by jumping onto a shelf cell: Aim snaps a target to the nearest shelf column, Shot
 * starts the jump, UpdatePhase moves the body along an arc and back, and NextPhase deals area
 * damage on landing. These methods share _startPosition, the home spot captured on the first aim,
 * and _targetPosition, where zero means no target. When _upgradeValue is above 1, every third jump
 * is a super jump with doubled damage and a wider blast. MakeShot makes no ammo.
 */
using System;
using UnityEngine;

public class Pumpkin : BasePlant
{
    public Renderer arrow;
    private Node _node;
    private bool _isSuper = false;
    public SkinnedMeshRenderer smr;
    public Mesh[] meshes;
    public AudioClip jumpStart;
    public AudioClip jumpEnd;
    /// <summary>
    /// ATTACK_LOOP repeats left before the attack moves on; reset to 8 on each landing.
    /// </summary>
    private int _visibleCount = 8;

    private Vector3 _startPosition = Vector3.zero;
    private Vector3 _targetPosition = Vector3.zero;

    /// <summary>
    /// Starts at 1 so that, with the cycle in NextPhase, jump three is the first super one.
    /// </summary>
    protected int _ammoNumber = 1;

    public override bool HitTest(Vector2 position)
    {
        Vector2 localPos = new Vector2(position.x - this.transform.position.x, position.y - this.transform.position.y);
        // Once home is known the hit area is measured from it, so the plant stays clickable at
        // home while airborne.
        if (_startPosition != Vector3.zero)
        {
            localPos = new Vector2(position.x - _startPosition.x, position.y - _startPosition.y);
        }
        return this._hitRect.Contains(localPos);
    }

    public override void Init()
    {
        param = new PlantParameter(0, 11, 1, 0, 0);
        for (int i = 0; i < 10; i++)
        {
            // Phases whose clip is absent keep the length PlantParameter gave them.
            if (anim[_animName[i]])
            {
                param.phaseLength[i] = anim[_animName[i]].length;
                // RELOAD_LOOP is stretched to 1.5 times its length and its animation slowed to match,
                // so clip and phase still end together.
                if (i == (int)PLANT_PHASE.RELOAD_LOOP)
                {
                    param.phaseLength[i] *= 1.5f;
                    anim[_animName[i]].speed /= 1.5f;
                }
            }
        }
        _ammoCount = param.ammoCount;
        NextPhase(false);
        AfterUpgrade();
    }

    protected override void UpdatePhase()
    {
        _time += Time.deltaTime;

        if (_time >= param.phaseLength[(int)_phase])
        {
            // Leftover time carries into the next phase instead of being dropped.
            _time -= param.phaseLength[(int)_phase];

            if (_phase == PLANT_PHASE.IDLE)
            {
                _phase = PLANT_PHASE.NO;
            }
            else if (_phase == PLANT_PHASE.ATTACK_LOOP)
            {
                // Stepping back to ATTACK makes NextPhase advance from there; this repeats until
                // the eighth end of ATTACK_LOOP lets it move on.
                _visibleCount--;
                if (_visibleCount > 0)
                    _phase = PLANT_PHASE.ATTACK;
            }

            NextPhase(false);
        }

        float k = _time / param.phaseLength[(int)_phase];

        if (_phase == PLANT_PHASE.AIM_LOOP)
        {
            // Linear move from start to target plus an arc k(1 - k), highest at k = 0.5; its
            // height grows with the flight time, the AIM_LOOP length. z is pushed to -7.
            this.transform.position = (1 - k) * _startPosition + k * _targetPosition + Vector3.up * k * (1 - k) * CONST.CELL_SIZE.y * 10 * param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] + Vector3.forward * -7;
        }
        else if (_phase > PLANT_PHASE.AIM_LOOP && _phase <= PLANT_PHASE.ATTACK_END)
        {
            // From after AIM_LOOP through ATTACK_END the body stays on the landing spot; in other
            // phases it is pinned home once home is known.
            this.transform.position = _targetPosition + Vector3.forward * -7;
        }
        else if (_startPosition != Vector3.zero)
        {
            this.transform.position = _startPosition;
        }
        if (_phase == PLANT_PHASE.ATTACK_LOOP)
        {
            foreach (BaseEnemy enemy in BaseEnemy.all)
            {
                // Touching any enemy ends ATTACK_LOOP at once with a blended change and a fresh
                // timer.
                if (enemy.PumpkinCollide(_node))
                {
                    _time = 0;
                    NextPhase(true);
                    break;
                }
            }
        }
        UpdateReload();
    }

    public override BaseAmmo MakeShot()
    {
        // Damage comes from the landing blast in NextPhase instead.
        return null;
    }

    public override void Aim(Vector2 position)
    {
        if (_phase == PLANT_PHASE.IDLE)
        {
            _targetPosition = position;

            bool found = false;
            float distanseSQR = int.MaxValue;

            foreach (Shelf shelf in Shelf.all)
            {
                for (int nx = shelf.x; nx < shelf.x + shelf.width; nx++)
                {
                    // Every column of every shelf is scored half a row above the shelf's y, and
                    // only columns 2 to 11 qualify.
                    float nodDist = (position - (Vector2)PathClass.XYToCellCenter(nx, shelf.y + 0.5f)).sqrMagnitude;
                    if (nx >= 2 && nx <= 11 && nodDist < distanseSQR)
                    {
                        distanseSQR = nodDist;
                        _node = new Node(nx, shelf.y, shelf);
                        found = true;
                    }
                }
            }

            if (!found)
            {
                // A cleared target makes Shot refuse to jump.
                _targetPosition = Vector3.zero;
                arrow.enabled = false;
                return;
            }
            arrow.enabled = true;
            _targetPosition.x = PathClass.XToCellCenterX(_node.x);
            // The landing spot is 0.15 cell below the row center; the arrow sits 0.15 cell above
            // it, at the row center.
            _targetPosition.y = PathClass.YToCellCenterY(_node.y) - 0.15f * CONST.CELL_SIZE.y;
            arrow.transform.position = _targetPosition + 0.15f * CONST.CELL_SIZE.y * Vector3.up;
       
            if (_startPosition == Vector3.zero)
            {
                // Home is captured on the first successful aim only; the target takes home's z.
                _startPosition = this.transform.position;
            }
            
            _targetPosition.z = _startPosition.z;
        }
    }

    public override void Shot()
    {
        if (_phase == PLANT_PHASE.IDLE && _targetPosition != Vector3.zero)
        {
            _time = 0;
            // Flight time scales with distance: two cell radii takes one clip length, four radii
            // two. The clip speed is then set so it plays once over the flight.
            param.phaseLength[(int)PLANT_PHASE.AIM_LOOP] = anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].length * (_targetPosition - _startPosition).magnitude / (CONST.CELL_RADIUS * 2);
            anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].speed = anim[_animName[(int)PLANT_PHASE.AIM_LOOP]].length / param.phaseLength[(int)PLANT_PHASE.AIM_LOOP];

            NextPhase(true);
            // Each jump costs 200 points; a landing that hits adds 200 back.
            GameLogic.AddPoints(-200, "PUMPKIN SHOT");
        }
        arrow.enabled = false;
        Debug.Log("Shot");
        if (_phase > PLANT_PHASE.ATTACK_END && _phase < PLANT_PHASE.ATTACK_END + 3 && _canBuble)
        {
            _buble = BubleText.Create(this.transform.position + new Vector3(0.3f, 0.6f), 4, 2.5f);
            _canBuble = false;
        }
    }

    public override void Shot(bool quake)
    {
        Debug.Log("Shot quake");
        if (quake)
        {
            arrow.enabled = false;
        }
        else
        {
            base.Shot(quake);
        }

    }

    public override void StartReload()
    {
        // Reload is ignored from AIM_START through ATTACK_END; otherwise it jumps straight to
        // RELOAD_START.
        if (_phase >= PLANT_PHASE.AIM_START && _phase <= PLANT_PHASE.ATTACK_END)
            return;
        _phase = PLANT_PHASE.RELOAD_START;
        _time = 0;
        anim.Play(_animName[(int)_phase]);
    }

    protected override void NextPhase(bool blend)
    {
        if (_phase > PLANT_PHASE.ATTACK_END)
        {
            // The target is cleared after the attack, so a new Aim is needed before the next jump.
            _targetPosition = Vector3.zero;
            base.NextPhase(blend);
        }
        else
        {
            if (_phase == PLANT_PHASE.ATTACK_END)
            {
                int num = 0;
                int hit = 0;
                // Base damage is 4.01, or 6.01 with the pumpkin upgrade, plus 1.01 for extra
                // damage, plus the gadget bonus indexed by level minus 1.
                float attack = (Upgrade.GetValue(UPGRADE_ENTITY.PUMPKIN) >= 1 ? 6.01f : 4.01f);
                if (Upgrade.IsAddDamage())
                    attack += 1.01f;
                if (this.GetGadgetLevel() > 0)
                    attack += CONST.PUMPKIN_SECRET_ADD_DAMAGE[this.GetGadgetLevel() - 1];
                if (_isSuper)
                {
                    attack *= 2;
                    // A super landing doubles damage, widens the radius 1.5 times, spawns an
                    // effect under the same parent, and counts RED_PUMPKIN when MakeDamage returns
                    // 4 or more.
                    num = Boom.MakeDamage(this.transform.position, 1.4f * CONST.CELL_RADIUS * 1.5f, attack, true, out hit);
                    GameObject go = UnityEngine.Object.Instantiate(Prefabs.fertelizerEffect[4]) as GameObject;
                    go.transform.parent = this.transform.parent;
                    go.transform.position = this.transform.position;
                    ComicsText.Appearance(this.transform.position, COMICS_TEXT.KABOOM);
                    if(num >= 4) {
                        APvDZ_Progress.IncParam(ACHIEVEMENT.RED_PUMPKIN);
                    }
                }
                else
                {
                    num = Boom.Show(this.transform.position, 1.4f * CONST.CELL_RADIUS, attack, true, 0, true, out hit);
                }
                
                if (hit > 0)
                {
                    GameLogic.AddPoints(200, "PUMPKIN HIT");
                }
                _visibleCount = 8;
                // From 1: landing one gives 2, landing two gives 3, which resets to 0 and arms
                // super for jump three. The cycle repeats for jumps 6, 9 and on.
                if (++_ammoNumber >= 3)
                {
                    _ammoNumber = 0;
                    _isSuper = (_upgradeValue > 1);
                    SetSuperMaterial(_isSuper);
                }
                else
                {
                    _isSuper = false;
                    SetSuperMaterial(_isSuper);
                }
                // If the phase reads VICTORY here, it returns before advancing or playing a clip.
                if (_phase == PLANT_PHASE.VICTORY)
                    return;
            }
            _phase++;
            // AIM_START cross-fades over speed × length × 0.125, so a 2 s clip at speed 1 fades
            // over 0.25; other phases switch at once.
            if (_phase != PLANT_PHASE.AIM_START)
                anim.Play(_animName[(int)_phase]);
            else
                anim.CrossFade(_animName[(int)_phase], anim[_animName[(int)_phase]].speed * anim[_animName[(int)_phase]].length * 0.125f);
            if (_phase == PLANT_PHASE.AIM_START)
            {
                PlaySound(PUMPKIN_SOUND.JUMP_START);
            }
            else if (_phase == PLANT_PHASE.ATTACK)
            {
                PlaySound(PUMPKIN_SOUND.JUMP_END);
            }
        }
    }

    private void SetSuperMaterial(bool isSuper)
    {
        // The super look is a swapped shared mesh: index 1 for super, 0 otherwise.
        smr.sharedMesh = meshes[isSuper ? 1 : 0];
    }

    public override void AfterUpgrade()
    {
        base.AfterUpgrade();
        // At level 1 or below super can never be armed, so the normal mesh is restored.
        if (_upgradeValue <= 1)
        {
            SetSuperMaterial(false);
        }
    }

    private void PlaySound(PUMPKIN_SOUND sound)
    {

        // Maps the enum to its clip and hands it to the clip-taking PlaySound.
        switch (sound)
        {
            case PUMPKIN_SOUND.JUMP_START: PlaySound(jumpStart); break;
            case PUMPKIN_SOUND.JUMP_END: PlaySound(jumpEnd); break;
        }
    }

    public override void Victory()
    {
        // Snaps home first so a victory mid-jump does not leave the body at the target.
        if (_startPosition != Vector3.zero)
        {
            this.transform.position = _startPosition;
        }
        base.Victory();
    }
}
