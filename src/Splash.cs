using System;

// The verification state. Nothing in this build verifies, so the game runs unverified and
// online and Game.NowTime follows the device clock.
public static class Splash
{
	public static bool PlayOffline = false;
	public static bool Verified = false;
	public static bool VerifyKillSwitch = false;
	public static DateTime TheTime;
}
