/*
 * Puts a weakening status on board gems as marks and, when marked gems are lost during a move,
 * cuts the aim power of every player monster. Activation picks a trigger by the activate time:
 * player damage, round end, the enemy's death, separate enemy attacks or enemy attack. Each
 * trigger leads to PerformEnemyAttackFunc or EndWholeRoundFunc2, which place marks through
 * CreateBomb under a cap counted by GetNumGemWithBomb. FingerDownFunc and PerformPlayerAttackFunc
 * bracket each move to count the marks that disappeared. Every placed status is kept in
 * allGemStatus, which Save and Load write and rebuild together with the round, death and attack
 * counters.
 */
using System.Collections.Generic;
using UnityEngine;

public class WeakenGemEA : NewEnemyAttribute
{
    private readonly int _numWhenStart;
    private readonly int _numPerRound;
    private readonly int _maxNumOfBomb;

    /// <summary>
    /// The per-gem weakening fraction is read and written only through the property below.
    /// </summary>
    private MH.MFloatParam _e_weakenPercentPerGem = new MH.MFloatParam();
    private float _weakenPercentPerGem 
    { 
        get { return _e_weakenPercentPerGem.Value; }
        set { _e_weakenPercentPerGem.Value = value; }
    }

    /// <summary>
    /// Holds every status placed by CreateBomb or restored by Load; purges drop entries whose
    /// AlreadySafeRemoved is set.
    /// </summary>
    List<GemStatus> allGemStatus = new List<GemStatus>();
    private readonly GemStatus _gemStatus;
    /// <summary>
    /// Picks the trigger in _Activate: 0 enemy attack, 1 and 8 damage to the player, 2 pre-emptive
    /// damage with a fixed pattern, 3 round end, 4 death, 5 any separate attack, 6 this enemy's
    /// separate attack, 7 rounds in which this enemy attacked.
    /// </summary>
    protected readonly int _activateTime;
    protected readonly bool _withPreEmptiveStrike;
    protected bool _usedPreEmptiveStrike;
    protected bool _removeIfDie;
    protected bool _removeIfGameOver;
    private bool _hadChange;
    private bool _willResetIfPlayerDied;
    /// <summary>
    /// Grows once per round in which this enemy attacked and scales the mark cap in
    /// EndWholeRoundFunc2; it is saved, and it is cleared on game over or retry when reset is
    /// enabled.
    /// </summary>
    private int _numTimeEnemyAttacked;
    private int _maxChangePerAttack;
    private bool isAttackedThisRound;
    private int _element;
    /// <summary>
    /// Count of live marks taken when the finger goes down, then lowered by marks safe-removed
    /// during the move.
    /// </summary>
    private int _NumOfBombBefore;
    private readonly SkillCondition _skillCondition;
    private readonly int _removeAfterDieTime;
    /// <summary>
    /// Deaths of this enemy counted by DieFunc2, at most one per activation; it decides whether
    /// _Activate clears the list and whether _DeActivate removes the marks.
    /// </summary>
    private int _nOfDieTime;
    private int _changePreRound;
    private int _initialChangeActivateTime7;

    public WeakenGemEA(float weakenPercentPerGem, int numWhenStart, int numPerRound, 
                       int maxNumOfBomb = 30, int activateTime = 0, bool withPreEmptiveStrike = false, bool removeIfDie = false, 
                       int element = -1, SkillCondition skillCondition = null, int removeAfterDieTime = 0, int changePreRound = 30,
                       int maxChangePerAttack = 99, bool willResetIfPlayerDied = true, int initialChangeForActivateTime7 = 0)
    {
        // The template's _statusCounter is set to allGemStatus, and CreateBomb clones this
        // template for each mark.
        _gemStatus = new WeakenGemStatus() {_statusCounter = allGemStatus};
        _weakenPercentPerGem = weakenPercentPerGem;
        _numWhenStart = numWhenStart;
        _numPerRound = numPerRound;
        _maxNumOfBomb = maxNumOfBomb;
        _activateTime = activateTime;
        _withPreEmptiveStrike = withPreEmptiveStrike;
        _removeIfDie = removeIfDie;
        _element = element;
        _skillCondition = skillCondition;
        _removeAfterDieTime = removeAfterDieTime;
        _nOfDieTime = 0;
        _changePreRound = changePreRound;
        _willResetIfPlayerDied = willResetIfPlayerDied;
        _maxChangePerAttack = maxChangePerAttack;
        _initialChangeActivateTime7 = initialChangeForActivateTime7;
    }

    protected override void _Activate()
    {
        switch (_element)
        {
        case 1:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON263);
            break;
        case 2:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON264);
            break;
        case 3:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON265);
            break;
        case 4:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON266);
            break;
        case 5:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON267);
            break;
        case 6:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON268);
            break;
        default:
            _enemyInstance.DisplayBossIcon(IconIndex.ICON215);
            break;
        }
        // With a positive death limit the list survives later activations once the enemy has died,
        // so _DeActivate can still remove earlier marks; with a negative limit it is never cleared
        // here.
        if (_removeAfterDieTime == 0)
        {
            allGemStatus.Clear();
        }
        else if (_removeAfterDieTime > 0 && _nOfDieTime == 0)
        {
            allGemStatus.Clear();
        }

        SkillInstance.fingerDownEvent += FingerDownFunc;
        SkillInstance.performPlayerAttackEvent += PerformPlayerAttackFunc;
        SkillInstance.changePuzzleGemEvent += ChangePuzzleGemFunc;
        switch (_activateTime)
        {
        case 2:
            SkillInstance.alterToPlayerDamageEvent += AlterToPlayerDamageFunc;
            break;
        case 3:
            SkillInstance.endWholeRoundEvent += EndWholeRoundFunc;
            break;
        case 4:
            // Removing first keeps a repeated activation from subscribing DieFunc twice.
            _enemyInstance.dieEvent -= DieFunc;
            _enemyInstance.dieEvent += DieFunc;
            break;
        case 5:
            if (_skillCondition != null)
            {
                if (_skillCondition is SC_Enemy_HP)
                {
                    (_skillCondition as SC_Enemy_HP).SetEnemyInstance(_enemyInstance);
                }
                _skillCondition.Activate(_enemyInstance);
                // Any enemy's separate attack places marks here, not only this enemy's; case 6
                // filters to this enemy.
                SkillInstance.separateEnemyAttackEvent += SeparateEnemyAttackFunc;
            }
            break;
        case 6:
            if (_skillCondition != null)
            {
                if (_skillCondition is SC_Enemy_HP)
                {
                    (_skillCondition as SC_Enemy_HP).SetEnemyInstance(_enemyInstance);
                }
                _skillCondition.Activate(_enemyInstance);
                SkillInstance.separateEnemyAttackEvent += SeparateEnemyAttackFunc2;
            }
            break;
        case 7:
            // The starting marks are placed below, as for every activate time.
            if (_willResetIfPlayerDied)
            {
                SkillInstance.gameOverEvent += RetrySuccessFunc;
                SkillInstance.retrySuccessEvent += RetrySuccessFunc;
            }
            SkillInstance.endWholeRoundEvent += EndWholeRoundFunc2;
            SkillInstance.separateEnemyAttackEvent += SeparateEnemyAttackFunc3;
            break;
        case 8:
            SkillInstance.alterToPlayerDamageEvent += AlterToPlayerDamageFunc;
            break;
        }

        // Activate times 0 and 1 hook their trigger only when _numPerRound is non-zero; the other
        // times are handled in the switch above, where 2 and 8 subscribe to player damage
        // regardless of it.
        if (_numPerRound != 0)
        {
            switch (_activateTime)
            {
            case 0:
                SkillInstance.performEnemyAttackEvent += PerformEnemyAttackFunc;
                break;
            case 1:
                SkillInstance.alterToPlayerDamageEvent += AlterToPlayerDamageFunc;
                break;
            default:
                break;
            }
        }

        if (_removeAfterDieTime > 0)
        {
            // DieFunc2 unsubscribes itself after one death, so it is re-added on every activation
            // and counts one death per activation.
            _enemyInstance.dieEvent -= DieFunc2;
            _enemyInstance.dieEvent += DieFunc2;
        }

        // Starting marks fill only up to the cap: with 28 marks on the board, a cap of 30 and five
        // starting marks, two are placed and the other three passes only advance the count. A
        // board already at the cap returns before _hadChange is set.
        if (RestoreGameplay.useNewEnemy)
        {
            var nGemWithBomb = GetNumGemWithBomb();
            if (nGemWithBomb >= _maxNumOfBomb)
            {
                return;
            }
            
            for (var i = 0; i < _numWhenStart; i++)
            {
                if (nGemWithBomb < _maxNumOfBomb)
                {
                    CreateBomb(1, true);
                }
                nGemWithBomb++;
            }
            _hadChange = true;
        }
        else if(_withPreEmptiveStrike)
        {
            _usedPreEmptiveStrike = true;
        }
    }

    protected override void _DeActivate()
    {
        // Every handler that any activate time could add is removed; removing one that was not
        // added has no effect on a C# event.
        SkillInstance.performPlayerAttackEvent -= PerformPlayerAttackFunc;
        SkillInstance.performEnemyAttackEvent -= PerformEnemyAttackFunc;
        SkillInstance.alterToPlayerDamageEvent -= AlterToPlayerDamageFunc;
        SkillInstance.gameOverEvent -= RemoveAllBomb;
        SkillInstance.endWholeRoundEvent -= PerformEnemyAttackFunc;
        SkillInstance.endWholeRoundEvent -= EndWholeRoundFunc;
        SkillInstance.endWholeRoundEvent -= EndWholeRoundFunc2;
        SkillInstance.separateEnemyAttackEvent -= SeparateEnemyAttackFunc;
        SkillInstance.separateEnemyAttackEvent -= SeparateEnemyAttackFunc2;
        SkillInstance.separateEnemyAttackEvent -= SeparateEnemyAttackFunc3;
        SkillInstance.alterToPlayerDamageEvent -= AlterToPlayerDamageFunc2;
        SkillInstance.fingerDownEvent -= FingerDownFunc;
        SkillInstance.changePuzzleGemEvent -= ChangePuzzleGemFunc;
        SkillInstance.gameOverEvent -= RetrySuccessFunc;
        SkillInstance.retrySuccessEvent -= RetrySuccessFunc;

        // With a death limit of 1, the first death gives 1, too few, and _Activate keeps the list;
        // the second gives 2, which is at least 2, so the marks are removed on deactivation.
        if (_removeAfterDieTime == 0 && _removeIfDie)
        {
            RemoveAllBomb();
        }
        else if(_removeAfterDieTime > 0 && _nOfDieTime >= _removeAfterDieTime + 1)
        {
            RemoveAllBomb();
        }
    }

    /// <summary>
    /// Any gem passed to the change event loses its weakening status.
    /// </summary>
    void ChangePuzzleGemFunc(PuzzleGem gem, int type)
    {
        gem.RemoveStatus<WeakenGemStatus>();
    }

    /// <summary>
    /// Runs when a finger goes down, before the move: it first drops safe-removed statuses, then
    /// records how many of the rest still sit on a gem, the baseline PerformPlayerAttackFunc
    /// compares against.
    /// </summary>
    void FingerDownFunc(int a , int b)
    {
        List<GemStatus> aliveStatus = new List<GemStatus>();
        allGemStatus.RemoveAll((status) =>
        {
            return status != null && status is WeakenGemStatus && (status as WeakenGemStatus).AlreadySafeRemoved;
        });
        foreach (var status in allGemStatus)
        {
            if (status != null && status.gem != null)
            {
                aliveStatus.Add(status);
            }
        }
        _NumOfBombBefore = aliveStatus.Count;
    }

    void PerformPlayerAttackFunc()
    {
        var tDeadGemAfterChange = 0;
        List<GemStatus> aliveStatusAfterChange = new List<GemStatus>();
        foreach (var status in allGemStatus)
        {
            // A status safe-removed during the move lowers the baseline instead of counting as
            // lost; any other status still on a gem counts as alive.
            if (status != null && status is WeakenGemStatus && (status as WeakenGemStatus).AlreadySafeRemoved)
            {
                _NumOfBombBefore -= 1;
            }
            else if (status != null && status.gem != null)
            {
                aliveStatusAfterChange.Add(status);
            }
        }
        allGemStatus.RemoveAll((status) =>
        {
            return status != null && status is WeakenGemStatus && (status as WeakenGemStatus).AlreadySafeRemoved;
        });
        // What remains of the baseline is marks that left the board without safe removal. For
        // example, 5 at finger down, 1 safe-removed and 2 still alive gives 4 - 2 = 2 lost, so
        // 0.15 per gem makes the multiplier 0.7; 7 lost would give -0.05, clamped to 0.
        tDeadGemAfterChange = _NumOfBombBefore - aliveStatusAfterChange.Count;
        if (tDeadGemAfterChange > 0)
        {
            var mult = 1f - tDeadGemAfterChange * _weakenPercentPerGem;
            if (mult < 0f)
            {
                mult = 0f;
            }
            foreach (var data in Labyrinth.LevelPlayerMonster)
            {
                // The multiplier scales each player monster's current aim power in place.
                data.mData.mAimPower *= mult;
                data.JumpDigital();
            }
        }
        // Set on every player attack, whether or not marks were lost.
        Labyrinth.delayPlayerAttack = true;
    }

    /// <summary>
    /// Used by activate time 5: every separate enemy attack places marks, and the ref arguments are
    /// left unchanged.
    /// </summary>
    void SeparateEnemyAttackFunc(EnemyInstance enemyInstance, ref bool canAttack, ref float additionalSeparateTime, ref float overrideDamage, ref float additionalTimeBeforeAttack)
    {
        PerformEnemyAttackFunc();
    }

    /// <summary>
    /// Used by activate time 6: only separate attacks by this enemy place marks.
    /// </summary>
    void SeparateEnemyAttackFunc2(EnemyInstance enemyInstance, ref bool canAttack, ref float additionalSeparateTime, ref float overrideDamage, ref float additionalTimeBeforeAttack)
    {
        if (_enemyInstance == enemyInstance)
        {
            PerformEnemyAttackFunc();
        }
    }

    /// <summary>
    /// Used by activate time 7: it only flags that this enemy attacked, and the marks are placed at
    /// the end of the round.
    /// </summary>
    void SeparateEnemyAttackFunc3(EnemyInstance enemyInstance, ref bool canAttack, ref float additionalSeparateTime, ref float overrideDamage, ref float additionalTimeBeforeAttack)
    {
        if (_enemyInstance == enemyInstance)
        {
            isAttackedThisRound = true;
        }
    }

    void AlterToPlayerDamageFunc2(ref float damage, EnemyInstance enemyInstance, int element, bool directAttack, int ignoreReduceDamage, bool ignoreIncreaseDamage, bool ignoreSideEffect, bool isTesting)
    {
        if (!isTesting && _enemyInstance == enemyInstance)
        {
            isAttackedThisRound = true;
        }
    }

    void EndWholeRoundFunc2()
    {
        // Each round with an attack raises the count, and the cap becomes min(_maxChangePerAttack,
        // count × _initialChangeActivateTime7), with at most _initialChangeActivateTime7 marks
        // placed. For example, with 3 per attack and a limit of 99, the second attack allows 6, so
        // with 4 already on the board only 2 are added.
        if (isAttackedThisRound)
        {
            if (_activateTime == 7 || _activateTime == 8)
            {
                _numTimeEnemyAttacked++;
                // The flag is cleared only here, so a round without an attack leaves the count
                // unchanged.
                isAttackedThisRound = false;
                var nGemWithBomb = GetNumGemWithBomb();
                if (nGemWithBomb >= Mathf.Min(_maxChangePerAttack, _numTimeEnemyAttacked * (_initialChangeActivateTime7)))
                {
                    return;
                }
        
                for (var i = 0; i < _initialChangeActivateTime7; i++)
                {
                    if (nGemWithBomb < Mathf.Min(_maxChangePerAttack, _numTimeEnemyAttacked * (_initialChangeActivateTime7)))
                    {
                        CreateBomb(1, true);
                    }
                    nGemWithBomb++;
                }
            }
        }
    }
    
    void EndWholeRoundFunc()
    {
        // Only rounds in which the player moved place marks; _hadChange stays false until
        // PerformEnemyAttackFunc sets it, and Load checks that value.
        if (Puzzle.protectedData.haveMoved)
        {
            _hadChange = false;
            // AddBlock here is paired with RemoveBlock at the end of PerformEnemyAttackFunc under
            // activate time 3; an enemy at 1 HP or less places nothing and takes no block.
            if (_enemyInstance.mData.mCurrentHP > 1)
            {
                SkillInstance.AddBlock(this);
                PerformEnemyAttackFunc();
            }
        }
    }

    /// <summary>
    /// Used by activate time 4: places marks once on this enemy's own death, then unsubscribes
    /// until the next activation adds it again.
    /// </summary>
    void DieFunc(EnemyInstance ei)
    {
        if (ei == _enemyInstance)
        {
            PerformEnemyAttackFunc();
            _enemyInstance.dieEvent -= DieFunc;
        }
    }

    void DieFunc2(EnemyInstance ei)
    {
        if (ei == _enemyInstance)
        {
            _nOfDieTime++;
            _enemyInstance.dieEvent -= DieFunc2;
        }
    }

    /// <summary>
    /// Started by Load to replay a placement that had not run before saving.
    /// </summary>
    System.Collections.IEnumerator DelayEndWholeRoundFunc(float time = 0.8f)
    {
        yield return new WaitForSeconds(time);

        PerformEnemyAttackFunc();
    }

    void PerformEnemyAttackFunc()
    {
        switch (_activateTime)
        {
        case 2:
            // Activate time 2 ignores the cap and the count and uses the fixed index list, each
            // index raised by one half the time; the largest, 28, becomes 29, still inside the 30
            // gems CreateBomb addresses.
            int[] bomb = new[] { 0, 2, 4, 7, 8, 9, 12, 13, 15, 16, 19, 20, 21, 24, 26, 28 };
            if (RandLib.Range(0f, 1f, 1) < 0.5f)
            {
                for (int i = 0; i < bomb.Length; i++)
                {
                    bomb[i]++;
                }
            }
            for (int i = 0; i < bomb.Length; i++)
            {
                CreateBomb(1, false, bomb[i]);
            }
            break;
        default:
            var nGemWithBomb = GetNumGemWithBomb();
            if (nGemWithBomb < _maxNumOfBomb)
            {
                // The wait is raised to at least 0.6 only when the board is below the cap.
                if (Labyrinth.waitToPerformEnemyAttackTime < 0.6f)
                {
                    Labyrinth.waitToPerformEnemyAttackTime = 0.6f;
                }
                // Each pass advances the count even when CreateBomb placed nothing, so at most
                // _numPerRound marks are added and never past the cap: 29 of 30 with 3 per round
                // adds one.
                for (var i = 0; i < _numPerRound; i++)
                {
                    if (nGemWithBomb < _maxNumOfBomb)
                    {
                        CreateBomb();
                    }
                    nGemWithBomb++;
                }
                _hadChange = true;
            }

            // Releases the block taken in EndWholeRoundFunc.
            if (_activateTime == 3)
            {
                SkillInstance.RemoveBlock(this);
            }
            if (_activateTime == 4 || _activateTime == 8)
            {
                RestoreGameplay.SaveGame(false);
            }
            break;
        }
    }

    bool IsGemMatch(PuzzleGem gem)
    {
        // -3 matches any element held by a current player monster, -1 matches every gem, and any
        // other value matches only gems of that element.
        if (_element == -3)
        {
            List<int> tElements = new List<int>();
            for (int i = 0; i < Labyrinth.LevelPlayerMonster.Count; i++)
            {
                if (Labyrinth.LevelPlayerMonster[i] != null && !tElements.Contains(Labyrinth.LevelPlayerMonster[i].mData.mElement))
                {
                    tElements.Add(Labyrinth.LevelPlayerMonster[i].mData.mElement);
                }
            }
            return tElements.Contains(gem.element);
        }
        return _element == -1 || gem.element == _element;
    }

    void CreateBomb(int randSequence = 1, bool createAtStart = false, int index = -1)
    {
        // No marks are placed once the player has no HP left.
        if (PlayerData.mCurrentHP <= 0f)
        {
            return;
        }

        var iCount = 0;
        PuzzleGem[] puzzleGems = new PuzzleGem[30];
        int rand = -1;

        if (index == -1)
        {
            // Only the last 30 gems of the array are scanned, from the end; a gem qualifies when
            // it has no append icon, can be erased and matches the element rule, and one candidate
            // is then drawn at random.
            int x = Puzzle.numOfPuzzleGem - 1;

            for (int i = 0; i < 30; ++i)
            {
                if (Puzzle.protectedInstance.puzzleGems[x].HaveAppendIcon() == false && Puzzle.protectedInstance.puzzleGems[x].cannotBeErased.isFalse && IsGemMatch(Puzzle.protectedInstance.puzzleGems[x]))
                {
                    puzzleGems[iCount++] = Puzzle.protectedInstance.puzzleGems[x];
                }
                --x;
            }
            if (iCount == 0)
                return;

            rand = RandLib.Range(0, iCount, randSequence);
        }
        else
        {
            // A given index is relative to the same last 30 gems, so index 0 maps to
            // numOfPuzzleGem - 30; the element rule is not applied, and an unusable gem leaves
            // rand at -1, so nothing is placed.
            var gem = Puzzle.protectedInstance.puzzleGems[index + Puzzle.numOfPuzzleGem - 30];
            if (gem.HaveAppendIcon() == false && gem.cannotBeErased.isFalse)
            {
                puzzleGems[0] = gem;
                rand = 0;
            }
        }

        if (rand == -1) return;

        var newStatus = _gemStatus.MyClone();
        if (_activateTime == 1)
        {
            if (_withPreEmptiveStrike && !_usedPreEmptiveStrike)
            {
                puzzleGems[rand].AddStatus(newStatus);
            }
            else if (_gemStatus is FreezeGemStatus)
            {
                var tRound = (_gemStatus as FreezeGemStatus).GetRound();
                if (createAtStart)
                {
                    puzzleGems[rand].AddStatus(newStatus);
                }
                else
                {
                    (_gemStatus as FreezeGemStatus).SetRound(tRound + 1);
                    puzzleGems[rand].AddStatus(newStatus);
                    (_gemStatus as FreezeGemStatus).SetRound(tRound);
                }
            }
            else if (_gemStatus is RockGemStatus)
            {
                var tRound = (_gemStatus as RockGemStatus).GetRound();
                if (createAtStart)
                {
                    puzzleGems[rand].AddStatus(newStatus);
                }
                else
                {
                    (_gemStatus as RockGemStatus).SetRound(tRound + 1);
                    puzzleGems[rand].AddStatus(newStatus);
                    (_gemStatus as RockGemStatus).SetRound(tRound);
                }
            }
            else
            {
                puzzleGems[rand].AddStatus(newStatus);
            }
        }
        else
        {
            puzzleGems[rand].AddStatus(newStatus);
        }

        // Tracking every placement lets later purges, Save and RemoveAllBomb see it; the particle
        // spawns offset by -1 on z from the gem's first append icon and is destroyed after 1 s.
        allGemStatus.Add(newStatus);
        Object.Destroy(GameObject.Instantiate(AssetBank.changeElementParticleGO, puzzleGems[rand].GetAppendIconT(0).position - new Vector3(0, 0, 1), Quaternion.identity), 1f);
    }

    /// <summary>
    /// Counts statuses of the template's exact type on the last 30 gems; a gem carrying two such
    /// statuses counts twice, and only gems with an append icon are checked.
    /// </summary>
    int GetNumGemWithBomb()
    {
        var nGemWithBomb = 0;
        var x = Puzzle.numOfPuzzleGem - 1;
        for (var i = 0; i < 30; ++i)
        {
            if (Puzzle.protectedInstance.puzzleGems[x].HaveAppendIcon())
            {
                for (var y = 0; y < Puzzle.protectedInstance.puzzleGems[x].gemStatus.Count; y++)
                {
                    if (Puzzle.protectedInstance.puzzleGems[x].gemStatus[y].GetType() == _gemStatus.GetType())
                    {
                        nGemWithBomb++;
                    }
                }
            }
            --x;
        }
        return nGemWithBomb;
    }

    void AlterToPlayerDamageFunc(ref float damage, EnemyInstance enemyInstance, int element, bool directAttack, int ignoreReduceDamage, bool ignoreIncreaseDamage, bool ignoreSideEffect, bool isTesting)
    {
        // Only real hits from this enemy place marks; test calls are ignored and the damage value
        // is never changed.
        if (_enemyInstance == enemyInstance && !isTesting)
        {
            switch (_activateTime)
            {
            case 2:
                // Activate time 2 places its pattern only while this enemy is in the pre-emptive
                // strike list.
                if (!Labyrinth.instance.preEmptiveStrikeEnemy.Contains(_enemyInstance))
                {
                    return;
                }
                break;
            default:
                break;
            }
            PerformEnemyAttackFunc();
            // From here on, CreateBomb under activate time 1 no longer treats placements as the
            // pre-emptive one.
            if (_withPreEmptiveStrike)
            {
                _usedPreEmptiveStrike = true;
            }
        }
    }

    /// <summary>
    /// Subscribed to both game over and retry success, so the growing cap of activate time 7 starts
    /// again from the first attack.
    /// </summary>
    void RetrySuccessFunc()
    {
        if (_willResetIfPlayerDied)
        {
            _numTimeEnemyAttacked = 0;
        }
    }

    public void RemoveAllBomb()
    {
        // Loops over a snapshot so the loop is unaffected if removing a status changes
        // allGemStatus; statuses already off a gem are skipped, and the list itself is not cleared
        // here.
        var trashClone = allGemStatus.ToArray();
        for (int i = 0; i < trashClone.Length; ++i)
        {
            if (trashClone[i] != null && trashClone[i].gem != null)
            {
                trashClone[i].gem.RemoveStatus(trashClone[i]);
            }
        }
    }

    public override void Save(int[] saveArray, ref int saveArrayCounter)
    {
        // Layout: one count slot, then a position for each live mark, then _hadChange, _nOfDieTime
        // and _numTimeEnemyAttacked, with the count slot holding marks plus 3, the number of
        // entries after it. Two marks at 20 and 25 with vertLineCount 6 write 5, 20, 25 and then
        // the three values.
        var tSaveArrayCounter = saveArrayCounter;
        saveArrayCounter++;
        var nBomb = 0;
        for (var i = 0; i < allGemStatus.Count; i++)
        {
            if (allGemStatus[i] != null && !allGemStatus[i].isDeactive)
            {
                if (!(allGemStatus[i] is WeakenGemStatus) || !(allGemStatus[i] as WeakenGemStatus).AlreadySafeRemoved)
                {
                    // Deactivated or safe-removed statuses are left out, and when vertLineCount is
                    // above 6 the position is stored 18 lower.
                    saveArray[saveArrayCounter++] = Puzzle.vertLineCount > 6 ? allGemStatus[i].gem.pos - 18 : allGemStatus[i].gem.pos;
                    nBomb ++;
                }
            }
        }
        saveArray[tSaveArrayCounter] = nBomb + 3;
        saveArray[saveArrayCounter++] = _hadChange ? 1 : 0;
        saveArray[saveArrayCounter++] = _nOfDieTime;
        saveArray[saveArrayCounter++] = _numTimeEnemyAttacked;
    }

    public override void Load(int[] saveArray)
    {
        if (saveArray == null)
        {
            return;
        }
        allGemStatus.Clear();
        // Every entry before the last three is read as a gem index; indices past the board are
        // skipped, and each status of the template's type on that gem is tracked again.
        for (var i = 0; i < saveArray.Length - 3; i++)
        {
            if (saveArray[i] < Puzzle.protectedInstance.puzzleGems.Length)
            {
                for (var y = 0; y < Puzzle.protectedInstance.puzzleGems[saveArray[i]].gemStatus.Count; y++)
                {
                    if (Puzzle.protectedInstance.puzzleGems[saveArray[i]].gemStatus[y].GetType() == _gemStatus.GetType())
                    {
                        allGemStatus.Add(Puzzle.protectedInstance.puzzleGems[saveArray[i]].gemStatus[y]);
                    }
                }
            }
        }

        _hadChange = saveArray[saveArray.Length - 3] == 1;
        // Under activate time 3 a false _hadChange means the round-end placement had not run when
        // the game was saved, so it is replayed 1.5 s after loading.
        if (_activateTime == 3 && !_hadChange)
        {
            CoroutineControl.instance.StartCoroutine(DelayEndWholeRoundFunc(1.5f));
        }
        _nOfDieTime = saveArray[saveArray.Length - 2];
        _numTimeEnemyAttacked = saveArray[saveArray.Length - 1];
    }
}
