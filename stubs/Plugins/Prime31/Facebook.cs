// Stand-in for Prime31 Social's Facebook (Graph API requests). There is no signed-in user: every
// request answers with an error and no result.
using System;
using UnityEngine;

namespace Prime31
{
	public class Facebook
	{
		private static Facebook _instance;

		public static Facebook instance
		{
			get
			{
				if( _instance == null )
					_instance = new Facebook();
				return _instance;
			}
		}

		/// <summary>GET of a Graph API path ("me", "me/friends"); completionHandler(error, result) with the decoded result.</summary>
		public void graphRequest( string path, Action<string, object> completionHandler )
		{
			completionHandler( FacebookAndroid.NotSignedIn, null );
		}

		/// <summary>Posts a PNG image with a message to the user's photos; completionHandler(error, result).</summary>
		public void postImage( byte[] image, string message, Action<string, object> completionHandler )
		{
			completionHandler( FacebookAndroid.NotSignedIn, null );
		}

		/// <summary>A user's profile picture at the given size; completionHandler(null) when there is none.</summary>
		public void fetchProfileImageForUserId( string userId, int width, int height, Action<Texture2D> completionHandler )
		{
			completionHandler( null );
		}
	}
}
