/*
 * Counts the rounds left in a clip: Init and Reload refill it to the maximum, and SpendAmmo takes
 * one.
 */
using System;
using UnityEngine;

namespace MH.WeaponSystem
{
	public class WeaponClip : MonoBehaviour
	{
		private int _ammoMax;

		private int _ammoCurrent;

		public int AmmoCurrent
		{
			get
			{
				return _ammoCurrent;
			}
		}

		public int AmmoMax
		{
			get
			{
				return _ammoMax;
			}
		}

		public bool IsEmpty
		{
			get
			{
				return _ammoCurrent <= 0;
			}
		}

		public event Action OnClipEmpty = delegate
		{
		};

		public void Init(int ammoMax)
		{
			_ammoMax = ammoMax;
			_ammoCurrent = _ammoMax;
		}

		public void Reload()
		{
			_ammoCurrent = _ammoMax;
		}

		public void SpendAmmo()
		{
			// The count may go below zero, and OnClipEmpty is raised on every call that leaves it
			// at or below zero.
			_ammoCurrent--;
			if (_ammoCurrent <= 0)
			{
				this.OnClipEmpty();
			}
		}
	}
}
