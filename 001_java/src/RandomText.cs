/*
 * Rolls a number display. SetRandomNumber stores the target string, and after delayTime the
 * TeldatiaUIText on this object shows random digits every frame for usingTime seconds, then the
 * target itself. With stepByStep, the real digits are fixed from the right, one for each usingTime
 * divided by the digit count.
 */
using UnityEngine;
using System.Collections;

public class RandomText : ButtonCustomLogic
{
	public float delayTime;
	public float usingTime = 1.0f;
	public bool stepByStep;

	private TeldatiaUIText tempUIText;

	private string targetNumber = string.Empty;
	
	private bool isRunning = false;
	

	public override void CustomLogic (params object[] iArgs) {
	}

	public void SetRandomNumber( string _number )
	{
		if( _number != string.Empty ) 
		{
			targetNumber = _number;
			tempUIText = transform.GetComponent<TeldatiaUIText>();
			if( tempUIText == null )
			{
				Debug.LogError("RandomText = TeldatiaUI Text is null");
				this.enabled = false;
			}else{
				if( ! isRunning )
				{
					StartCoroutine( "RandomUITextNum" );
				}
			}
		}else{
			this.enabled = false;
		}
	}

	IEnumerator RandomUITextNum () 
	{
		isRunning = true;
		yield return new WaitForSeconds( delayTime );
		
		float countTime = Time.time;
		float nowTime = 0;
		float stepTime = usingTime / targetNumber.ToString().Length;

		while( true )
		{
			yield return new WaitForSeconds( Time.deltaTime );
			nowTime = Time.time - countTime;
			if( nowTime > usingTime )	//最后一回会有滞后
			{
				tempUIText.textMember[0].attentionData = targetNumber.ToString();
				break;
			}else{
				if(stepByStep)
				{
					// Example: with target "123" and usingTime 1.5, stepTime is 0.5. At nowTime
					// 0.7, nowStep is 1, so two random digits are followed by Substring(2, 1),
					// which is "3".
					int nowStep = Mathf.FloorToInt( nowTime / stepTime );
					int randomCount = targetNumber.ToString().Length - nowStep;
					tempUIText.textMember[0].attentionData = GetNumberForRandomByOnce( randomCount, nowStep );
				}else{
					tempUIText.textMember[0].attentionData = GetNumberForRandomByOnce( targetNumber.ToString().Length ,0 );
				}
			}
		}
		isRunning = false;
		StopCoroutine( "RandomUITextNum" );
	}

	public string GetNumberForRandomByOnce(int count, int fixCount = 0)
	{
		string _random = string.Empty;
		
		for( int i=0; i < count; i++)
		{
			// Random.Range(0f, 9f) rounded up by CeilToInt gives a single digit from 0 to 9.
			_random += Mathf.CeilToInt( Random.Range(0f, 9f) ); 
		}
		if(fixCount > 0 )
		{
			_random += targetNumber.ToString().Substring( count , fixCount  );
		}
		return _random;
	}
}
