/*
 * Something to tell the player when the news are shown, such as a level up.
 */
namespace Evtedor.Models
{
	public interface INewsEvent
	{
		void Execute();
	}
}
