/*
 * Moves the mail list forward a page. When Mail_Page exists in SafeManager it goes up by one, so
 * page 1 becomes 2, and Mail_IsSlide is set true.
 */
using UnityEngine;
public class MailNextBtnLogic : ButtonCustomLogic
{

	public MailNextBtnLogic()
	{
	}
	public override void CustomLogic( params object[] iArgs )
	{
		if( SafeManager.Instance.ContainsKey( eCommonString.Mail_Page.ToString() ) )
		{
			//get current page
			int _currentPage = ( int ) SafeManager.Instance.Get( eCommonString.Mail_Page.ToString() );
			SafeManager.Instance.Set( eCommonString.Mail_Page.ToString(), _currentPage + 1 );
			SafeManager.Instance.Set( eCommonString.Mail_IsSlide.ToString(), true );
		}
	}
}
