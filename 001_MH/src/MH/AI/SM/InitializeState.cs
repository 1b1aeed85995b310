/*
 * Resets a creature and fills its blackboard from game definitions within one frame. It looks up
 * the monster definition by the stats DefId, copies the speeds and bravery, records the mission
 * mode, registers a brave or coward stat and caches the attack component.
 */
namespace MH.AI.SM
{
	using System.Collections;
	using UnityEngine;
	using Achievements;

	public class InitializeState : AIBaseState
	{
		public override IEnumerator Execute()
		{
			Owner.Blackboard.Stunned = false;
			Owner.Mediator.InitRagdoll();
			Owner.Blackboard.Player = Owner.Mediator.Player;

			var logic = ContainerHolder.Container.Resolve<Evtedor.SharedLogic.ISharedLogic>();
			var defs = logic.Defs;

			var monsterStatsDef = Owner.Mediator.GetComponent<CharacterStats>().DefId;
			var monsterDef = defs.monsters[monsterStatsDef];
			Owner.Blackboard.PatrolSpeed = (float)monsterDef.patrolSpeed;
			Owner.Blackboard.WoundedSpeed = (float)monsterDef.woundedSpeed;
			Owner.Blackboard.RunSpeed = (float)monsterDef.runSpeed;
			Owner.Blackboard.IsBrave = monsterDef.isBrave;
			// ForceAttackState reads this mode to skip the battle cry in Survival and Hostage
			// missions.
			Owner.Blackboard.MissionMode = defs.missions[logic.Data.self.currentMissionId].mode;

			var missionAchievementManager = ContainerHolder.Container.Resolve<MissionAchievementManager>();

			missionAchievementManager.AddStat(Owner.Mediator.name, Owner.Blackboard.IsBrave ? MissionAchievementManager.MonsterDeathStatsMask.Brave : MissionAchievementManager.MonsterDeathStatsMask.Coward);

			// The true argument includes inactive children, so a disabled MonsterAttack is still
			// found.
			var monsterAttack = Owner.Mediator.gameObject.GetComponentInChildren<MonsterAttack>(true);
			Owner.Blackboard.AttackDistance = monsterAttack.AttackDistance;
			Owner.Blackboard.MonsterAttack = monsterAttack;

			yield break;
		}


	}

}
