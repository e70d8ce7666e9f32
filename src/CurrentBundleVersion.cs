/*
 * Holds the bundle version as a static read-only string for the whole app.
 */
using UnityEngine;

public static class CurrentBundleVersion
{
	//修改bundle版本号
	public static readonly string version = "1.1.1";
}
