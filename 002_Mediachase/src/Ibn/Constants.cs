/*
 * Holds the alert service's name strings; the private constructor prevents instances.
 */
namespace Mediachase.Ibn
{
	internal class Constants
	{
		internal const string Name = "Alert Service";
		internal const string ServiceName = "AlertService45";
		internal const string DisplayName = "IBN 4.5 Alert Service";

		private Constants()
		{ }
	}
}
