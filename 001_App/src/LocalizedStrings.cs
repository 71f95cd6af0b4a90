/*
 * Caches one ResourceManager, created on first use over this assembly under a base name taken from
 * the resource string table. It also keeps a culture that only callers set and read.
 */
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Globalization;
using System.Resources;

[DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
internal sealed class LocalizedStrings
{
	private static ResourceManager resourceManager;

	private static CultureInfo culture;

	internal LocalizedStrings()
	{
	}

	internal static ResourceManager GetResourceManager()
	{
		// The first call builds the manager, and later calls return the cached instance.
		if (object.ReferenceEquals(LocalizedStrings.resourceManager, null))
		{
			ResourceManager manager = new ResourceManager(ResourceStrings.GetString(2130840683), typeof(LocalizedStrings).Assembly);
			LocalizedStrings.resourceManager = manager;
		}
		return LocalizedStrings.resourceManager;
	}

	internal static CultureInfo GetCulture()
	{
		// This stays null until SetCulture assigns a value.
		return LocalizedStrings.culture;
	}

	internal static void SetCulture(CultureInfo value)
	{
		LocalizedStrings.culture = value;
	}
}
