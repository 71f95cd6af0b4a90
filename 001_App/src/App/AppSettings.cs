/*
 * Holds process-wide settings as static state that every caller shares. Folder and file paths are
 * built once when the type is initialized. Some values are public fields read and written
 * directly, and the rest are private fields reached through Get/Set method pairs and two TimeSpan
 * properties. Static field initializers run in textual order, so the two file paths can use
 * DataFolder because it is declared above them. The setters store whatever they are given, with no
 * range or null checks.
 */
using System;
using System.IO;
namespace App {
	internal static class AppSettings {
		/// <summary>
		/// Plain concatenation adds no separator, so any separator between the common application
		/// data folder and the suffix has to come from the resource string itself.
		/// </summary>
		public static string DataFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ResourceStrings.Reference(2130845409);
		public static string LogFolder = Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData) + ResourceStrings.Reference(2130845406);
		/// <summary>
		/// Path.Combine adds a separator when DataFolder lacks a trailing one; if this line were
		/// moved above DataFolder, DataFolder would still be null here and type initialization
		/// would throw.
		/// </summary>
		public static string ConfigFilePath = Path.Combine(AppSettings.DataFolder, ResourceStrings.Reference(2130845341));
		public static string CacheFilePath = Path.Combine(AppSettings.DataFolder, ResourceStrings.Reference(2130845554));
		public static string DefaultText = ResourceStrings.Reference(2130845508);
		public static bool IsOfflineMode = false;
		public static bool IsDemoMode = false;
		private static int _SageLocale = 1033;
		/// <summary>
		/// The defaults are spans of 9 and 18 hours, which OpeningTime and ClosingTime expose;
		/// nothing here keeps the first below the second.
		/// </summary>
		private static TimeSpan _SageStartTime = new TimeSpan(9, 0, 0);
		private static TimeSpan _SageEndTime = new TimeSpan(18, 0, 0);
		public static double MinWidth = 125;
		public static double MaxWidth = 150;
		public static int SessionTimeout = 30;
		public static int ResultsPerPage = 10;
		private static string _errorMessage = ResourceStrings.Reference(2130845525);
		private static int _SageSection = 0;
		private static int _XeroSection = 0;
		private static bool _isXeroAuthorized = false;
		private static bool _isSageAuthorized;
		private static string _XeroUserName;
		private static bool _isXeroApiUserException = false;
		/// <summary>
		/// Because a static constructor is declared, even an empty one, the field initializers run
		/// on first access to a member rather than at an earlier point chosen by the runtime.
		/// </summary>
		static AppSettings() {
		}
		public static int GetLanguageCode() {
			return AppSettings._SageLocale;
		}
		public static void SetLanguageCode(int value) {
			AppSettings._SageLocale = value;
		}
		public static int GetRetryCount() {
			return AppSettings._SageSection;
		}
		public static void SetRetryCount(int value) {
			AppSettings._SageSection = value;
		}
		public static int GetSessionCount() {
			return AppSettings._XeroSection;
		}
		public static void SetSessionCount(int value) {
			AppSettings._XeroSection = value;
		}
		public static bool GetDirty() {
			return AppSettings._isXeroAuthorized;
		}
		public static void SetDirty(bool value) {
			AppSettings._isXeroAuthorized = value;
		}
		public static bool GetReadOnly() {
			return AppSettings._isSageAuthorized;
		}
		public static void SetReadOnly(bool value) {
			AppSettings._isSageAuthorized = value;
		}
		public static TimeSpan OpeningTime {
			get {
				return AppSettings._SageStartTime;
			}
			set {
				AppSettings._SageStartTime = value;
			}
		}
		public static TimeSpan ClosingTime {
			get {
				return AppSettings._SageEndTime;
			}
			set {
				AppSettings._SageEndTime = value;
			}
		}
		public static string GetLastMessage() {
			return AppSettings._XeroUserName;
		}
		public static void SetLastMessage(string value) {
			AppSettings._XeroUserName = value;
		}
		public static bool GetVerbose() {
			return AppSettings._isXeroApiUserException;
		}
		public static void SetVerbose(bool value) {
			AppSettings._isXeroApiUserException = value;
		}
		public static string GetReportPath() {
			return AppSettings._errorMessage;
		}
		public static void SetReportPath(string value) {
			AppSettings._errorMessage = value;
		}
	}
}
