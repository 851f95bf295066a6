/*
 * Types story text into a UI field one step at a time. SetUIText finds the speaker, content and
 * arrow objects by name among children, and SetTextContent stores the speaker and turns the
 * content into growing prefixes with Parse. StartAutoContent runs AutoType, which shows one prefix
 * per typeTime. EndAutoContent, also reached through CustomLogic, makes a running page jump to its
 * full text, and when called after the page has ended it executes the StoryChatFinished command.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

using System.Text;

public class AutoTypeText : ButtonCustomLogic 
{

	public string characterObjectName = string.Empty;
	public string contentObjectName = string.Empty;
	public string arrowObjectName = string.Empty;
	
	private string storyCharacterName = string.Empty;
	private float typeTime;

	public int lineCount = 20;

	private string[] storyContents;

	private TeldatiaUIText uiCharacterName;
	private TeldatiaUIText uiContent;
	private GameObject uiArrow;

	private bool isRunning;
	private bool skipContent;

	public void SetUIText()
	{
		//uiCharacterName & uiContent
		var _uiText = transform.GetComponentsInChildren<TeldatiaUIText>();
		if( _uiText != null )
		{
			foreach( var item in _uiText)
			{
				if( item.transform.name == characterObjectName )
				{
					uiCharacterName = item;
				}else if( item.transform.name == contentObjectName )
				{
					uiContent = item;
				}
			}
		}
		var _uiPlane = transform.GetComponentsInChildren<TeldatiaPlane>(true);
		if( _uiPlane != null )
		{
			foreach( var item in _uiPlane)
			{
				if( item.transform.name == arrowObjectName  )
				{
					uiArrow = item.gameObject;
				}
			}
		}

		if( uiCharacterName != null )
		{
			uiCharacterName.textMember[0].attentionData = string.Empty;
		}
		if( uiContent != null )
		{
			uiContent.textMember[0].attentionData = string.Empty;
		}
	}

	public void SetTextContent( string name, string content )
	{
		storyCharacterName = name;
		storyContents = Parse( content );
	}

	public void StartAutoContent()
	{
		// A page is not restarted while typing runs, nor while a finished page waits for
		// EndAutoContent to reset skipContent.
		if( !skipContent && ! isRunning )
		{
			StartCoroutine( "AutoType" );
		}
	}

	/// <summary>
	/// Each visible character adds one entry with all text so far plus "&lt;/color&gt;". A tag from
	/// '&lt;' to '&gt;' is copied whole without adding an entry, and '#' becomes a line break. For
	/// example, "&lt;color=red&gt;ab" gives "&lt;color=red&gt;a&lt;/color&gt;" and
	/// "&lt;color=red&gt;ab&lt;/color&gt;".
	/// </summary>
	public static string[] Parse( string text )
	{
		List<string> arrays = new List<string>();
		StringBuilder sb = new StringBuilder();
		for (int i = 0; i < text.Length; ++i)
		{
			if (text[i] == '<')
			{
				sb.Append( text.Substring( i, text.IndexOf( '>', i )  - i + 1 ) );
				i = text.IndexOf( '>', i );
			}else{
				if( text[i] == '#' )
				{
					sb.Append( "\r\n" );
				}else{
					sb.Append(text[i]);
					arrays.Add( string.Format( "{0}{1}",sb.ToString(), "</color>" ) );
				}
			}
		}

		return arrays.ToArray();
	}


	public void EndAutoContent()
	{
		// While typing, the first call only sets skipContent so that AutoType shows the full page.
		// Once typing has ended, skipContent is true, so the next call turns the page and clears
		// it.
		if(isRunning)
		{
			if( !skipContent)
			{
				skipContent = true;
			}
		}else{
			//change page
			if( skipContent )
			{
				TeldatiaGUIManager.Instance.GetCommandSys().Execute( typeof( StoryChatFinished).ToString() );
			}
			skipContent = false;
		}
	}

	public override void CustomLogic (params object[] iArgs)
	{
		EndAutoContent();
	}


	IEnumerator AutoType()
	{
		isRunning = true;
		skipContent = false;
		TeldatiaModuleManager.Instance.SendMessage( typeof( AutoTypeText ).ToString(), 55, new object[]{ true} );

		if( uiCharacterName != null )
		{
			uiCharacterName.textMember[0].attentionData = storyCharacterName;
		}
		if( uiContent != null )
		{
			uiContent.textMember[0].attentionData = string.Empty;
		}

		if( typeTime < 0 )
		{
			typeTime = Time.deltaTime / 5;
		}

		int textCount=0;

		if( uiArrow != null )
		{
			uiArrow.SetActive( false );
		}

		if( uiContent != null )
		{
			while( true )
			{
				yield return new WaitForSeconds( typeTime );

				if( storyContents != null)
				{
					if(textCount < storyContents.Length)
					{
						uiContent.textMember[0].attentionData = storyContents[textCount];
						textCount++;
						if( textCount >= storyContents.Length )
						{
							skipContent = true;
						}
					}else{
						skipContent = true;
					}
				}else{
					skipContent = true;
				}


				// skipContent is set either by reaching the last entry or by EndAutoContent.
				// Either way the whole text is shown at once and the arrow is switched on.
				if( skipContent )
				{
					if( storyContents == null || storyContents.Length <= 0)
					{
						TeldatiaDebug.LogError("AutoTypeTextisEmpty");
						break;
					}
					uiContent.textMember[0].attentionData = storyContents[ storyContents.Length - 1 ];
					if( uiArrow != null )
					{
						uiArrow.SetActive( true );
					}
					break;
				}
			}
		}
		TeldatiaModuleManager.Instance.SendMessage( typeof( AutoTypeText ).ToString(), 55, new object[]{ false} );
		isRunning = false;
		StopCoroutine( "AutoType" );
	}
}
