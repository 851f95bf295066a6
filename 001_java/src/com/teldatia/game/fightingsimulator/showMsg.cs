/*
 * Declares an interface with one method, showMsg, that takes no arguments and returns nothing.
 */
namespace com.teldatia.game.fightingsimulator
{
	public interface showMsg {
		void showMsg();
	}
}
