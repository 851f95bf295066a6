/*
 * Stores the slide page in SafeManager one-based, so page 0 is saved as 1, and skips repeats of
 * the last page.
 */
using UnityEngine;

public class TianMingSaveSlidePage : MonoBehaviour
{

	int index = -1;

	public void GetSlidePage(int iPage)
	{
		if (index == iPage) {
			return;
		}
		index = iPage;
		SafeManager.Instance.Set("TianMing_Page", index + 1);
	}
}
