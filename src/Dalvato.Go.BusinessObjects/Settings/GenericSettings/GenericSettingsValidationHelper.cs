/*
 * Tags grouping generic settings, the accepted TCP port range of 1 to 65535, and a validator
 * delegate that takes a value and a culture code and returns a string.
 */
namespace Dalvato.Go.BusinessObjects.Settings.GenericSettings
{
	internal delegate string GenericSettingValidator<T>(T value, string cultureCode);

	public static class GenericSettingsConstants
	{
		public const string TAG_EMAIL = "Email";
		public const string TAG_MEDIA = "Media";
		public const string TAG_SMS = "SMS";
		public const string TAG_OTHERS = "Others";
		internal const int MAX_TCP_IP_PORT_VALUE = 65535;
		internal const int MIN_TCP_IP_PORT_VALUE = 1;
		internal const string TAG_TWIN = "Twin";
	}
}
