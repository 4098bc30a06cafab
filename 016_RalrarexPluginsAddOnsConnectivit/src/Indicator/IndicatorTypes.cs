/*
 * Discovers the indicator classes in this assembly by their directly declared IndicatorAttribute
 * and indexes them by display name. The display name comes from the DisplayName attribute when one
 * is present, and otherwise from the class name.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace Ralrarex.Plugins.AddOns.Connectivity.Dashboard.Indicator;

public static class IndicatorTypes
{
	private const string StandardIndicatorSuffix = "ViewModel";

	public static readonly Type[] All = (from t in typeof(IndicatorManager).Assembly.GetTypes()
		where t?.GetCustomAttributes(inherit: false).OfType<IndicatorAttribute>().Any() ?? false
		select t).ToArray();

	private static readonly Dictionary<string, Type> AllByName = GetIndicatorTypesByNameDict(All);

	public static Type GetIndicatorType(string indicatorName)
	{
		if (!AllByName.ContainsKey(indicatorName))
		{
			return null;
		}
		return AllByName[indicatorName];
	}

	public static string GetIndicatorName(this Type indicatorType)
	{
		if (indicatorType == null)
		{
			throw new ArgumentNullException();
		}
		return indicatorType.GetCustomAttributes<DisplayNameAttribute>().FirstOrDefault()?.DisplayName ?? indicatorType.Name;
	}

	public static string GetIndicatorName(string indicatorType)
	{
		if (string.IsNullOrEmpty(indicatorType))
		{
			throw new ArgumentNullException();
		}
		// Takes the last dotted segment. If it ends in ViewModel, the suffix is cut and a space
		// goes before each inner capital, so "X.TrafficLightViewModel" becomes "Traffic Light";
		// other strings return the segment unchanged.
		string value = indicatorType.Split('.').Last();
		if (indicatorType.EndsWith("ViewModel"))
		{
			value = value.Substring(0, value.Length - "ViewModel".Length);
			return Regex.Replace(value, "(\\B[A-Z])", " $1");
		}
		return value;
	}

	private static Dictionary<string, Type> GetIndicatorTypesByNameDict(IEnumerable<Type> types)
	{
		Dictionary<string, Type> dictionary = new Dictionary<string, Type>();
		foreach (Type type in types)
		{
			string indicatorName = GetIndicatorName(type);
			// When two classes share a name, the first one found keeps it.
			if (!string.IsNullOrEmpty(indicatorName) && !dictionary.ContainsKey(indicatorName))
			{
				dictionary.Add(indicatorName, type);
			}
		}
		return dictionary;
	}
}
