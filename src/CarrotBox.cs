/*
 * Drives a jumping enemy whose run is split by StartAttack, which fires at the node where
 * CanAttack holds. Before that call _back is true and PlayAnim uses the regular clips. StartAttack
 * asks SelectTarget which of three gadgets to raise, clears _back, flips the character, shifts the
 * box UVs and lights the matching glow. Reach records the box type, raises that gadget's level and
 * pays out. gadgetLevels and takenBox are static, so they carry over between instances until Reset
 * clears them, and Awake and OnDestroy keep the all list of live instances current.
 */
using UnityEngine;
using System.Collections.Generic;

public class CarrotBox : JumpEnemy
{
    public GameObject[] glows;
    public MeshFilter box;

    /// <summary>
    /// Box types in the order Reach recorded them; only Reset clears the list.
    /// </summary>
    public static List<CARROT_BOX_TYPE> takenBox = new List<CARROT_BOX_TYPE>();
    /// <summary>
    /// Level of each of the three gadgets, indexed by _target; Reach caps each at 3, and
    /// SelectTarget reads them to pick the next target.
    /// </summary>
    public static int[] gadgetLevels = new int[3];
    public static List<CarrotBox> all = new List<CarrotBox>();

    public CARROT_BOX_TYPE boxType = CARROT_BOX_TYPE.NO;

    /// <summary>
    /// Finds the highest gadget level and how many gadgets share it, then sets _target and returns
    /// a level that StartAttack uses as a 1-based glow index.
    /// </summary>
    private int SelectTarget()
    {
        int maxLevel = 0, candidatesMaxLevel = 0;
        int i;
        for (i = 0; i < 3; i++)
        {
            if (gadgetLevels[i] > maxLevel)
            {
                maxLevel = gadgetLevels[i];
                candidatesMaxLevel = 1;
            }
            else if (gadgetLevels[i] == maxLevel)
                candidatesMaxLevel++;
        }
        switch (candidatesMaxLevel)
        {
            case 0: //3 костыля все 3 хоть и одного уровня но не попадают (такого на 1 уже не происходит)
            case 3:// 3 гаджета одного уровня
                // All three equal: at 3 each the box switches to coins and returns 0, which
                // StartAttack never uses as an index because it skips the glow for coins; below 3
                // it returns one above them, e.g. {1,1,1} returns 2 with a random target.
                if (maxLevel >= 3)
                {
                    boxType = CARROT_BOX_TYPE.COINS;
                    maxLevel = 0;
                }
                else
                    maxLevel++;
                _target = Mathf.Min((int)(Random.value * 3), 2);
                break;
            // Example: {1,1,0} has two at level 1, so the target is gadget 2 and the return value
            // is 1, lighting glows[0].
            case 2:// 2 гаджета одинагового уровня, уже уровняли их, их запрещаем, выбираем 3 на этот уровень для подтягивания до следующего
                for (i = 0; i < 3; i++)
                {
                    if (gadgetLevels[i] < maxLevel)
                    {
                        _target = i; break;
                    }
                }
                break;
            case 1:// 1 гаджета уже одинагового уровень, уже уровняли, его запрещаем. Выбираем между 2 оставшимися гаджетами
                // The ascending search finds the lowest-index gadget below the maximum and the
                // descending one finds the highest, so each lagging gadget has an even chance;
                // e.g. {2,1,1} targets 1 or 2 and returns 2.
                if (Random.value > 0.5f)
                {
                    for (i = 0; i < 3; i++)
                        if (gadgetLevels[i] < maxLevel)
                        {
                            _target = i;
                            break;
                        }
                }
                else
                {
                    for (i = 2; i >= 0; i--)
                        if (gadgetLevels[i] < maxLevel)
                        {
                            _target = i;
                            break;
                        }
                }
                break;
        }
        return maxLevel;
    }

    public override void Init()
    {
        base.Init();
        _healthMax = _health = 10.5f;
        animLength[(int)ENEMY_ANIM.ATTACK] = 0.6666667f;
        // Speed is clip length over the wanted duration, so a 1 s clip plays at 1.5 to finish in
        // about 0.667 s.
        anim[_animName[(int)ENEMY_ANIM.ATTACK]].speed = anim[_animName[(int)ENEMY_ANIM.ATTACK]].length /
                                                         animLength[(int)ENEMY_ANIM.ATTACK];
        animLength[(int)ENEMY_ANIM.DAMAGE2] = 0.6666667f;
        anim[_animName[(int)ENEMY_ANIM.DAMAGE2]].speed = anim[_animName[(int)ENEMY_ANIM.DAMAGE2]].length /
                                                          animLength[(int)ENEMY_ANIM.DAMAGE2];
        _back = true;
        foreach (var glow in glows)
        {
            glow.SetActive(false);
        }

        // Random.value can return 1.0, which would make the index 3, so it is capped at 2.
        _target = Mathf.Min((int)(Random.value * 3), 2);
    }

    public override TorreNor.Box _GetCollider()
    {
        // Hit box spans from 0.4 cell radius left to 0.2 right of the pivot and from its y up 1.2
        // cell radius.
        return new TorreNor.Box(new Vector2(transform.position.x - 0.4f * CONST.CELL_RADIUS, transform.position.y), new Vector2(transform.position.x + 0.2f * CONST.CELL_RADIUS, transform.position.y + 1.2f * CONST.CELL_RADIUS));
    }

    protected override bool CanAttack()
    {
        return _nextNode == Node.endNodes[3];
    }

    protected override void ChangeState()
    {
        if (smr == null)
            return;

        // Instantiate copies the shared mesh so that the UV edit does not change other renderers
        // that use the same asset.
        var mesh = (Mesh)Instantiate(smr.sharedMesh);
        Vector2[] arr = mesh.uv;
        for (int i = 0; i < arr.Length; i++)
        {
            // The first eight UVs shift right by 0.25; every later one shifts by (0.497, -0.069).
            if (i > 7)
                arr[i] += new Vector2(0.497f, -0.069f);
            else
                arr[i] += Vector2.right * 0.25f; 
                
        }
        mesh.uv = arr;
        smr.sharedMesh = mesh;
    }

    public override bool CanEat()
    {
        return false;
    }

    public override bool PumpkinCollide(Node node)
    {
        return false;
    }

    protected override void StartAttack()
    {
        int l = SelectTarget();
        _back = false;
        _phase = JUMP_ENEMY_PHASE.MOVE_IN_CELL;
        var x = transform.localScale;
        // Negating the x scale mirrors the character to face the other way.
        x.x *= -1;
        transform.localScale = x;
        _currentNode = _nextNode;
        NextPhase(false);
        // MeshFilter.mesh hands back a per-object mesh instance, so this UV change stays on this
        // box.
        var mesh = box.mesh;
        var arr = mesh.uv;
        Debug.Log(boxType);

        if (boxType != CARROT_BOX_TYPE.COINS)
        {
            for (int i = 0; i < 4; i++)
                arr[i] += new Vector2(1, 1);

            // SelectTarget returns at least 1 whenever the box is not coins, so l - 1 is a valid
            // glow index here.
            glows[l - 1].SetActive(true);
        }

        mesh.uv = arr;
        box.mesh = mesh;
    }

    protected override float PlayAnim(int anim, float time, bool blend)
    {
        // Once the attack has started, clips 2 to 5 are redirected to 6 to 9; e.g. clip 3 plays as
        // 7.
        if (!_back && anim >= 2 && anim <= 5)
            anim += 4;
        return base.PlayAnim(anim, time, blend);
    }

    protected override void StartDeath(bool burn)
    {
        // The burn flag is ignored; death is always started as non-burning.
        base.StartDeath(false);
        // The effect spawns only after StartAttack has cleared _back, placed at the box with z set
        // to -7.
        if (!_back)
        {
            var v = (GameObject)Instantiate(Prefabs.fertelizerEffect[3]);
            var p = box.transform.position;
            p.z = -7;
            v.transform.position = p;
        }

        foreach (var g in glows)
            g.SetActive(false);

    }


    public override void Awake()
    {
        base.Awake();
        all.Add(this);
    }

    public override void OnDestroy()
    {
        base.OnDestroy();
        all.Remove(this);
    }

    public static void Reset()
    {
        takenBox.Clear();
        gadgetLevels = new int[3];
    }

    static CARROT_BOX_TYPE GetType()
    {
        return CARROT_BOX_TYPE.GADGET;
    }

    public void Reach()
    {
        takenBox.Add(boxType);
        switch (boxType)
        {
            case CARROT_BOX_TYPE.COINS:
                GameLogic.TakeBonus(BONUS_TYPE.COIN_SILVER);
                break;
            case CARROT_BOX_TYPE.GADGET:
                // Raises the targeted gadget by one, capped at 3.
                if (++gadgetLevels[_target] > 3)
                    gadgetLevels[_target] = 3;
                // Gadget ids map 0 to 1, 1 to 2 and 2 to 0.
                GameLogic.TakeGadget(_target != 2 ? _target + 1 : 0);
                break;
        }
        // Every box type, including NO, adds 400 points.
        GameLogic.AddPoints(400, "REACH CARROT");
    }

    public override void StartRetire()
    {
        // Only clears the flag and does not call the base implementation.
        _retireStarted = false;
    }
}
