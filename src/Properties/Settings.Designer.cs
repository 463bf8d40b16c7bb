using System.CodeDom.Compiler;
using System.Configuration;
using System.Diagnostics;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Runtime.Versioning;
using System.Windows;

namespace CHEAT_CHECKER.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "17.9.0.0")]
	public sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default
		{
			get
			{
				return Settings.defaultInstance;
			}
		}

		[UserScopedSetting]
		[DefaultSettingValue("True")]
		[DebuggerNonUserCode]
		public bool EnabledDiscordRTC
		{
			get
			{
				return (bool)this["EnabledDiscordRTC"];
			}
			set
			{
				this["EnabledDiscordRTC"] = value;
			}
		}

		[DebuggerNonUserCode]
		[DefaultSettingValue("True")]
		[UserScopedSetting]
		public bool EnabledAvatarCache
		{
			get
			{
				return (bool)this["EnabledAvatarCache"];
			}
			set
			{
				this["EnabledAvatarCache"] = value;
			}
		}

		[DefaultSettingValue("1")]
		[DebuggerNonUserCode]
		[UserScopedSetting]
		public int AppLanguage
		{
			get
			{
				return (int)this["AppLanguage"];
			}
			set
			{
				this["AppLanguage"] = value;
			}
		}

		[DebuggerNonUserCode]
		[UserScopedSetting]
		[DefaultSettingValue("True")]
		public bool FirstLaunch
		{
			get
			{
				return (bool)this["FirstLaunch"];
			}
			set
			{
				this["FirstLaunch"] = value;
			}
		}

		private static Settings defaultInstance = (Settings)SettingsBase.Synchronized(new Settings());

		[DebuggerNonUserCode]
		[UserScopedSetting]
		[DefaultSettingValue("new")]
		public string Temp
		{
			get
			{
				return (string)this["Temp"];
			}
			set
			{
				this["Temp"] = value;
			}
		}

		public Settings()
		{
		}
	}
}
