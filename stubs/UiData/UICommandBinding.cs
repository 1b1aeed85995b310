/*
 * Stands in for the core of the NData/EZData data-binding library that 001_MH/src/UiData ports: a binding to a
 * command (a method of the context), kept in _command while bound.
 */
namespace UiData
{
	using System;

	public class UICommandBinding : UIBinding
	{
		protected Delegate _command;

		protected override void Bind()
		{
			base.Bind();
			var context = GetContext(Path);
			_command = context == null ? null : context.FindCommand(Path, this);
		}

		protected override void Unbind()
		{
			base.Unbind();
			_command = null;
		}
	}
}
