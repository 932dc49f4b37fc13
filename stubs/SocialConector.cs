// Stand-in for the share plug-in SocialConector: prints the post instead of opening the service.
using System;

public static class SocialConector
{
	public enum ServiceType { Twitter }

	public static void PostMessage(ServiceType type, string message, string url, string imagePath)
	{
		Console.WriteLine("share " + type + ": " + message + " " + url + " " + imagePath);
	}
}
