/*
 * Recolors every EffectChangeColor on this object to one target color, while each stored color
 * keeps its own alpha.
 */
using UnityEngine;


// 修改平面的贴图颜色
public class ChangePlaneColor : MonoBehaviour
{
		public void ChangePlaneEffectColor( Color targetColor )
		{
				EffectChangeColor[] thisEffectComponents = gameObject.GetComponents<EffectChangeColor>();
				foreach( EffectChangeColor thisEffect in thisEffectComponents ) {
						if( thisEffect.colors != null ) {
								for( int i = 0; i < thisEffect.colors.Length; ++ i ) {
										// Color is a struct, so setting alpha here changes only
										// the local copy: target (1,0,0,1) over a stored alpha of
										// 0.3 stores (1,0,0,0.3).
										targetColor.a = thisEffect.colors[i].a;
										thisEffect.colors[i] = targetColor;
								}
						}
				}
		}
		
}
