/*
 * Drives one weapon through its states. Other code sets the public flags and queues messages with
 * SendMessage. Each Update checks the current state's processor and picks at most one transition
 * from flags, messages and whether the processor has ended. It then either stops the old processor
 * and executes the new one, or updates the current one. Messages last a single frame, since the
 * list is cleared at the end of every Update. Start must run before any state executes, because it
 * hands this FSM to each processor.
 */
using System;
using System.Collections.Generic;
using WeaponSystem.NodeCanvasFSM;
using UnityEngine;

namespace WeaponSystem
{
    public class WeaponFSM : MonoBehaviour
    {
        /// <summary>
        /// Public flags written from outside and read both here and by the states through
        /// StateBase.
        /// </summary>
        public bool IsBlocked;
        public bool IsInScope;
        public bool IsAttacked;
        public bool CanBlindShoot;
        public bool IsFastReload;
        public bool IsQueueAnimated;
        public bool IsQueueStarted;
        public int CurrentAmmo;
        public bool ExitAimOnShoot;
        public bool AutoShot;
        public bool IsCoolDown;
        public bool IsIdleState;

        [SerializeField] 
        private State state = State.Hidden;

        /// <summary>
        /// One processor per state; the three aim-off states get separate instances so each keeps
        /// its own IsActive. Hidden uses a bare StateBase, which only marks itself active.
        /// </summary>
        private Dictionary<State, StateBase> stateProcessors = new Dictionary<State, StateBase>
        {
            {State.Hidden, new StateBase()},
            {State.Show, new ShowState()},
            {State.Hide, new HideState()},

            {State.Blind, new BlindAimState()},
            {State.Scope, new ScopeAimState()},

            {State.Shot, new ShootState()},
            {State.ShotEnd, new MH.ShootEndState()},
            {State.ShotCooldown, new ShotCooldownState()},

            {State.Reload, new ReloadState()},

            {State.Blocked, new MovingState()},

            {State.AimOn, new AimOnState()},
            {State.AimOffToBlind, new AimOffState()},
            {State.AimOffToReload, new AimOffState()},
            {State.AimOffToHide, new AimOffState()},
        };

        /// <summary>
        /// Holds messages queued since the last Update. The list is cleared after every Update
        /// whether used or not, so a Shot sent during Reload is lost.
        /// </summary>
        private List<Message> messages = new List<Message>();

        public enum Message
        {
            Show,
            Aim,
            Shot,
            Reload,
            FastReload,
            ForceNoScope,
            Hide
        };
        
        public enum State
        {
            Hidden,
            Show,
            Hide,
            Blind,
            Scope,
            Shot,
            ShotEnd,
            ShotCooldown,
            Reload,
            Blocked,
            AimOn,
            AimOffToBlind,
            AimOffToReload,
            AimOffToHide,
        };

        private void Start()
        {
			foreach (var s in stateProcessors.Values)
			{
				s.Fsm = this;
			}
        }

        public void SendMessage(Message message)
        {
            messages.Add(message);
        }

        /// <summary>
        /// Forces Hidden and runs its OnExecute directly, bypassing the transition block in Update.
        /// </summary>
        public void Reset()
        {
            state = State.Hidden;
            stateProcessors[state].OnExecute();
        }

        public State CurrentState
        {
            get{ return state; }
        }

        private void Update()
        {
            State s = state;
            // Taken before the switch: true once the current processor has called EndAction or
            // been stopped.
            bool isEnd = !stateProcessors[state].IsActive;

            switch (state)
            {
                case State.Hidden:
                    // Hidden only leaves on a Show message; its bare processor never ends on its
                    // own.
                    if(messages.Contains(Message.Show))
                    {
                        state = State.Show;
                    }
                    break;
                case State.Show:
                    if(isEnd)
                    {
                        state = State.Blind;
                    }
                    break;
                case State.Hide:
                    if(isEnd)
                    {
                        state = State.Hidden;
                    }
                    break;

                case State.Blind:
                    if(IsBlocked)
                    {
                        state = State.Blocked;
                    }
                    // Later checks overwrite earlier ones, so priority runs Hide, Reload, Aim,
                    // Shot, Blocked; Shot and Reload in the same frame give Reload.
                    if(messages.Contains(Message.Shot) || AutoShot)
                    {
                        state = State.Shot;
                    }
                    if(messages.Contains(Message.Aim))
                    {
                        state = State.AimOn;
                    }
                    if(messages.Contains(Message.Reload))
                    {
                        state = State.Reload;
                    }
                    if(messages.Contains(Message.Hide))
                    {
                        state = State.Hide;
                    }
                    break;
                case State.Scope:
                    // In Scope the priority is Hide, FastReload, Reload, Aim or ForceNoScope, then
                    // Shot; Reload first lowers the aim, while FastReload reloads straight from
                    // scope.
                    if(messages.Contains(Message.Shot) || AutoShot)
                    {
                        state = State.Shot;
                    }
                    if(messages.Contains(Message.Aim) || messages.Contains(Message.ForceNoScope))
                    {
                        state = State.AimOffToBlind;
                    }
                    if(messages.Contains(Message.Reload))
                    {
                        state = State.AimOffToReload;
                    }
                                     
                    if(messages.Contains(Message.FastReload))
                    {
                        state = State.Reload;
                    }
                    if(messages.Contains(Message.Hide))
                    {
                        state = State.AimOffToHide;
                    }
                    break;
                case State.Shot:
                    if(isEnd)
                    {
						// Automatic fire goes through ShotCooldown back to Shot; single shots go
						// to ShotEnd.
						if(AutoShot)
						{
							state = State.ShotCooldown;
						}
						else
						{
							state = State.ShotEnd;
						}
                    }
                    break;
                case State.ShotCooldown:
                    if(!AutoShot)
                    {
						state = State.ShotEnd;
                    }
                    // Checked last, so a finished cooldown returns to Shot even if AutoShot was
                    // just cleared.
                    if(!IsCoolDown)
                    {
                        state = State.Shot;
                    }
                    break;
                case State.ShotEnd:
                    // Waits only while a queue-animated weapon is still cooling down.
                    if(!IsCoolDown || !IsQueueAnimated)
                    {
                        if(CurrentAmmo <= 0)
                        {
                            if(IsInScope)
                            {
                                state = State.AimOffToReload;
                            }
                            else
                            {
                                state = State.Reload;
                            }
                            // FastReload skips the aim-off step even in scope.
                            if(IsFastReload)
                            {
                                state = State.Reload;
                            }
                        }
                        else
                        {
                            if(IsInScope)
                            {
								state = State.Scope;
                            }
                            else
                            {
                                state = State.Blind;
                            }
                            // Being attacked while aimed lowers the aim instead of staying in
                            // Scope.
                            if(IsAttacked && IsInScope)
                            {
                                state = State.AimOffToBlind;
                            }
                        }
                    }
                    break;
                case State.Reload:
                    if(isEnd)
                    {
                        // AimOffState does not clear IsInScope, so a reload entered from Scope
                        // returns through AimOn.
                        if(IsInScope)
                        {
                            state = State.AimOn;
                        }
                        else
                        {
                            state = State.Blind;
                        }
                        // Blocked wins over both.
                        if(IsBlocked)
                        {
                            state = State.Blocked;
                        }
                    }
                    break;
                case State.Blocked:
                    // Blocked returns to Blind once IsBlocked clears, never to Scope.
                    if(!IsBlocked)
                    {
                       state = State.Blind;
                    }
                    break;
                case State.AimOn:
                    if(isEnd)
                    {
                        state = State.Scope;
                    }
                    break;
                case State.AimOffToBlind:
                    if(isEnd)
                    {
                        state = State.Blind;
                    }
                    break;
                case State.AimOffToReload:
                    if(isEnd)
                    {
                        state = State.Reload;
                    }
                    break;   
                case State.AimOffToHide:
                    if(isEnd)
                    {
                        state = State.Hide;
                    }
                    break;
            }

            if(state != s)
            {
                // The old processor is stopped only if it has not already ended itself, so OnStop
                // runs once.
                if(stateProcessors[s].IsActive)
                    stateProcessors[s].OnStop();
                // The new state gets OnExecute this frame and its first OnUpdate the next frame at
                // the earliest.
                stateProcessors[state].OnExecute();
            }
            else
            {
                // An ended processor gets no more updates while it waits for its transition.
                if(stateProcessors[state].IsActive)
                    stateProcessors[state].OnUpdate();
            }

            messages.Clear();
        }
    }

}
