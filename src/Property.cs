/*
 * Static game-wide settings: app identifier, API endpoints, save version, language, debug switches
 * and screen size. When release is true, the static constructor swaps in production values.
 */
using UnityEngine;

public static class Property {
	//====================
	//ゲーム共通
	//====================
	public static string BundleIdentifier		= "jp.example.app";
	public static string DEVELOPMENT_API_URL 	= "http://stg.api.example/";
	public static string PRODUCTION_API_URL	= "http://api.example/";
	
	public static      string SAVE_VERSION = "10011";
	public static      bool release = true;
	
	public static SystemLanguage language = SystemLanguage.English;

	public static bool	debugLog		= true;
	public static bool	debugMenu 		= false;
	public static bool	debugMode 		= false;
	
	public static Vector3 screen		= new Vector3(480.0f, 800.0f, 0);

	public static string ApiUrl			= DEVELOPMENT_API_URL;

	static Property()
	{
		// Runs after all static field initializers, so the overrides in init win.
		init();
	}


	public static string SaveVersion() {
		// The trailing underscore lets the version serve as a key prefix.
		return SAVE_VERSION + "_";
	}

	public static void init() {
		if(release){
			SAVE_VERSION	= "9999";
			debugLog		= false;
			debugMenu		= false;
			debugMode		= false;
			ApiUrl			= PRODUCTION_API_URL;
		}
	}
}
