/*
 * Keeps an achievement's state (the claimed and gain integer arrays plus level, progress and
 * target) as read from a dynamic object when it is constructed, and applies later changes routed
 * by a path of keys. Dispatch pops the top key. A known key with no deeper segments replaces its
 * field and raises the matching event with the new value. A known key with deeper segments throws.
 * An unknown key is pushed back and false is returned, so a caller can try another dispatcher.
 */
using System;
using System.Collections.Generic;
using elravan.clientapi;

namespace evtedor.slapi.stateTypes
{
	public class AchievementState : IDispatcher
	{
		protected int[] _claimed;
		protected int[] _gain;
		protected int _level;
		protected int _progress;
		protected int _target;

		/// <summary>
		/// Each array is copied element by element into a new int[], with every entry converted by
		/// Runtime.toInt.
		/// </summary>
		public AchievementState(object value)
		{
			int[] def = null;
			global::haxe.root.Array result = (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "claimed", 1659936475, true));
			int this1 = result.length;
			int[] this2 = new int[this1];
			// The post-decrement test counts down through every index: length 3 fills indexes 2, 1
			// and 0, and an empty array gives a zero-length int[].
			while ((this1-- > 0))
			{
				this2[this1] = (global::haxe.lang.Runtime.toInt(result.__get(this1)));
			}
			def = this2;
			this._claimed = def;
			int[] def1 = null;
			global::haxe.root.Array result1 = (global::haxe.root.Array) (global::haxe.lang.Runtime.getField(value, "gain", 1147072639, true));
			int this3 = result1.length;
			int[] this4 = new int[this3];
			while ((this3-- > 0))
			{
				this4[this3] = (global::haxe.lang.Runtime.toInt(result1.__get(this3)));
			}
			def1 = this4;
			this._gain = def1;
			// getField_f returns a double, so the cast drops any fraction; for example, 2.9
			// becomes 2.
			this._level = ((int) (global::haxe.lang.Runtime.getField_f(value, "level", 1919096196, true)) );
			this._progress = ((int) (global::haxe.lang.Runtime.getField_f(value, "progress", 103479213, true)) );
			this._target = ((int) (global::haxe.lang.Runtime.getField_f(value, "target", 116192081, true)) );
		}


		public event Action<int> targetChanged;
		public event Action<int> progressChanged;
		public event Action<int> levelChanged;
		public event Action<int[]> gainChanged;
		public event Action<int[]> claimedChanged;


		public int target
		{
			get { return this._get_target(); }
		}


		public int progress
		{
			get { return this._get_progress(); }
		}


		public int level
		{
			get { return this._get_level(); }
		}


		public int[] gain
		{
			get { return this._get_gain(); }
		}


		public int[] claimed
		{
			get { return this._get_claimed(); }
		}


		protected int[] _get_claimed()
		{
			return this._claimed;
		}

		protected int[] _get_gain()
		{
			return this._gain;
		}

		protected int _get_level()
		{
			return this._level;
		}

		protected int _get_progress()
		{
			return this._progress;
		}

		protected int _get_target()
		{
			return this._target;
		}

		#region IDispatcher Members

		public virtual bool Dispatch(Stack<string> path, object value)
		{
			// Pop throws on an empty stack, so callers must pass at least one segment.
			string p = path.Pop();
			// Every field here is a leaf, so any remaining segment under a known key is rejected.
			bool more = path.Count > 0;

			switch (p)
			{
				case "claimed":
					if (!more)
					{
						int[] def = null;
						// The value must be a haxe Array, or the cast throws. A fresh int[]
						// replaces the field, so arrays already handed to listeners are left
						// unchanged.
						global::haxe.root.Array result = (global::haxe.root.Array) (value);
						int this1 = result.length;
						int[] this2 = new int[this1];
						while ((this1-- > 0))
						{
							this2[this1] = (global::haxe.lang.Runtime.toInt(result.__get(this1)));
						}
						def = this2;
						this._claimed = def;
						// The event fires only after the field is set, so a handler that reads the
						// property sees the new value.
						if (this.claimedChanged != null)
							claimedChanged(this._claimed);
					}
					else
					{
						throw new Exception("Invalid change dispatch: " + "claimed");
					}
					break;
				case "gain":
					if (!more)
					{
						int[] def1 = null;
						global::haxe.root.Array result1 = (global::haxe.root.Array) (value);
						int this3 = result1.length;
						int[] this4 = new int[this3];
						while ((this3-- > 0))
						{
							this4[this3] = (global::haxe.lang.Runtime.toInt(result1.__get(this3)));
						}
						def1 = this4;
						this._gain = def1;
						if (this.gainChanged != null)
							gainChanged(this._gain);
					}
					else
					{
						throw new Exception("Invalid change dispatch: " + "gain");
					}
					break;
				case "level":
					if (!more)
					{
						// Unlike the constructor, updates convert the value with Runtime.toInt
						// rather than reading a double field.
						this._level = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						if (this.levelChanged != null)
							levelChanged(this._level);
					}
					else
					{
						throw new Exception("Invalid change dispatch: " + "level");
					}
					break;
				case "progress":
					if (!more)
					{
						this._progress = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						if (this.progressChanged != null)
							progressChanged(this._progress);
					}
					else
					{
						throw new Exception("Invalid change dispatch: " + "progress");
					}
					break;
				case "target":
					if (!more)
					{
						this._target = ((int) (global::haxe.lang.Runtime.toInt(value)) );
						if (this.targetChanged != null)
							targetChanged(this._target);
					}
					else
					{
						throw new Exception("Invalid change dispatch: " + "target");
					}
					break;
				default:
					// Putting the key back leaves the stack as it was when false is returned.
					path.Push(p);
					return false;
			}
			return true;
		}
		#endregion
	}

}
