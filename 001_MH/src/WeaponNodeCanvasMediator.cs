/*
 * Relays UI commands and flags to the WeaponFSM on the same GameObject, fetched in Awake, so every
 * property here reads and writes the state machine's own field. Update recomputes IsIdleState each
 * frame as true only in the Blind or Scope state. ToggleScope, Fire and Reload send their message
 * only while idle and then clear the flag, so a second command in the same frame is dropped until
 * the next Update.
 */
using System;
using MH.WeaponSystem;
using WeaponSystem;
using Evtedor;
using Evtedor.GameMode;
using UnityEngine;

public class WeaponNodeCanvasMediator : MonoBehaviour
{
	private WeaponFSM _fsm;

	private bool _isStarted;

	/// <summary>
	/// Each Action field starts as an empty delegate so it can be invoked without a null check.
	/// </summary>
	public Action OnReloadStart = delegate
	{
	};

	public Action OnReloadEnd = delegate
	{
	};

	public Action OnStartAiming = delegate
	{
	};

	public Action OnShootStart = delegate
	{
	};

	public Action OnShootEnd = delegate
	{
	};

	public Action OnIdleState = delegate
	{
	};

	public Action<bool> OnChangeAim = delegate
	{
	};

	public Action<bool> OnForceLockFireUI = delegate
	{
	};

	public bool IsBlocked
	{
		get
		{
			return _fsm.IsBlocked;
		}
		set
		{
			_fsm.IsBlocked = value;
		}
	}

	public bool IsInScope
	{
		get
		{
			return _fsm.IsInScope;
		}
		set
		{
			_fsm.IsInScope = value;
		}
	}

	public bool IsAttackedMode
	{
		get
		{
			return _fsm.IsAttacked;
		}
		set
		{
			_fsm.IsAttacked = value;
		}
	}

	public bool CanBlindShoot
	{
		get
		{
			return _fsm.CanBlindShoot;
		}
		set
		{
			_fsm.CanBlindShoot = value;
		}
	}

	public bool IsFastReload
	{
		get
		{
			return _fsm.IsFastReload;
		}
		set
		{
			_fsm.IsFastReload = value;
		}
	}

	public bool IsQueueAnimated
	{
		get
		{
			return _fsm.IsQueueAnimated;
		}
		set
		{
			_fsm.IsQueueAnimated = value;
		}
	}

	public int CurrentAmmo
	{
		get
		{
			return _fsm.CurrentAmmo;
		}
		set
		{
			_fsm.CurrentAmmo = value;
		}
	}

	public bool ExitAimOnShoot
	{
		get
		{
			return _fsm.ExitAimOnShoot;
		}
		set
		{
			_fsm.ExitAimOnShoot = value;
		}
	}

	public bool AutoShot
	{
		get
		{
			return _fsm.AutoShot;
		}
		set
		{
			_fsm.AutoShot = value;
		}
	}

	public bool IsCoolDown
	{
		get
		{
			return _fsm.IsCoolDown;
		}
		set
		{
			_fsm.IsCoolDown = value;
		}
	}

	public bool IsIdleState
	{
		get
		{
			return _fsm.IsIdleState;
		}
		set
		{
			_fsm.IsIdleState = value;
		}
	}

	private void Awake()
	{
		_fsm = GetComponent<WeaponFSM>();
	}

	private void Update()
	{
		IsIdleState = _fsm.CurrentState == WeaponFSM.State.Blind || _fsm.CurrentState == WeaponFSM.State.Scope;
	}

	public void ToggleScope()
	{
		// Aiming is refused while under attack, because SetAttacked forces the weapon out of scope
		// in that mode.
		if (!IsAttackedMode && IsIdleState)
		{
			_fsm.SendMessage(WeaponFSM.Message.Aim);
			IsIdleState = false;
		}
	}

	public void Fire()
	{
		if (CanBlindShoot || IsInScope)
		{
			if (IsIdleState)
			{
				_fsm.SendMessage(WeaponFSM.Message.Shot);
				IsIdleState = false;
			}
		}
	}

	public void Reload()
	{
		if (IsIdleState)
		{
			_fsm.SendMessage(WeaponFSM.Message.Reload);
			IsIdleState = false;
		}
	}

	public void EnableBlindShoot(bool isEnabled)
	{
		CanBlindShoot = isEnabled;
	}

	public void SetFastReload(bool isFastReload)
	{
		IsFastReload = isFastReload;
	}

	public void Reset()
	{
		_fsm.Reset();
	}

	public void Show()
	{
		_fsm.SendMessage(WeaponFSM.Message.Show);
	}

	public void Hide()
	{
		_fsm.SendMessage(WeaponFSM.Message.Hide);
	}

	public void ForceHide()
	{
		_fsm.SendMessage(WeaponFSM.Message.ForceNoScope);
	}

	public void SetEnable(bool isOn)
	{
		IsBlocked = !isOn;
	}

	public void StartFSM()
	{
		// Resets the machine only once until StopFSM clears the started flag.
		if (!_isStarted)
		{
			_fsm.Reset();
			_isStarted = true;
		}
	}

	public void StopFSM()
	{
		// Only the flag is cleared and the machine keeps running, so the next StartFSM resets it
		// again.
		if (_isStarted)
		{
			_isStarted = false;
		}
	}

	public void SetAttacked(bool isAttacked)
	{
		IsAttackedMode = isAttacked;
		// Being attacked drops the scope whenever the weapon is busy or scoped. Clearing the
		// attack only updates the flag and leaves the current view as it is.
		if (isAttacked && (!IsIdleState || IsInScope))
		{
			_fsm.SendMessage(WeaponFSM.Message.ForceNoScope);
			IsInScope = false;
		}
	}

	public void UpdateAmmo(int currentAmmo)
	{
		CurrentAmmo = currentAmmo;
	}
}
