/*
 * Cancels damage to this attribute's own enemy from attacks of one element. While active it
 * handles the after-defence damage event and compares the attack's element with the better element
 * of the enemy's element, or with the worse one when _isBetter is false. If the enemy instance is
 * gone, the attribute deactivates itself.
 */
using UnityEngine;

public class RestraintAttackNotWork : NewEnemyAttribute
{
	private bool _isBetter;
	
	public RestraintAttackNotWork(bool isBetter = true)
	{
		_isBetter = isBetter;
	}
	
	protected override void _Activate ()
	{
		_enemyInstance.DisplayBossIcon(IconIndex.ICON087);
		SkillInstance.alterToEnemyDamageAfterDefenceEvent += AlterToEnemyDamageAfterDefenceFunc;
	}
	
	protected override void _DeActivate ()
	{
		SkillInstance.alterToEnemyDamageAfterDefenceEvent -= AlterToEnemyDamageAfterDefenceFunc;
	}
	
	private void AlterToEnemyDamageAfterDefenceFunc(PlayerMonsterInstance attacker, ref float damage, ref float oldDamage, int element, EnemyInstance enemyInstance, bool isTesting = false, int attackType = -1)
	{
		if (_enemyInstance == null) 
		{
			DeActivate ();
			return;
		}
		if (enemyInstance == _enemyInstance) 
		{
			var tElement = Element.GetWorseElement (_enemyInstance.GetElement ());
			if (_isBetter) 
			{
				tElement = Element.GetBetterElement (_enemyInstance.GetElement ());
			}
			if (tElement == element) 
			{
				// Hits where both values are 1 or less are left as they are; above that, both drop
				// to 0.
				if (damage > 1f || oldDamage > 1f) 
				{
					oldDamage = damage = 0f;
				}
			}
		}
	}
}
