/*
 * Opens social pages or share dialogs by building query-string URLs from fixed text plus a
 * caller-supplied count. The post methods percent-encode free-text fields with EncodeString, join
 * everything into fullURL, then either run window.open in the host page on the Windows web player
 * or call Application.OpenURL elsewhere. All state is static and rewritten by each call, so the
 * fields hold whatever the last call set.
 */
using UnityEngine;
using System;

public class SocialNetwork {
	
	private static string[] tempStr ;
	
	private static string baseURL;
	
	private static string fullURL;
	
	private static string stage;

	private static string level;
	
	private static string description;

	private static string name;
	
	private static string message;
	

    private static string CarmellaTextLink;

	private static string EncodeString(string str)
	{
		// The percent sign must be replaced first so the escapes added below are not escaped
		// again: "a b" becomes "a%20b", while doing "%" last would turn it into "a%2520b".
		str = str.Replace("%", "%25");
		str = str.Replace("$", "%24");  
		str = str.Replace("&", "%26");
		str = str.Replace("+", "%2B");
		str = str.Replace(",", "%2C");
		str = str.Replace("/", "%2F");
		str = str.Replace(":", "%3A");
		str = str.Replace(";", "%3B");
		str = str.Replace("=", "%3D");
		str = str.Replace("?", "%3F");
		str = str.Replace("@", "%40");
		str = str.Replace(" ", "%20");
		str = str.Replace("<", "%3C");
		str = str.Replace(">", "%3E");
		str = str.Replace("#", "%23");
		str = str.Replace("'", "%27");
		str = str.Replace("\\", "%5C");
		str = str.Replace("\"", "%22");

		return str;
	}
	
	public static void FacebookLike()
	{
		baseURL = "http://www.facebook.com/pages/ExampleStudio/000000000000000";
		Application.OpenURL(baseURL);
	}

	public static void TwitterFollow()
	{
		baseURL = "http://twitter.com/ExampleStudio";
		Application.OpenURL(baseURL);
	}

	public static void FacebookMakeLevelPost(string collectedNuts)
	{
		
		baseURL = "http://www.facebook.com/dialog/feed?app_id=YOUR_FACEBOOK_APP_ID";
		// for 64 x 64 icon
		string sourceImageSrc = "http://studio.example/wp-content/uploads/2011/06/64x64.jpg";
		string redirectUrl = "http://www.facebook.com";

		// The count is placed in the text before encoding, so any special characters it contains
		// are escaped along with the rest.
		name = "I've collected "+collectedNuts+" out of 120 Golden Nuts in Carmella!";
		string caption = "studio.example";
		description = "Carmella is the story of a gliding squirrel as it travels across the forest in hunt of fruit. A cutesy puzzle-platformer with \"tilt\"-style glide controls that will have you smiling.<br/><a href='https://play.google.com/store/apps/details?id=in.example.carmella'>Visit to Play</a>";
		CarmellaTextLink = "https://www.facebook.com/ExampleStudio";

		// Only name, caption and description go through EncodeString; picture, link and redirect
		// values are appended as they are.
		fullURL = baseURL + "&picture=" + sourceImageSrc + "&name=" + EncodeString(name) + "&caption=" + EncodeString(caption) + "&description=" + EncodeString(description) + "&link=" + CarmellaTextLink + "&redirect_uri=" + redirectUrl;

		if (Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			// A named window lets the browser reuse the same window for later posts instead of
			// opening a new one each time.
			Application.ExternalEval("window.open('" + fullURL + "','Facebook')");
		}
		else{
			Application.OpenURL(fullURL);
		}
	}


	public static void TwitterMakeLevelPost(string collectedNuts)
	{	
		baseURL = "http://twitter.com/share?";
		string via = "http://twitter.com/ExampleStudio";
		string source = "tweetbutton";
		message = "I've collected "+collectedNuts+" out of 120 Golden Nuts in Carmella! @ExampleStudio. To play Visit:";
		string caption = "https://play.google.com/store/apps/details?id=com.example.carmella";



		// via, message and the store link are encoded, while source is appended as is.
		fullURL = baseURL + "original_referer=" + EncodeString(via) + "&source=" + source + "&text=" + EncodeString(message) + "&url=" + EncodeString(caption);

		if (Application.platform == RuntimePlatform.WindowsWebPlayer)
		{
			Application.ExternalEval("window.open('" + fullURL + "','Twitter')");
		}
		else{
			Application.OpenURL(fullURL);
		}
	}
}
