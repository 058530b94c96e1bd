// Stand-in for the app's own Java activity com.unity3d.player.UnityPlayerActivity (its static methods reached
// through AndroidJavaClass.CallStatic): the Android side of billing and ads. pay answers unpaid with a
// "buyresult" message "type,false,pack" to the named object; showAdFreeRelife answers "freeReliveResult" "false";
// the other ad and gift-button calls have no ad and answer nothing; isAward is false; exitGame ends the program.
using System.Collections.Generic;
using UnityEngine.StandIn;

public static class UnityPlayerActivityStandIn
{
	public const string ClassName = "com.unity3d.player.UnityPlayerActivity";

	/// <summary>Every call, as "method arg1 arg2 ...".</summary>
	public static readonly List<string> Calls = new List<string>();

	public static object CallStatic(string method, object[] args)
	{
		Calls.Add(method + (args.Length > 0 ? " " + string.Join(" ", args) : string.Empty));
		switch (method) {
		// buyresult reads the shop's pack index: the item, less 18 (APvDZ_ITEM.STACK) for medals (type 1).
		case "pay": Send(args[0] as string, "buyresult", args[1] + ",false," + ((int)args[1] == 1 ? (int)args[2] - 18 : (int)args[2])); return null;
		case "showAdFreeRelife": Send(args[0] as string, "freeReliveResult", "false"); return null;
		case "isAward": return false;
		case "exitGame": Engine.Quit(); return null;
		default: return null;
		}
	}

	static void Send(string objectName, string method, string message)
	{
		Engine.Post(() => Engine.SendMessage(objectName, method, message));
	}
}
