/*
 * Central event hub that components subscribe to and invoke. Every delegate starts as a no-op
 * lambda, so invoking one works even when nothing has subscribed.
 */
using System;
using UnityEngine;

namespace MH
{
    using WeaponSystem;

    public class GameController : MonoBehaviour
    {
        public Action<WeaponDispatcher> OnShoot = (shooter) => { };
        public Action OnSniperShot = () => { };
        public Action OnAccurateShot = () => { };

        public Action<DamageData> OnDeath = (damageable) => { };
        public Action<GameObject> OnSpawn = (go) => { };
        public Action<GameObject> OnMonsterEscaped = (go) => { };
        /// <summary>
        /// BulletTimeCutscene subscribes here to start its kill cinematic.
        /// </summary>
        public Action<DamageData> OnMissionCompleted = (damage) => { };
        public Action OnPlayerDeath = () => { };
        public Action OnHostageDeath = () => { };
        public Action OnMissionTimeElapsed = () => { };
        public Action OnFirstAggred = () => { };

        public Action OnMissionStarted = () => { };
        public Action OnMissionEnded = () => { };
    }
}
