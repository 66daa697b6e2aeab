/*
 * Sends Google Analytics hits by building a tracking-pixel request by hand. LogEvent generates
 * random and time-based cookie values, fills a shared static table with the utm query parameters,
 * adds event fields when both a category and an action are given, joins the table into a query
 * string and fires a WWW request. LogPage is LogEvent with only a page name. Settings replaces the
 * account and domain used by later calls.
 */
using System;
using System.Collections;
using UnityEngine;

public class GoogleAnalyticsHelper
{
	// Summery:
	//     Settings for GoogleAnalytics.
	//
	// Google Analytics Account
	private static string accountid = "UA-XXXXXXXX-X";
	/// <summary>
	/// Call this before logging to change the account and host name. An empty domain makes LogEvent
	/// print a message and send nothing.
	/// </summary>
	public static void Settings(string p_accountid, string p_domain)
	{
		domain = p_domain;
		accountid = p_accountid;
	}

	// Fake Domain for Google Analytics so it can be seen in our own Analytics Reports
	private static string domain = "127.0.0.1";

	private static readonly GoogleAnalyticsHelper instance = new GoogleAnalyticsHelper();

	public GoogleAnalyticsHelper()
	{
	}

	private static Hashtable requestParams = new Hashtable();

	// Summery:
	//     Use this method to track pages.
	//
	// Parameters:
	//   page:
	//     Name of the page that is loaded.
	public static void LogPage(string page)
	{
		LogEvent (page, string.Empty, string.Empty, string.Empty, 0);
	}

	// Summery:
	//     Use this method to track events.
	//
	// Parameters:
	//   page:
	//     Name of the page that is loaded.
	//
	//   category:
	//     Name of the event category.
	//
	//   action:
	//     Name of the action in the category.
	//
	//   opt_label:
	//     Optional label for this event.
	//
	//   opt_value:
	//     Optional value for this event.
	/// <summary>
	/// Logs the event.
	/// </summary>
	/// <param name='page'>
	/// Name of the page that is loaded
	/// </param>
	/// <param name='category'>
	/// Name of the event category
	/// </param>
	/// <param name='action'>
	/// Name of the action in the category
	/// </param>
	/// <param name='opt_label'>
	/// Optional label for this event
	/// </param>
	/// <param name='opt_value'>
	/// Optional value for this event
	/// </param>
	public static void LogEvent(string page, string category, string action, string opt_label, int opt_value)
	{
		//Check if the settings are already initialized
		if(domain.Length==0)
		{
			Debug.Log("GoogleAnalytics settings not set!");
			return; 
		}

		//Generate utm__ids for request
		long __utma_p1 = UnityEngine.Random.Range(10000000,99999999);
		long __utma_p2 = UnityEngine.Random.Range(1000000000,2000000000);
		long __utma_p3 = GetEpochTime();
		
		//Generate Escaped Strings
		string equalsSign = "%3D";
		string pipeSign = "%7C";
		
		//Escape Strings
		string utma = __utma_p1 + "." + __utma_p2 + "." + __utma_p3 + "." + __utma_p3 + "." + __utma_p3 + ".2" + UnityEngine.WWW.EscapeURL(";") + UnityEngine.WWW.EscapeURL("+");
		string utmz = "utmcsr" + equalsSign + "(direct)" + pipeSign + "utmccn" + equalsSign + "(direct)" + pipeSign + "utmcmd" + equalsSign + "(none)" + UnityEngine.WWW.EscapeURL(";");
		string tmpString = __utma_p1 + "." + __utma_p3 + ".2.2.2." + utmz;
		
		// An empty page name falls back to the name of the loaded scene.
		if(page.Length==0)
		{
			page = UnityEngine.Application.loadedLevelName;
		}

		// The table is static and shared, so it is cleared before each hit. Hashtable enumeration
		// does not follow insertion order, so the parameters are joined in no fixed order.
		requestParams.Clear();

		requestParams.Add("utmwv", "4.6.5");	// Tracking code version
		requestParams.Add("utmn", __utma_p2.ToString());
		requestParams.Add("utmhn", UnityEngine.WWW.EscapeURL(domain));
		requestParams.Add("utmcs", "ISO-8859-1");
		requestParams.Add("utmsr", UnityEngine.Screen.currentResolution.width.ToString() + "x" + UnityEngine.Screen.currentResolution.height.ToString());
		requestParams.Add("utmsc", "24-bit");
		requestParams.Add("utmul", "nl");
		requestParams.Add("utmje", "0");
		requestParams.Add("utmfl", "-");
		requestParams.Add("utmdt", UnityEngine.WWW.EscapeURL(page));
		requestParams.Add("utmhid", __utma_p2.ToString());
		requestParams.Add("utmr", "-");
		requestParams.Add("utmp", UnityEngine.WWW.EscapeURL(page));
		requestParams.Add("utmac", accountid);
		
		requestParams.Add("utmcc", "__utma" + equalsSign + utma + "__utmz" + equalsSign + tmpString);
		
		// Event data needs both a category and an action, and the value is sent only together with
		// a label. For example, Shop, Buy, Cart, 3 gives 5(Shop*Buy*Cart)(3), while an empty label
		// gives 5(Shop*Buy).
		if(category.Length>0 && action.Length>0)
		{
			//Account for Label
			string utmeString = "5(" + category + "*" + action;

			if(opt_label.Length>0)
			{
				utmeString = utmeString + "*" + opt_label + ")(" + opt_value + ")";
			}
			else
			{
				utmeString = utmeString + ")";
			}

			requestParams.Add ("utme", utmeString);
			requestParams.Add ("utmt", "event");
		}

		ArrayList tmpArray = new ArrayList();
		foreach(string key in requestParams.Keys)
		{
			tmpArray.Add(key + "=" + requestParams[key]);
		}
		
		//Format Request URL
		string requestURL = "http://www.google-analytics.com/__utm.gif" + "?" + string.Join("&", (string[])tmpArray.ToArray( typeof( string ) ));
		
		Debug.Log("[Google URL]" + requestURL);

		//Send WWW request
		new UnityEngine.WWW(requestURL);
	}
	
	/// <summary>
	/// Returns whole seconds since 1970 from the local clock. For example, a span of 1 day, 2 h, 3
	/// min and 4 s gives ((1*24+2)*60+3)*60+4 = 93784.
	/// </summary>
	private static long GetEpochTime()
	{
		DateTime now = DateTime.Now;
		DateTime epoch = Convert.ToDateTime("1/1/1970 0:00:00 AM"); //Set to exactly midnight
		
		TimeSpan span = now.Subtract(epoch);
		
		long epochTime = (((((span.Days * 24) + span.Hours) * 60) + span.Minutes) * 60) + span.Seconds;
		return epochTime;
	}
}
